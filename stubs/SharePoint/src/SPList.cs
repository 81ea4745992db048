// Stand-in for the SharePoint host (see SPContent.cs): lists, fields, items and item versions.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.SharePoint.Workflow;

namespace Microsoft.SharePoint
{
    public enum SPFieldType
    {
        Invalid, Integer, Text, Note, DateTime, Counter, Choice, Lookup, Boolean, Number, Currency,
        URL, Computed, Threading, Guid, MultiChoice, GridChoice, Calculated, File, Attachments, User,
        Recurrence, CrossProjectLink, ModStat, Error, ContentTypeId, PageSeparator, ThreadIndex,
        WorkflowStatus, AllDayEvent, WorkflowEventType
    }

    public partial class SPList
    {
        public Guid ID { get; private set; }
        public string Title { get; set; }
        public SPWeb ParentWeb { get; private set; }
        public SPFieldCollection Fields { get; private set; }
        public SPListItemCollection Items { get; private set; }
        public SPFolder RootFolder { get; private set; }
        public SPWorkflowAssociationCollection WorkflowAssociations { get; private set; }

        internal SPList(SPWeb web, Guid id, string title, string url)
        {
            ParentWeb = web;
            ID = id;
            Title = title;
            Fields = new SPFieldCollection(this);
            Items = new SPListItemCollection(this);
            RootFolder = web.EnsureFolder(url);
            WorkflowAssociations = new SPWorkflowAssociationCollection(this);
        }

        public SPListItem GetItemById(int id)
        {
            foreach (SPListItem item in Items)
            {
                if (item.ID == id) return item;
            }
            throw new ArgumentException("The item " + id + " does not exist.");
        }

        public SPWorkflowAssociation AddWorkflowAssociation(SPWorkflowAssociation association)
        {
            return WorkflowAssociations.Add(association);
        }

        /// <summary>
        /// Does nothing: the association is the object held in the collection, so its changes
        /// already show, while SharePoint needs this call to save them.
        /// </summary>
        public void UpdateWorkflowAssociation(SPWorkflowAssociation association)
        {
        }

        public void RemoveWorkflowAssociation(SPWorkflowAssociation association)
        {
            WorkflowAssociations.Remove(association);
        }

        public void Update()
        {
        }
    }

    public partial class SPListCollection : IEnumerable
    {
        private readonly SPWeb web;
        private readonly List<SPList> lists = new List<SPList>();

        internal SPListCollection(SPWeb web)
        {
            this.web = web;
        }

        internal void Add(SPList list)
        {
            lists.Add(list);
        }

        public int Count
        {
            get { return lists.Count; }
        }

        public SPList this[int index]
        {
            get { return lists[index]; }
        }

        public SPList this[Guid id]
        {
            get
            {
                SPList list = lists.Find(l => l.ID == id);
                if (list == null) throw new SPException("The list " + id + " does not exist.");
                return list;
            }
        }

        public SPList this[string title]
        {
            get
            {
                SPList list = lists.Find(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase));
                if (list == null) throw new ArgumentException("The list " + title + " does not exist.");
                return list;
            }
        }

        /// <summary>
        /// fetchMetadata is ignored; the list returned is always the full stored object.
        /// </summary>
        public SPList GetList(Guid id, bool fetchMetadata)
        {
            return this[id];
        }

