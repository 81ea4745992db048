/*
 * Builds an XML-serializable snapshot of a list's content types and their protected fields.
 * ContentTypeConfiguration walks the list's content types and wraps each in a ContentType. That
 * constructor keeps the fields that ContentTypeManager.FieldDisabled does not exclude, turns each
 * into a Field seeded from the list's role assignments, and then appends the field identified by
 * GlobalConstants.createdFieldId. The parameterless constructors let XmlSerializer rebuild the
 * same objects from stored XML.
 */
using System;
using System.Xml.Serialization;
using Microsoft.SharePoint;
using System.Collections.Generic;
namespace Sysabex.SharePointColumnProtector.Business
{
    [XmlRoot("ContentTypes")]
    public class ContentTypeConfiguration
    {
        /// <summary>
        /// Stays null until either the deserializer or the list constructor assigns a whole array.
        /// </summary>
        private ContentType[] contentTypes;

        [XmlArray("ContentTypes"), XmlArrayItem("ContentType")]
        public ContentType[] ContentTypes
        {
            get { return contentTypes; }
            set { contentTypes = value; }
        }

        public ContentTypeConfiguration()
        {
        }

        /// <summary>
        /// The result follows the enumeration order of spList.ContentTypes, one entry per content
        /// type.
        /// </summary>
        public ContentTypeConfiguration(SPList spList)
        {
            List<ContentType> spContentTypes = new List<ContentType>();
            foreach (SPContentType ct in spList.ContentTypes)
            {
                spContentTypes.Add(new ContentType(ct));
            }
            ContentTypes = spContentTypes.ToArray();
        }
    }

    public class ContentType
    {
        private string _id;
        private string _name;
        private bool _available;
        private Field[] _fields;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// This property has only a getter, so XmlSerializer skips it. Its text is chosen from
        /// Available each time it is read.
        /// </summary>
        public string AvailableDesc
        {
            get
            {
                if (!Available)
                    return Resources.Sysabex_SharePointColumnProtector.ContentType_AvailableOffDesc;
                else
                    return Resources.Sysabex_SharePointColumnProtector.ContentType_AvailableOnDesc;
            }
        }

        public string AvailableActionText
        {
            get
            {
                if (!Available)
                    return Resources.Sysabex_SharePointColumnProtector.ContentType_AvailableOffActionText;
                else
                    return Resources.Sysabex_SharePointColumnProtector.ContentType_AvailableOnActionText;
            }
        }

        [XmlAttribute("Id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("Available")]
        public bool Available
        {
            get { return _available; }
            set { _available = value; }
        }

        [XmlArray("Fields"), XmlArrayItem("Field")]
        public Field[] Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        public ContentType()
        {
        }

        /// <summary>
        /// Available is set to false explicitly, so every content type built from a list starts as
        /// unavailable.
        /// </summary>
        public ContentType(string contenTypeId)
            : this()
        {
            this.Id = contenTypeId;
            this.Available = false;
        }

        /// <summary>
        /// The chained constructor sets Id first, which is why this.Id can be used for the lookup.
        /// Each Field takes the content type's ParentList as its securable object, so its
        /// permission starts with every role assignment on the list.
        /// </summary>
        public ContentType(SPList spList, string contenTypeId)
            : this(contenTypeId)
        {
            SPContentType contentType = spList.ContentTypes[new SPContentTypeId(this.Id)];
            List<Field> spFields = new List<Field>();
            foreach (SPField spField in contentType.Fields)
            {
                if (!ContentTypeManager.FieldDisabled(spField))
                {
                    Field field = new Field(spField, contentType.ParentList);
                    spFields.Add(field);
                }
            }
            //To display the create/modify info to users even though permission denied for every field, We should add "Created" field to track current user
            SPField coreField = spList.Fields[new Guid(GlobalConstants.createdFieldId)];
            // The Created field is appended after the loop without the FieldDisabled check, so it
            // is present even when every other field is filtered out.
            Field coreFieldCfg = new Field(coreField, spList);
            spFields.Add(coreFieldCfg);
            this.Fields = spFields.ToArray();
        }

        /// <summary>
        /// ContentTypeConfiguration calls this constructor. It re-resolves the content type through
        /// its parent list and the string form of its id.
        /// </summary>
        public ContentType(SPContentType spContentType)
            : this(spContentType.ParentList, spContentType.Id.ToString())
        {
        }
    }
}
