// Stand-in for the SharePoint host (see SPContent.cs): folders and files, with file versions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public partial class SPFolder
    {
        private readonly SPWeb web;

        public SPFolder ParentFolder { get; private set; }
        public string Name { get; private set; }
        public Guid UniqueId { get; private set; }
        public SPFolderCollection SubFolders { get; private set; }
        public SPFileCollection Files { get; private set; }

        internal SPFolder(SPWeb web, SPFolder parent, string name)
        {
            this.web = web;
            ParentFolder = parent;
            Name = name;
            UniqueId = Guid.NewGuid();
            SubFolders = new SPFolderCollection(web, this);
            Files = new SPFileCollection(this);
        }

        public SPWeb ParentWeb
        {
            get { return web; }
        }

        /// <summary>The web-relative url, e.g. WorkBoxWorkflows/Approval.</summary>
        public string Url
        {
            get { return ParentFolder == null || ParentFolder.Url == "" ? Name : ParentFolder.Url + "/" + Name; }
        }

        public string ServerRelativeUrl
        {
            get { return web.ServerRelativeUrl.TrimEnd('/') + "/" + Url; }
        }

        public bool Exists
        {
            // Always true here. In SharePoint, a folder object for a url with no folder behind it
            // reports false; this stub's GetFolder gives null for such a url instead.
            get { return true; }
        }

        public void Delete()
        {
            ParentFolder.SubFolders.Remove(this);
        }

        /// <summary>
        /// Does nothing here, as every change is kept in memory at once; in SharePoint, Update
        /// saves the folder's changed properties.
        /// </summary>
        public void Update()
        {
        }

        internal SPFile FindFile(string name)
        {
            return Files.Find(name);
        }
    }

    public partial class SPFolderCollection : IEnumerable
    {
        private readonly SPWeb web;
        private readonly SPFolder parent;
        private readonly List<SPFolder> folders = new List<SPFolder>();

        internal SPFolderCollection(SPWeb web, SPFolder parent)
        {
            this.web = web;
            this.parent = parent;
        }

        public int Count
        {
            get { return folders.Count; }
        }

        public SPFolder this[int index]
        {
            get { return folders[index]; }
        }

        /// <summary>A subfolder by name or by its web-relative url; an unknown one throws.</summary>
        public SPFolder this[string url]
        {
            get
            {
                SPFolder folder = Find(url) ?? web.GetFolder(url);
                if (folder == null) throw new ArgumentException("The folder " + url + " does not exist.");
                return folder;
            }
        }

        public SPFolder Add(string url)
        {
            string name = url.TrimEnd('/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            SPFolder folder = Find(name);
            if (folder == null)
            {
                folder = new SPFolder(web, parent, name);
                folders.Add(folder);
            }
            return folder;
        }

        public void Delete(string url)
        {
            folders.Remove(this[url]);
        }

        internal void Remove(SPFolder folder)
        {
            folders.Remove(folder);
        }

        internal SPFolder Find(string name)
        {
            return folders.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return folders.GetEnumerator();
        }
    }

    public partial class SPFile
    {
        private byte[] content;

        public SPFolder ParentFolder { get; private set; }
        public string Name { get; private set; }
        public SPListItem Item { get; private set; }

        internal SPFile(SPFolder folder, string name)
        {
            ParentFolder = folder;
            Name = name;
            // The item belongs to no list and has ID 0, whereas SharePoint gives the file's item
            // in its document library.
            Item = new SPListItem(null, 0);
        }

        public bool Exists
        {
            get { return content != null; }
        }

        public string Url
        {
            get { return ParentFolder == null || ParentFolder.Url == "" ? Name : ParentFolder.Url + "/" + Name; }
        }

        public string ServerRelativeUrl
        {
            get { return ParentFolder.ParentWeb.ServerRelativeUrl.TrimEnd('/') + "/" + Url; }
        }

        public byte[] OpenBinary()
        {
            if (content == null) throw new SPException("The file " + Name + " does not exist.");
            return (byte[])content.Clone();
        }

        /// <summary>Saves new content as a new major version (1.0, 2.0, ...).</summary>
        public void SaveBinary(byte[] data)
        {
            content = (byte[])data.Clone();
            // Every save adds a major version label here, whatever the library's versioning
            // settings, which in SharePoint decide whether and how versions are kept.
            Item.Versions.AddVersion((Item.Versions.Count + 1).ToString() + ".0");
        }

        public void Delete()
        {
            ParentFolder.Files.Delete(Name);
        }
    }

    public partial class SPFileCollection : IEnumerable
    {
        private readonly SPFolder folder;
        private readonly List<SPFile> files = new List<SPFile>();

        internal SPFileCollection(SPFolder folder)
        {
            this.folder = folder;
        }

        public int Count
        {
            get { return files.Count; }
        }

        public SPFile this[int index]
        {
            get { return files[index]; }
        }

        /// <summary>A file by name or url; an unknown one throws.</summary>
        public SPFile this[string url]
        {
            get
            {
                SPFile file = Find(url.Substring(url.LastIndexOf('/') + 1));
                if (file == null) throw new ArgumentException("The file " + url + " does not exist.");
                return file;
            }
        }

        public SPFile Add(string url, byte[] file, bool overwrite)
        {
            string name = url.Substring(url.LastIndexOf('/') + 1);
            SPFile existing = Find(name);
            if (existing != null && !overwrite) throw new SPException("The file " + name + " already exists.");
            if (existing == null)
            {
                existing = new SPFile(folder, name);
                files.Add(existing);
            }
            existing.SaveBinary(file);
            return existing;
        }

        public void Delete(string url)
        {
            files.Remove(this[url]);
        }

        internal SPFile Find(string name)
        {
            return files.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return files.GetEnumerator();
        }
    }
}
