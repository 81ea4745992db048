// Stand-in for the SharePoint host (see SPContent.cs): the web controls the WorkBox pages (003)
// use: the context web of a request, an HTML-encoding literal, and a list item field's label and
// value in display mode.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint.WebControls
{
    public enum SPControlMode
    {
        Invalid,
        Display,
        Edit,
        New
    }

    public partial class SPControl : Control
    {
        public static SPWeb GetContextWeb(HttpContext context)
        {
            return SPContext.Current.Web;
        }
    }

    /// <summary>Writes its Text HTML-encoded.</summary>
    public partial class EncodedLiteral : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Text));
        }
    }

    /// <summary>One field of one item of a list of the context web.</summary>
    public abstract partial class FormComponent : WebControl
    {
        private SPControlMode? controlMode;
        private Guid listId;

        /// <summary>As set, else the mode of the context's form.</summary>
        public SPControlMode ControlMode
        {
            get { return controlMode ?? SPContext.Current.FormContext.FormMode; }
            set { controlMode = value; }
        }

        /// <summary>As set, else the context's list.</summary>
        public Guid ListId
        {
            get { return listId != Guid.Empty ? listId : SPContext.Current.ListId; }
            set { listId = value; }
        }

        public int ItemId { get; set; }
        public string FieldName { get; set; }

        protected SPField Field
        {
            get { return SPContext.Current.Web.Lists[ListId].Fields.GetFieldByInternalName(FieldName); }
        }

        protected SPListItem Item
        {
            get { return SPContext.Current.Web.Lists[ListId].GetItemById(ItemId); }
        }
    }

    /// <summary>The field's title.</summary>
    public partial class FieldLabel : FormComponent
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Field.Title));
        }
    }

    /// <summary>The item's value of the field (display mode).</summary>
    public partial class FormField : FormComponent
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Convert.ToString(Item[FieldName])));
        }
    }
}