        public IEnumerator GetEnumerator()
        {
            return lists.GetEnumerator();
        }
    }

    public partial class SPField
    {
        private readonly SPFieldCollection fields;

        public Guid Id { get; private set; }
        public string InternalName { get; private set; }
        public string Title { get; set; }
        public SPFieldType Type { get; private set; }
        public bool Hidden { get; set; }
        public bool ReadOnlyField { get; set; }
        public bool Required { get; set; }

        internal SPField(SPFieldCollection fields, string internalName, string title, SPFieldType type)
        {
            this.fields = fields;
            Id = Guid.NewGuid();
            InternalName = internalName;
            Title = title;
            Type = type;
        }

        public SPList ParentList
        {
            get { return fields.List; }
        }

        public string TypeAsString
        {
            get { return Type.ToString(); }
        }

        public void Update()
        {
        }

        public void Delete()
        {
            fields.Delete(InternalName);
        }
    }

    public partial class SPFieldCollection : IEnumerable
    {
        private readonly List<SPField> fields = new List<SPField>();

        internal SPList List { get; private set; }

        internal SPFieldCollection(SPList list)
        {
            List = list;
        }

        internal void Add(SPField field)
        {
            fields.Add(field);
        }

        public int Count
        {
            get { return fields.Count; }
        }

        public SPField this[int index]
        {
            get { return fields[index]; }
        }

        /// <summary>A field by its display name (SharePoint's indexer); an unknown one throws.</summary>
        public SPField this[string displayName]
        {
            get
            {
                SPField field = fields.Find(f => f.Title == displayName);
                if (field == null) throw new ArgumentException("The field " + displayName + " does not exist.");
                return field;
            }
        }

        public SPField this[Guid id]
        {
            get
            {
                SPField field = fields.Find(f => f.Id == id);
                if (field == null) throw new ArgumentException("The field " + id + " does not exist.");
                return field;
            }
        }

        public SPField GetFieldByInternalName(string internalName)
        {
            SPField field = fields.Find(f => f.InternalName == internalName);
            if (field == null) throw new ArgumentException("The field " + internalName + " does not exist.");
            return field;
        }

        public bool ContainsField(string name)
        {
            return fields.Exists(f => f.InternalName == name || f.Title == name);
        }

        /// <summary>Adds a field; its internal name is the display name without spaces.</summary>
        public string Add(string displayName, SPFieldType type, bool required)
        {
            // Only spaces are encoded here; SharePoint also encodes other characters that are not
            // allowed in an internal name.
            SPField field = new SPField(this, displayName.Replace(" ", "_x0020_"), displayName, type);
            field.Required = required;
            fields.Add(field);
            return field.InternalName;
        }

        public void Delete(string internalName)
        {
            fields.Remove(GetFieldByInternalName(internalName));
        }

        public IEnumerator GetEnumerator()
        {
            return fields.GetEnumerator();
        }
    }

    public partial class SPListItem
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SPList ParentList { get; private set; }
        public int ID { get; private set; }
        public SPListItemVersionCollection Versions { get; private set; }

        internal SPListItem(SPList list, int id)
        {
            ParentList = list;
            ID = id;
            Versions = new SPListItemVersionCollection();
        }

        /// <summary>A value by the field's internal name or display name.</summary>
        public object this[string field]
        {
            // A name that matches no field reads as null and is stored as a new key, where
            // SharePoint throws ArgumentException for an unknown field.
            get
            {
                object value;
                return values.TryGetValue(InternalName(field), out value) ? value : null;
            }
            set { values[InternalName(field)] = value; }
        }

        public string Title
        {
            get { return Convert.ToString(this["Title"]); }
        }

        private string InternalName(string field)
        {
            if (ParentList != null)
            {
                foreach (SPField f in ParentList.Fields)
                {
                    if (f.InternalName == field || f.Title == field) return f.InternalName;
                }
            }
            return field;
        }

        /// <summary>
        /// Does nothing, since values set through the indexer are kept at once; in SharePoint they
        /// are saved, and a version may be added, only by this call.
        /// </summary>
        public void Update()
        {
        }

        public void Delete()
        {
            ParentList.Items.Remove(this);
        }
    }

    public partial class SPListItemCollection : IEnumerable
    {
        private readonly SPList list;
        private readonly List<SPListItem> items = new List<SPListItem>();

        internal SPListItemCollection(SPList list)
        {
            this.list = list;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public SPListItem this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// The new item gets the next ID at once and is already in the list, whereas SharePoint
        /// gives a new item ID 0 and adds it only on Update. Example: items with IDs 1 and 4 give
        /// 5; an empty list gives 1.
        /// </summary>
        public SPListItem Add()
        {
            int id = 1;
            foreach (SPListItem item in items)
            {
                id = Math.Max(id, item.ID + 1);
            }
            return Add(id);
        }

        internal SPListItem Add(int id)
        {
            SPListItem item = new SPListItem(list, id);
            items.Add(item);
            return item;
        }

        internal void Remove(SPListItem item)
        {
            items.Remove(item);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public partial class SPListItemVersion
    {
        public string VersionLabel { get; private set; }

        internal SPListItemVersion(string label)
        {
            VersionLabel = label;
        }
    }

    /// <summary>The versions of an item, the newest first.</summary>
    public partial class SPListItemVersionCollection : IEnumerable
    {
        private readonly List<SPListItemVersion> versions = new List<SPListItemVersion>();

        internal void AddVersion(string label)
        {
            versions.Insert(0, new SPListItemVersion(label));
        }

        public int Count
        {
            get { return versions.Count; }
        }

        public SPListItemVersion this[int index]
        {
            get { return versions[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return versions.GetEnumerator();
        }
    }
}
