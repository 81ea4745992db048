/*
 * Keeps a list of field-level permission entries and provides lookups by entry GUID, by field name
 * or field GUID, and by field together with action type. The field-only lookups return the same
 * entry objects, while the field-action lookups and Clone return copies, so edits to a lookup
 * result reach this list only in the first case. MergeWith folds a plain
 * WBPermissionMetaCollection into the list for one field and action, and
 * ToPermissionMetaCollection converts the other way. GetXAML concatenates each entry's own markup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBFieldPermissionMetaCollection : List<WBFieldPermissionMeta>
    {
        /// <summary>
        /// A linear search that returns the first entry whose GUID matches, or null when none does;
        /// if GUIDs repeat, later entries are never returned here.
        /// </summary>
        public WBFieldPermissionMeta this[Guid guid]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].GUID.Equals(guid))
                    {
                        return this[i];
                    }
                }

                return null;
            }
        }

        public WBFieldPermissionMetaCollection Clone()
        {
            WBFieldPermissionMetaCollection clone = new WBFieldPermissionMetaCollection();

            foreach (WBFieldPermissionMeta fieldPermission in this)
            {
                clone.Add(fieldPermission.Clone());
            }

            return clone;
        }

        /// <summary>
        /// Field names are compared with exact, case-sensitive string equality; when nothing
        /// matches, an empty collection is returned rather than null.
        /// </summary>
        public WBFieldPermissionMetaCollection GetPermissionsForField(string fieldName)
        {
            WBFieldPermissionMetaCollection result = new WBFieldPermissionMetaCollection();

            foreach (WBFieldPermissionMeta permission in this)
            {
                if (permission.FieldName == fieldName)
                {
                    result.Add(permission);
                }
            }

            return result;
        }

        public WBFieldPermissionMetaCollection GetPermissionsForField(Guid fieldGUID)
        {
            WBFieldPermissionMetaCollection result = new WBFieldPermissionMetaCollection();

            foreach (WBFieldPermissionMeta permission in this)
            {
                if (permission.FieldGUID == fieldGUID)
                {
                    result.Add(permission);
                }
            }

            return result;
        }

        /// <summary>
        /// Both the field name and the action type must match, and each match is cloned before it
        /// is added.
        /// </summary>
        public WBFieldPermissionMetaCollection GetPermissionsForFieldAction(string fieldName, WBListFieldActionType actionType)
        {
            WBFieldPermissionMetaCollection result = new WBFieldPermissionMetaCollection();

            foreach (WBFieldPermissionMeta permission in this)
            {
                if (permission.FieldName == fieldName && permission.ActionType == actionType)
                {
                    WBFieldPermissionMeta clonedPermission = permission.Clone();
                    result.Add(clonedPermission);
                }
            }

            return result;
        }

        public WBFieldPermissionMetaCollection GetPermissionsForFieldAction(Guid fieldGuid, WBListFieldActionType actionType)
        {
            WBFieldPermissionMetaCollection result = new WBFieldPermissionMetaCollection();

            foreach (WBFieldPermissionMeta permission in this)
            {
                if (permission.FieldGUID == fieldGuid && permission.ActionType == actionType)
                {
                    WBFieldPermissionMeta clonedPermission = permission.Clone();
                    result.Add(clonedPermission);
                }
            }

            return result;
        }

        /// <summary>
        /// Each entry converts itself through ToPermissionMeta, and list order is kept.
        /// </summary>
        public WBPermissionMetaCollection ToPermissionMetaCollection()
        {
            WBPermissionMetaCollection result = new WBPermissionMetaCollection();

            foreach (WBFieldPermissionMeta fieldPermission in this)
            {
                result.Add(fieldPermission.ToPermissionMeta());
            }

            return result;
        }

        /// <summary>
        /// Each incoming permission either updates an existing entry or becomes a new one tagged
        /// with the given action and with the field's GUID and internal name. For example, merging
        /// permissions with GUIDs A and B into a list that already holds A only renames A's actor
        /// and appends one new entry for B.
        /// </summary>
        public void MergeWith(WBPermissionMetaCollection permissions, WBListField field, WBListFieldActionType actionType)
        {
            foreach (WBPermissionMeta permission in permissions)
            {
                // The GUID match ignores field and action, so an entry belonging to another field
                // is renamed in place instead of a new one being added.
                if (this[permission.GUID] != null)
                {
                    this[permission.GUID].ActorName = permission.ActorName;
                }
                else
                {
                    WBFieldPermissionMeta newFieldPermission = new WBFieldPermissionMeta(permission);
                    newFieldPermission.ActionType = actionType;
                    newFieldPermission.FieldGUID = field.FieldGUID;
                    newFieldPermission.FieldName = field.FieldInternalName;

                    this.Add(newFieldPermission);
                }
            }
        }

        /// <summary>
        /// An empty list yields an empty string.
        /// </summary>
        public string GetXAML()
        {
            string result = "";

            foreach (WBFieldPermissionMeta permission in this)
            {
                result += permission.GetXAML();
            }

            return result;
        }
    }
}
