// Stand-in for the SharePoint host (see SPContent.cs): SharePoint's redirect helper.
using System;
using System.Web;

namespace Microsoft.SharePoint.Utilities
{
    [Flags]
    public enum SPRedirectFlags
    {
        Default = 0,
        UseSource = 1
    }

    public static partial class SPUtility
    {
        /// <summary>
        /// Redirects and ends the response. With UseSource the request's Source query value wins
        /// when present; a bare page name is taken as one under the current web's _layouts/.
        /// </summary>
        public static bool Redirect(string url, SPRedirectFlags flags, HttpContext context)
        {
            string source = context.Request.QueryString["Source"];
            if ((flags & SPRedirectFlags.UseSource) != 0 && !string.IsNullOrEmpty(source))
            {
                url = source;
            }
            else if (!url.StartsWith("/") && !url.Contains("://"))
            {
                url = SPContext.Current.Web.ServerRelativeUrl.TrimEnd('/') + "/_layouts/" + url;
            }
            context.Response.Redirect(url, true);
            return true;
        }
    }
}
