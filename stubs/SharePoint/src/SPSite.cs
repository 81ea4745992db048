// Stand-in for the SharePoint host (see SPContent.cs): site collections and webs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;

namespace Microsoft.SharePoint
{
    public partial class SPSite : IDisposable
    {
        public Guid ID { get; private set; }
        public string ServerRelativeUrl { get; private set; }
        public bool AllowUnsafeUpdates { get; set; }
        public SPWebCollection AllWebs { get; private set; }
        internal SPUserCollection Users { get; private set; }
        internal SPGroupCollection Groups { get; private set; }

        internal SPSite(Guid id, string serverRelativeUrl)
        {
            ID = id;
            ServerRelativeUrl = serverRelativeUrl;
            AllWebs = new SPWebCollection();
            Users = new SPUserCollection();
            Groups = new SPGroupCollection();
        }

        public SPSite(Guid id) : this(SPContent.FindSite(id))
        {
        }

        public SPSite(string requestUrl) : this(SPContent.FindSiteByUrl(requestUrl))
        {
        }

        private SPSite(SPSite stored)
        {
            ID = stored.ID;
            ServerRelativeUrl = stored.ServerRelativeUrl;
            AllWebs = stored.AllWebs;
            Users = stored.Users;
            Groups = stored.Groups;
        }

        public SPWeb RootWeb
        {
            get { return AllWebs[0]; }
        }

        public string Url
        {
            get { return SPWeb.HostUrl + ServerRelativeUrl.TrimEnd('/'); }
        }

        /// <summary>
        /// Always the root web, unlike SharePoint, where this opens the web named by the url the
        /// site was opened with.
        /// </summary>
        public SPWeb OpenWeb()
        {
            return RootWeb;
        }

        public void Dispose()
        {
        }
    }

    public partial class SPWebCollection : IEnumerable<SPWeb>
    {
        private readonly List<SPWeb> webs = new List<SPWeb>();

        internal void Add(SPWeb web)
        {
            webs.Add(web);
        }

        public int Count
        {
            get { return webs.Count; }
        }

        public SPWeb this[int index]
        {
            get { return webs[index]; }
        }

        public SPWeb this[Guid id]
        {
            get
            {
                foreach (SPWeb web in webs)
                {
                    if (web.ID == id) return web;
                }
                throw new SPException("The web " + id + " does not exist.");
            }
        }

        public IEnumerator<SPWeb> GetEnumerator()
        {
            return webs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class SPWeb : IDisposable
    {
        public SPSite Site { get; private set; }
        public Guid ID { get; private set; }
        public string Title { get; set; }
        public string ServerRelativeUrl { get; private set; }
        public CultureInfo Locale { get; private set; }
        public bool AllowUnsafeUpdates { get; set; }
        public SPListCollection Lists { get; private set; }
        public SPFolder RootFolder { get; private set; }
        public SPPropertyBag Properties { get; private set; }
        private readonly string userLogin;

        /// <summary>The same web as the request's user sees it, elevated code or not (SPContext.Current.Web).</summary>
        internal SPWeb(SPWeb web, string userLogin)
        {
            Site = web.Site;
            ID = web.ID;
            Title = web.Title;
            ServerRelativeUrl = web.ServerRelativeUrl;
            Locale = web.Locale;
            Lists = web.Lists;
            RootFolder = web.RootFolder;
            Properties = web.Properties;
            features = web.Features;
            roleAssignments = web.RoleAssignments;
            this.userLogin = userLogin;
        }

        internal SPWeb(SPSite site, Guid id, string title, string serverRelativeUrl, CultureInfo locale)
        {
            Site = site;
            ID = id;
            Title = title;
            ServerRelativeUrl = serverRelativeUrl;
            Locale = locale;
            Lists = new SPListCollection(this);
            RootFolder = new SPFolder(this, null, "");
            Properties = new SPPropertyBag();
        }

        /// <summary>The scheme, host and port of the current request (http://localhost outside one).</summary>
        internal static string HostUrl
        {
            get
            {
                HttpContext context = HttpContext.Current;
                return context != null ? context.Request.Url.GetLeftPart(UriPartial.Authority) : "http://localhost";
            }
        }

        public string Url
        {
            get { return HostUrl + ServerRelativeUrl.TrimEnd('/'); }
        }

        public SPFolderCollection Folders
        {
            get { return RootFolder.SubFolders; }
        }

        public SPUserCollection SiteUsers
        {
            get { return Site.Users; }
        }

        public SPGroupCollection SiteGroups
        {
            get { return Site.Groups; }
        }

        /// <summary>
        /// The same collection as SiteGroups here; in SharePoint, Groups holds only the groups
        /// given permissions on this web.
        /// </summary>
        public SPGroupCollection Groups
        {
            get { return Site.Groups; }
        }

        public SPUser CurrentUser
        {
            get
            {
                string login = userLogin ?? SPContext.CurrentLoginName;
                return SiteUsers.Find(login) ?? new SPUser(0, login, login, "", Site);
            }
        }

        public SPFile GetFile(string url)
        {
            string path = WebRelative(url);
            int slash = path.LastIndexOf('/');
            SPFolder folder = slash < 0 ? RootFolder : GetFolder(path.Substring(0, slash));
            return folder == null ? new SPFile(null, path.Substring(slash + 1)) : folder.FindFile(path.Substring(slash + 1)) ?? new SPFile(folder, path.Substring(slash + 1));
        }

        /// <summary>
        /// An unknown folder gives null here, whereas SharePoint returns a folder object whose
        /// Exists is false.
        /// </summary>
        public SPFolder GetFolder(string url)
        {
            SPFolder folder = RootFolder;
            foreach (string part in WebRelative(url).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = folder == null ? null : folder.SubFolders.Find(part);
            }
            return folder;
        }

        internal SPFolder EnsureFolder(string url)
        {
            SPFolder folder = RootFolder;
            foreach (string part in WebRelative(url).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = folder.SubFolders.Find(part) ?? folder.SubFolders.Add(part);
            }
            return folder;
        }

        private string WebRelative(string url)
        {
            string path = url;
            string prefix = ServerRelativeUrl.TrimEnd('/') + "/";
            if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && prefix != "/")
            {
                path = path.Substring(prefix.Length);
            }
            return path.TrimStart('/');
        }

        public void Update()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The web's property bag.</summary>
    public partial class SPPropertyBag : StringDictionary
    {
        /// <summary>
        /// Does nothing: values set in the bag are kept at once, while SharePoint saves them only
        /// through this call.
        /// </summary>
        public void Update()
        {
        }
    }
}
