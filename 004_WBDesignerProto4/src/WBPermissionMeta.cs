/*
 * Holds permission entries and provides lookup by GUID, filtering by permission type and search by
 * actor name. Clone makes a deep copy by cloning every entry, and GetXAML concatenates each
 * entry's own markup. WBPermissionActor is a plain pair of actor name and actor type.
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
    public class WBPermissionMetaCollection : List<WBPermissionMeta>
    {
        /// <summary>
        /// Returns the first entry whose GUID matches, or null when none does.
        /// </summary>
        public WBPermissionMeta this[Guid guid]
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

        public WBPermissionMetaCollection Clone()
        {
            WBPermissionMetaCollection clone = new WBPermissionMetaCollection();

            foreach (WBPermissionMeta permission in this)
            {
                WBPermissionMeta clonedPermission = permission.Clone();
                clone.Add(clonedPermission);
            }

            return clone;
        }

        /// <summary>
        /// The returned entries are the same objects, not copies, so changes made through the
        /// result reach this collection; when nothing matches, the result is empty rather than
        /// null.
        /// </summary>
        public WBPermissionMetaCollection FindPermissions(WBPermissionType type)
        {
            WBPermissionMetaCollection result = new WBPermissionMetaCollection();

            foreach (WBPermissionMeta permission in this)
            {
                if (permission.PermissionType == type)
                {
                    result.Add(permission);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first entry whose ActorName equals the given name exactly, or null; later
        /// entries with the same name are never returned.
        /// </summary>
        public WBPermissionMeta Find(string actorName)
        {
            foreach (WBPermissionMeta permission in this)
            {
                if (permission.ActorName == actorName)
                {
                    return permission;
                }
            }

            return null;
        }

        /// <summary>
        /// An empty collection yields an empty string.
        /// </summary>
        public string GetXAML()
        {
            string result = "";

            foreach (WBPermissionMeta permission in this)
            {
                result += permission.GetXAML();
            }

            return result;
        }
    }

    public class WBPermissionActor
    {
        public string ActorName { get; set; }

        public WBPermissionActorType ActorType { get; set; }
    }
}
