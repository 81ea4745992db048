// Stand-in for the SharePoint host (see SPContent.cs): the site's workflow manager, and the
// namespaces the WorkBox pages (003) name in their using directives.
namespace Microsoft.SharePoint
{
    public partial class SPSite
    {
        public Workflow.SPWorkflowManager WorkflowManager
        {
            get { return new Workflow.SPWorkflowManager(); }
        }
    }

    public partial class SPWeb
    {
        /// <summary>The nearest web above this one in the site, or null for the root web.</summary>
        public SPWeb ParentWeb
        {
            get
            {
                SPWeb parent = null;
                string url = ServerRelativeUrl.TrimEnd('/');
                foreach (SPWeb web in Site.AllWebs)
                {
                    string prefix = web.ServerRelativeUrl.TrimEnd('/') + "/";
                    if (web != this && url.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase)
                        && (parent == null || web.ServerRelativeUrl.Length > parent.ServerRelativeUrl.Length))
                    {
                        parent = web;
                    }
                }
                return parent;
            }
        }
    }
}

namespace Microsoft.SharePoint.Utilities
{
    /// <summary>Present for the pages' using directive; they call none of its members.</summary>
    public static partial class SPUtility
    {
    }
}

namespace Microsoft.SharePoint.Security
{
    /// <summary>Present for the pages' using directive; they call none of its members.</summary>
    public sealed partial class SharePointPermissionAttribute : System.Attribute
    {
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    /// <summary>Present for the pages' using directive; they call none of its members.</summary>
    public partial class WebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
    }
}
