/*
 * Replaces SharePoint's view selector menu so that protected views can be blanked out. On load,
 * when the feature is active, protection is enabled and the trial has not expired, it loads the
 * configuration and asks whether the current view is disallowed for the current user. Grid mode is
 * taken from the ShowInGrid query value. For a disallowed view, it finds the hosting
 * ListViewWebPart eight parents up. Grid views are switched to Chart and the part's private
 * htmlView is cleared by reflection. A PreRender handler is registered that later sets the part's
 * private message to the no-permission text.
 */
using Sysabex.SharePointColumnProtector.Business;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System.Reflection;
using System;
using System.Web.UI;

namespace Sysabex.SharePointColumnProtector.WebControls
{
    public class ViewSelector : Microsoft.SharePoint.WebControls.ViewSelectorMenu
    {
        const string Parameter_ShowInGrid = "ShowInGrid";
        /// <summary>
        /// This field only receives the TryParse output.
        /// </summary>
        private bool inGridMode;

        protected override void OnLoad(EventArgs e)
        {
            if (FeatureHelper.ScpFeatureActivated(SPContext.Current))
            {
                ContentTypeManager ctm = new ContentTypeManager(Web, ListId);
                if (ctm.Enabled && !Trial.Expired())
                {
                    ctm.LoadConfiguration();
                    bool showInGridMode = false;
                    // ShowInGrid counts only when it parses as true. "false" or unparsable text
                    // leaves grid mode off.
                    if ((Page.Request.QueryString[Parameter_ShowInGrid] != null) && (bool.TryParse(Page.Request.QueryString[Parameter_ShowInGrid], out inGridMode)))
                    {
                        if (inGridMode)
                            showInGridMode = inGridMode;
                    }
                    if (ctm.ViewDisallowed(View, SPContext.Current.Web.CurrentUser, showInGridMode))
                    {
                        // This depends on the control sitting exactly eight levels below the
                        // ListViewWebPart. The cast on the next line throws InvalidCastException
                        // for any other layout.
                        Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.PreRender += new EventHandler(ViewSelector_PreRender);
                        ListViewWebPart lvWebPart = (ListViewWebPart)Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent;
                        if (lvWebPart.ViewType == ViewType.CalendarGrid || lvWebPart.ViewType == ViewType.Grid)
                        {
                            lvWebPart.ViewType = ViewType.Chart; //set to chart as it is not change the view
                            FieldInfo htmlView = lvWebPart.GetType().GetField("htmlView", BindingFlags.NonPublic | BindingFlags.Instance);
                            htmlView.SetValue(lvWebPart, null);
                        }
                    }
                }
            }
            // The base load runs after the protection checks, whatever their outcome.
            base.OnLoad(e);
        }

        protected void ViewSelector_PreRender(object sender, EventArgs e)
        {
            ListViewWebPart lvWebPart = (ListViewWebPart)Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent;
            lvWebPart.ViewType = ViewType.Chart;
            // The reflection looks up the private fields "message" and "htmlView" by name.
            // GetField returns null when a field is absent, and SetValue then throws
            // NullReferenceException.
            FieldInfo message = lvWebPart.GetType().GetField("message", BindingFlags.NonPublic | BindingFlags.Instance);
            message.SetValue(lvWebPart, Resources.Sysabex_SharePointColumnProtector.ViewSelector_NoPermissionsText);
            FieldInfo htmlView = lvWebPart.GetType().GetField("htmlView", BindingFlags.NonPublic | BindingFlags.Instance);
            htmlView.SetValue(lvWebPart, null);
        }
    }
}
