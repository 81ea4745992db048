// Stand-in for ASP.NET's Silverlight server control (System.Web.UI.SilverlightControls.Silverlight,
// outside code that cannot be had here): it renders the Silverlight plug-in's object element for
// its Source and the properties the project sets. The .xap it names (004) is not built.
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace System.Web.UI.SilverlightControls
{
    public class Silverlight : WebControl
    {
        public string Source { get; set; }
        public string MinimumVersion { get; set; }
        public string SplashScreenSource { get; set; }
        public Color PluginBackground { get; set; }
        public bool Windowless { get; set; }

        public Silverlight() : base(HtmlTextWriterTag.Object)
        {
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute("data", "data:application/x-silverlight-2,");
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "application/x-silverlight-2");
            writer.AddAttribute(HtmlTextWriterAttribute.Width, Width.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Height, Height.ToString());
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            Param(writer, "source", Source);
            Param(writer, "minRuntimeVersion", MinimumVersion);
            Param(writer, "splashscreensource", SplashScreenSource);
            Param(writer, "background", PluginBackground.A == 0 ? "Transparent" : ColorTranslator.ToHtml(PluginBackground));
            Param(writer, "windowless", Windowless ? "true" : "false");
        }

        private static void Param(HtmlTextWriter writer, string name, string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            writer.Write("<param name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\" />");
        }
    }
}
