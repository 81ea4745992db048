// Stand-in for the SharePoint host: this assembly replaces Microsoft.SharePoint with a small
// in-memory object model, written from what the project's code calls. Its content is read once
// per process from the XML file named by the appSettings key "SharePointContentFile" (or the
// environment variable of the same name); every SPSite/SPWeb object over the same ids sees the
// same data. Nothing is written back to the file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Xml;

namespace Microsoft.SharePoint
{
    public static partial class SPContent
    {
        public const string ContentFileSetting = "SharePointContentFile";

        private static readonly object sync = new object();
        private static List<SPSite> sites;

        public static string DefaultUser { get; private set; }
        public static string SystemAccount { get; private set; }

        public static List<SPSite> Sites
        {
            get
            {
                lock (sync)
                {
                    if (sites == null)
                    {
                        string file = ConfigurationManager.AppSettings[ContentFileSetting] ?? Environment.GetEnvironmentVariable(ContentFileSetting);
                        if (string.IsNullOrEmpty(file))
                        {
                            throw new InvalidOperationException("The setting " + ContentFileSetting + " names no content file.");
                        }
                        Load(file);
                    }
                    return sites;
                }
            }
        }

        /// <summary>Replaces the whole content with the one in the given file.</summary>
        public static void Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(file);
            XmlElement root = doc.DocumentElement;
            lock (sync)
            {
                DefaultUser = root.GetAttribute("DefaultUser");
                SystemAccount = root.GetAttribute("SystemAccount");
                sites = new List<SPSite>();
                foreach (XmlElement siteNode in root.SelectNodes("Site"))
                {
                    sites.Add(LoadSite(siteNode));
                }
            }
        }

        public static SPSite FindSite(Guid id)
        {
            foreach (SPSite site in Sites)
            {
                if (site.ID == id) return site;
            }
            // A missing site throws SPException in this stub, unlike SharePoint's SPSite
            // constructor, which throws FileNotFoundException.
            throw new SPException("The site " + id + " does not exist.");
        }

        public static SPSite FindSiteByUrl(string url)
        {
            string path = new Uri(url).AbsolutePath;
            SPSite best = null;
            foreach (SPSite site in Sites)
            {
                if (path.StartsWith(site.ServerRelativeUrl, StringComparison.OrdinalIgnoreCase)
                    && (best == null || site.ServerRelativeUrl.Length > best.ServerRelativeUrl.Length))
                {
                    best = site;
                }
            }
            if (best == null) throw new SPException("No site at " + url);
            return best;
        }

        private static SPSite LoadSite(XmlElement siteNode)
        {
            SPSite site = new SPSite(new Guid(siteNode.GetAttribute("ID")), Attr(siteNode, "ServerRelativeUrl", "/"));
            foreach (XmlElement userNode in siteNode.SelectNodes("User"))
            {
                site.Users.Add(new SPUser(int.Parse(userNode.GetAttribute("ID")), userNode.GetAttribute("LoginName"),
                    Attr(userNode, "Name", userNode.GetAttribute("LoginName")), userNode.GetAttribute("Email"), site));
            }
            foreach (XmlElement groupNode in siteNode.SelectNodes("Group"))
            {
                SPGroup group = new SPGroup(int.Parse(groupNode.GetAttribute("ID")), groupNode.GetAttribute("Name"));
                foreach (string login in groupNode.GetAttribute("Members").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    group.Users.Add(site.Users[login]);
                }
                site.Groups.Add(group);
            }
            foreach (XmlElement webNode in siteNode.SelectNodes("Web"))
            {
                site.AllWebs.Add(LoadWeb(webNode, site));
            }
            return site;
        }

        private static SPWeb LoadWeb(XmlElement webNode, SPSite site)
        {
            SPWeb web = new SPWeb(site, new Guid(webNode.GetAttribute("ID")), webNode.GetAttribute("Title"),
                Attr(webNode, "ServerRelativeUrl", site.ServerRelativeUrl), new CultureInfo(Attr(webNode, "Locale", "en-US")));
            foreach (XmlElement propertyNode in webNode.SelectNodes("Property"))
            {
                web.Properties[propertyNode.GetAttribute("Key")] = propertyNode.GetAttribute("Value");
            }
            foreach (XmlElement folderNode in webNode.SelectNodes("Folder"))
            {
                LoadFolder(folderNode, web.EnsureFolder(folderNode.GetAttribute("Url")));
            }
            foreach (XmlElement listNode in webNode.SelectNodes("List"))
            {
                SPList list = new SPList(web, new Guid(listNode.GetAttribute("ID")), listNode.GetAttribute("Title"), Attr(listNode, "Url", "Lists/" + listNode.GetAttribute("Title")));
                foreach (XmlElement fieldNode in listNode.SelectNodes("Field"))
                {
                    SPField field = new SPField(list.Fields, fieldNode.GetAttribute("InternalName"), Attr(fieldNode, "Title", fieldNode.GetAttribute("InternalName")),
                        (SPFieldType)Enum.Parse(typeof(SPFieldType), Attr(fieldNode, "Type", "Text")));
                    field.Hidden = fieldNode.GetAttribute("Hidden") == "TRUE";
                    field.ReadOnlyField = fieldNode.GetAttribute("ReadOnly") == "TRUE";
                    list.Fields.Add(field);
                }
                foreach (XmlElement itemNode in listNode.SelectNodes("Item"))
                {
                    SPListItem item = list.Items.Add(int.Parse(itemNode.GetAttribute("ID")));
                    foreach (XmlElement valueNode in itemNode.SelectNodes("Value"))
                    {
                        item[valueNode.GetAttribute("Field")] = valueNode.InnerText;
                    }
                }
                LoadFolder(listNode, list.RootFolder);
                web.Lists.Add(list);
            }
            LoadWorkflowContent(webNode, web);
            LoadColumnProtectorContent(webNode, web);
            return web;
        }

        private static void LoadFolder(XmlElement node, SPFolder folder)
        {
            foreach (XmlElement fileNode in node.SelectNodes("File"))
            {
                folder.Files.Add(fileNode.GetAttribute("Name"), System.Text.Encoding.UTF8.GetBytes(fileNode.InnerText.Trim()), true);
            }
        }

        private static string Attr(XmlElement node, string name, string otherwise)
        {
            return node.HasAttribute(name) ? node.GetAttribute(name) : otherwise;
        }
    }

    public partial class SPException : Exception
    {
        public SPException(string message) : base(message)
        {
        }
    }
}
