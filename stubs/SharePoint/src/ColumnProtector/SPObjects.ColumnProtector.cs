// Stand-in for the SharePoint host (see SPContent.cs): what the column protector (001) calls on
// sites, webs, files and items: opening a web by id, a folder by id, stream reads and writes of
// files, a web's activated features, an item's running workflows, and the list, item and form
// mode of the request (query values List and ID; the form page's name gives the mode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.SharePoint
{
    public partial class SPSite
    {
        public SPWeb OpenWeb(Guid id)
        {
            return AllWebs[id];
        }
    }

    public partial class SPWeb
    {
        private SPFeatureCollection features;

        public SPFeatureCollection Features
        {
            get { return features ?? (features = new SPFeatureCollection()); }
        }

        public SPFolder GetFolder(Guid uniqueId)
        {
            return FindFolder(RootFolder, uniqueId);
        }

        private static SPFolder FindFolder(SPFolder folder, Guid uniqueId)
        {
            if (folder.UniqueId == uniqueId) return folder;
            foreach (SPFolder sub in folder.SubFolders)
            {
                SPFolder found = FindFolder(sub, uniqueId);
                if (found != null) return found;
            }
            return null;
        }
    }

    public partial class SPFileCollection
    {
        /// <summary>Saves what the stream holds from its current position on.</summary>
        public SPFile Add(string url, Stream file, bool overwrite)
        {
            MemoryStream data = new MemoryStream();
            file.CopyTo(data);
            return Add(url, data.ToArray(), overwrite);
        }
    }

    public partial class SPFile
    {
        public Stream OpenBinaryStream()
        {
            return new MemoryStream(OpenBinary(), false);
        }
    }

    public partial class SPFeature
    {
        public Guid DefinitionId { get; private set; }

        internal SPFeature(Guid definitionId)
        {
            DefinitionId = definitionId;
        }
    }

    /// <summary>The features activated on a web.</summary>
    public partial class SPFeatureCollection
    {
        private readonly List<SPFeature> features = new List<SPFeature>();

        internal void Add(SPFeature feature)
        {
            features.Add(feature);
        }

        /// <summary>The activated feature with this definition id, or null.</summary>
        public SPFeature this[Guid featureId]
        {
            get { return features.Find(f => f.DefinitionId == featureId); }
        }
    }



    public partial class SPFormContext
    {
        public SPControlMode FormMode { get; set; }
    }

    public partial class SPContext
    {
        private SPFormContext formContext;

        /// <summary>The list named by the request's List query value, else null.</summary>
        public SPList List
        {
            get
            {
                string id = HttpContext.Current.Request.QueryString["List"];
                return string.IsNullOrEmpty(id) ? null : Web.Lists[new Guid(id)];
            }
        }

        public Guid ListId
        {
            get { return List == null ? Guid.Empty : List.ID; }
        }

        public int ItemId
        {
            get
            {
                int id;
                return int.TryParse(HttpContext.Current.Request.QueryString["ID"], out id) ? id : 0;
            }
        }

        /// <summary>The item named by the ID query value; a new, unsaved one without it.</summary>
        public SPListItem ListItem
        {
            get
            {
                if (List == null) return null;
                return ItemId > 0 ? List.GetItemById(ItemId) : new SPListItem(List, 0);
            }
        }

        /// <summary>Display on DispForm.aspx, Edit on EditForm.aspx, New on NewForm.aspx.</summary>
        public SPFormContext FormContext
        {
            get
            {
                if (formContext == null)
                {
                    string page = Path.GetFileNameWithoutExtension(HttpContext.Current.Request.Path).ToLowerInvariant();
                    SPControlMode mode = page == "dispform" ? SPControlMode.Display : page == "editform" ? SPControlMode.Edit
                        : page == "newform" ? SPControlMode.New : SPControlMode.Invalid;
                    formContext = new SPFormContext { FormMode = mode };
                }
                return formContext;
            }
        }
    }
}
