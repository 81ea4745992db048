/*
 * Holds one column's protection entry: its id, internal name, read-only flag and up to three
 * Permission member lists, serialized as attributes and elements. The SPField constructor seeds
 * Display for read-only columns and Edit for all other columns. Both are filled from the securable
 * object's role assignments. Deny is left null. Get finds an entry by id within a configuration's
 * field array.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.SharePoint;

namespace Sysabex.SharePointColumnProtector.Business
{
    public class Field
    {
        private Guid _id;
        private string _internalName;
        private Permission _edit;
        private Permission _display;
        private Permission deny;
        private bool _readOnly;


        [XmlAttribute("Id")]
        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [XmlAttribute("InternalName")]
        public string InternalName
        {
            get { return _internalName; }
            set { _internalName = value; }
        }

        [XmlAttribute("ReadOnly")]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        [XmlElement("Edit")]
        public Permission Edit
        {
            get { return _edit; }
            set { _edit = value; }
        }

        [XmlElement("Display")]
        public Permission Display
        {
            get { return _display; }
            set { _display = value; }
        }
        [XmlElement("Deny")]
        public Permission Deny
        {
            get { return deny; }
            set { deny = value; }
        }

        /// <summary>
        /// For example, a read-only column gets Display listing every principal with a role
        /// assignment on the list, and Edit stays null. An editable column gets the reverse.
        /// </summary>
        public Field(SPField spField, ISecurableObject spList)
            : this()
        {
            this.Id = spField.Id;
            this.ReadOnly = spField.ReadOnlyField;
            this._internalName = spField.InternalName;
            if (this.ReadOnly)
            {
                this.Display = new Permission(spList.RoleAssignments);
            }
            else
            {
                this.Edit = new Permission(spList.RoleAssignments);
            }
        }

        public Field()
        {
        }

        /// <summary>
        /// This is a linear search that returns the first field with a matching Id, or null when
        /// there is none. A null array throws on the foreach.
        /// </summary>
        public static Field Get(Field[] fields, Guid id)
        {
            foreach (Field field in fields)
            {
                if (field.Id == id)
                    return field;
            }
            return null;
        }
    }
}
