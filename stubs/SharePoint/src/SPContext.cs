// Stand-in for the SharePoint host (see SPContent.cs): the request's context and elevation.
// The current user is a sign-in stand-in: the HTTP Basic user name of the request (no password
// check), else the request's authenticated user, else the content file's default user; inside
// SPSecurity.RunWithElevatedPrivileges it is the system account, but for SPContext.Current.Web,
// which stays the request's user's.
using System;
using System.Text;
using System.Web;

namespace Microsoft.SharePoint
{
    public partial class SPContext
    {
        private const string ItemKey = "Microsoft.SharePoint.SPContext";

        public SPSite Site { get; private set; }
        public SPWeb Web { get; private set; }

        private SPContext(SPWeb web)
        {
            Web = new SPWeb(web, RequestLoginName);
            Site = web.Site;
        }

        /// <summary>The web whose url is the longest prefix of the request's path.</summary>
        public static SPContext Current
        {
            get
            {
                HttpContext http = HttpContext.Current;
                if (http == null) return null;
                SPContext context = http.Items[ItemKey] as SPContext;
                if (context == null)
                {
                    // RawUrl keeps the web's path where the host maps /{web}/_layouts/ to the one folder
                    string path = http.Request.RawUrl.Split('?')[0];
                    SPSite site = SPContent.FindSiteByUrl(http.Request.Url.GetLeftPart(UriPartial.Authority) + path);
                    SPWeb best = site.RootWeb;
                    foreach (SPWeb web in site.AllWebs)
                    {
                        string prefix = web.ServerRelativeUrl.TrimEnd('/') + "/";
                        if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && web.ServerRelativeUrl.Length > best.ServerRelativeUrl.Length)
                        {
                            best = web;
                        }
                    }
                    context = new SPContext(best);
                    http.Items[ItemKey] = context;
                }
                return context;
            }
        }

        internal static string CurrentLoginName
        {
            get { return SPSecurity.Elevated ? SPContent.SystemAccount : RequestLoginName; }
        }

        private static string RequestLoginName
        {
            get
            {
                HttpContext http = HttpContext.Current;
                if (http != null)
                {
                    string authorization = http.Request.Headers["Authorization"];
                    if (authorization != null && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                    {
                        string pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
                        return pair.Split(':')[0];
                    }
                    if (http.User != null && http.User.Identity.IsAuthenticated) return http.User.Identity.Name;
                }
                return SPContent.DefaultUser;
            }
        }
    }

    public static partial class SPSecurity
    {
        public delegate void CodeToRunElevated();

        [ThreadStatic]
        private static int elevation;

        internal static bool Elevated
        {
            get { return elevation > 0; }
        }

        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            elevation++;
            try
            {
                secureCode();
            }
            finally
            {
                elevation--;
            }
        }
    }
}
