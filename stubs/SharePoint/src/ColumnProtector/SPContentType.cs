// Stand-in for the SharePoint host (see SPContent.cs): a list's content types, their ids and
// field links, and the content type of an item.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public partial class SPContentTypeId
    {
        /// <summary>
        /// A class in this stub, unlike SharePoint, where SPContentTypeId is a struct, so an id
        /// here can be null.
        /// </summary>
        private readonly string id;

        public SPContentTypeId(string id)
        {
            this.id = id;
        }

        public override string ToString()
        {
            return id;
        }

        public override bool Equals(object obj)
        {
            SPContentTypeId other = obj as SPContentTypeId;
            return other != null && string.Equals(id, other.id, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return id.ToUpperInvariant().GetHashCode();
        }
    }

    public partial class SPContentType
    {
        public SPContentTypeId Id { get; private set; }
        public string Name { get; set; }
        public SPList ParentList { get; private set; }
        public SPFieldLinkCollection FieldLinks { get; private set; }

        internal SPContentType(SPContentTypeId id, string name, SPList list)
        {
            Id = id;
            Name = name;
            ParentList = list;
            FieldLinks = new SPFieldLinkCollection();
        }

        /// <summary>The list's fields the content type links to, in the links' order.</summary>
        public SPFieldCollection Fields
        {
            get
            {
                SPFieldCollection fields = new SPFieldCollection(ParentList);
                foreach (SPFieldLink link in FieldLinks)
                {
                    fields.Add(ParentList.Fields[link.Id]);
                }
                return fields;
            }
        }
    }

    public partial class SPContentTypeCollection : IEnumerable
    {
        private readonly List<SPContentType> contentTypes = new List<SPContentType>();

        /// <summary>
        /// Internal in this stub, while SharePoint's SPContentTypeCollection offers a public Add.
        /// </summary>
        internal void Add(SPContentType contentType)
        {
            contentTypes.Add(contentType);
        }

        public int Count
        {
            get { return contentTypes.Count; }
        }

        public SPContentType this[int index]
        {
            get { return contentTypes[index]; }
        }

        /// <summary>The content type with this id, or null (as SharePoint answers).</summary>
        public SPContentType this[SPContentTypeId id]
        {
            get { return contentTypes.Find(c => c.Id.Equals(id)); }
        }

        public IEnumerator GetEnumerator()
        {
            return contentTypes.GetEnumerator();
        }
    }

    public partial class SPFieldLink
    {
        public Guid Id { get; private set; }

        /// <summary>
        /// The link copies only the field's id here; SharePoint's SPFieldLink also takes the
        /// field's name.
        /// </summary>
        public SPFieldLink(SPField field)
        {
            Id = field.Id;
        }
    }

    public partial class SPFieldLinkCollection : IEnumerable
    {
        private readonly List<SPFieldLink> links = new List<SPFieldLink>();

        public void Add(SPFieldLink link)
        {
            links.Add(link);
        }

        public IEnumerator GetEnumerator()
        {
            return links.GetEnumerator();
        }
    }

    public partial class SPField
    {
        /// <summary>Gives a built-in field SharePoint's fixed id.</summary>
        internal void SetId(Guid id)
        {
            Id = id;
        }
    }

    public partial class SPList
    {
        private SPContentTypeCollection contentTypes;

        public SPContentTypeCollection ContentTypes
        {
            get { return contentTypes ?? (contentTypes = new SPContentTypeCollection()); }
        }
    }

    public partial class SPListItem
    {
        /// <summary>The content type named by the item's ContentTypeId value, else the list's first;
        /// in a list without content types, the item content type with all the list's fields.</summary>
        public SPContentType ContentType
        {
            get
            {
                object id = this["ContentTypeId"];
                if (id != null) return ParentList.ContentTypes[new SPContentTypeId(id.ToString())];
                if (ParentList.ContentTypes.Count > 0) return ParentList.ContentTypes[0];
                SPContentType item = new SPContentType(new SPContentTypeId("0x01"), "Item", ParentList);
                foreach (SPField listField in ParentList.Fields)
                {
                    item.FieldLinks.Add(new SPFieldLink(listField));
                }
                return item;
            }
        }
    }
}
