/*
 * Models permissions in memory and turns them to and from markup. WBPermissionMeta is built from a
 * loaded WBActionPermission control's string properties and written back by GetXAML as a
 * WBActionPermission element. WBFieldPermissionMeta does the same with WBStateFieldPermission and
 * adds field, state and action type. A field permission can be made from a plain permission and
 * reduced back to one with ToPermissionMeta, which carries actor name, actor type, permission
 * type, GUID and IsEdited across. The subclass hides Clone and GetXAML with new rather than
 * overriding them, so the declared type of the reference decides which version runs.
 */
using System;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBPermissionMeta : WBMetaBaseObject
    {
        public string ActorName { get; set; }
        public Guid ActionGUID { get; set; }
        public WBPermissionType PermissionType { get; set; }
        public WBPermissionActorType ActorType { get; set; }

        /// <summary>
        /// A new permission gets a fresh GUID here. Subclass constructors run this one first, so
        /// their objects also start with a new GUID until a copied or loaded value overwrites it.
        /// </summary>
        public WBPermissionMeta()
        {
            this.GUID = Guid.NewGuid();
        }
        public WBPermissionMeta(WBActionPermission basePermission)
        {
            // Every value arrives as a string from the markup control. The GUIDs and the enum
            // names that GetXAML writes are turned back into typed values here.
            this.GUID = WBHelper.CreateGuidFromString(basePermission.GUID);
            this.ActionGUID = WBHelper.CreateGuidFromString(basePermission.ActionGUID);
            this.PermissionType = (WBPermissionType)WBHelper.TypeFromString(basePermission.PermissionType, true, typeof(WBPermissionType));
            this.ActorType = (WBPermissionActorType)WBHelper.TypeFromString(basePermission.ActorType, true, typeof(WBPermissionActorType)); 
            this.ActorName = basePermission.ActorName;
        }

        /// <summary>
        /// Returns a new object holding the GUID, permission type and actor values, so changing
        /// them on the copy leaves this object as it was.
        /// </summary>
        public WBPermissionMeta Clone()
        {
            WBPermissionMeta meta = new WBPermissionMeta()
            {
                GUID = this.GUID,
                PermissionType = this.PermissionType,
                ActorName = this.ActorName,
                ActorType = this.ActorType
            };

            return meta;
        }
        /// <summary>
        /// Writes one WBActionPermission element that the loading constructor reads back. ActorName
        /// is escaped, so a quote or angle bracket in it still yields markup that will
        /// load.
        /// </summary>
        public string GetXAML()
        {
            string xaml = "";
            xaml += "<WBDesignerProto4:WBActionPermission";
            xaml += " GUID=\"" + this.GUID.ToString() + "\"";
            xaml += " ActionGUID=\"" + this.ActionGUID.ToString() + "\"";
            xaml += " ActorName=\"" + System.Windows.Browser.HttpUtility.HtmlEncode(this.ActorName) + "\"";
            xaml += " ActorType=\"" + this.ActorType.ToString() + "\"";
            xaml += " PermissionType=\"" + this.PermissionType.ToString() + "\"";
            xaml += " />";
            return xaml;
        }
    }
    public class WBFieldPermissionMeta : WBPermissionMeta
    {
        public string FieldName { get; set; }
        public Guid FieldGUID { get; set; }
        public Guid StateGUID { get; set; }
        public WBListFieldActionType ActionType { get; set; }

        public WBFieldPermissionMeta()
        {

        }
        /// <summary>
        /// Lifts a plain permission into a field permission. Field name, field GUID, state GUID and
        /// action type keep their defaults until they are set.
        /// </summary>
        public WBFieldPermissionMeta(WBPermissionMeta basePermission)
        {
            this.ActorName = basePermission.ActorName;
            this.ActorType = basePermission.ActorType;
            this.GUID = basePermission.GUID;
            this.IsEdited = basePermission.IsEdited;
            this.PermissionType = basePermission.PermissionType;
        }

        /// <summary>
        /// Loads from the field-level markup element, parsing its GUID and enum strings as the base
        /// loader does and also reading the field and state identity.
        /// </summary>
        public WBFieldPermissionMeta(WBStateFieldPermission baseFieldPermission)
        {
            this.GUID = WBHelper.CreateGuidFromString(baseFieldPermission.GUID);
            this.PermissionType = (WBPermissionType)WBHelper.TypeFromString(baseFieldPermission.PermissionType, true, typeof(WBPermissionType));
            this.ActionType = (WBListFieldActionType)WBHelper.TypeFromString(baseFieldPermission.ActionType, true, typeof(WBListFieldActionType));
            this.ActorName = baseFieldPermission.ActorName;
            this.ActorType = (WBPermissionActorType)WBHelper.TypeFromString(baseFieldPermission.ActorType, true, typeof(WBPermissionActorType));
            this.FieldGUID = WBHelper.CreateGuidFromString(baseFieldPermission.FieldGUID);
            this.FieldName = baseFieldPermission.FieldName;
            this.StateGUID = WBHelper.CreateGuidFromString(baseFieldPermission.StateGUID);
        }

        /// <summary>
        /// Declared with new, so a call through a WBPermissionMeta reference runs the base Clone
        /// and returns a plain WBPermissionMeta without field values.
        /// </summary>
        public new WBFieldPermissionMeta Clone()
        {
            WBFieldPermissionMeta meta = new WBFieldPermissionMeta()
            {
                GUID = this.GUID,
                PermissionType = this.PermissionType,
                ActorName = this.ActorName,
                ActorType = this.ActorType,
                FieldName = this.FieldName,
                FieldGUID = this.FieldGUID,
                ActionType = this.ActionType,
                StateGUID = this.StateGUID
            };

            return meta;
        }
        /// <summary>
        /// Reverses the lifting constructor: the five shared values are copied back, and the field,
        /// state and action type are dropped.
        /// </summary>
        public WBPermissionMeta ToPermissionMeta()
        {
            WBPermissionMeta meta = new WBPermissionMeta()
            {
                ActorName = this.ActorName,
                ActorType = this.ActorType,
                GUID = this.GUID,
                IsEdited = this.IsEdited,
                PermissionType = this.PermissionType
            };
            return meta;
        }
        /// <summary>
        /// Attribute names match the properties that the WBStateFieldPermission loading constructor
        /// reads. Because this is hidden with new, serialising through a base reference emits a
        /// WBActionPermission element instead.
        /// </summary>
        public new string GetXAML()
        {
            string xaml = "";
            xaml += "<WBDesignerProto4:WBStateFieldPermission";
            xaml += " GUID=\"" + this.GUID.ToString() + "\"";
            xaml += " StateGUID=\"" + this.StateGUID.ToString() + "\"";
            xaml += " ActorName=\"" + System.Windows.Browser.HttpUtility.HtmlEncode(this.ActorName) + "\"";
            xaml += " ActorType=\"" + this.ActorType.ToString() + "\"";
            xaml += " ActionType=\"" + this.ActionType.ToString() + "\"";
            xaml += " PermissionType=\"" + this.PermissionType.ToString() + "\"";
            xaml += " FieldName=\"" + this.FieldName + "\"";
            xaml += " FieldGUID=\"" + this.FieldGUID.ToString() + "\"";
            xaml += " />";
            return xaml;

        }
    }
}
