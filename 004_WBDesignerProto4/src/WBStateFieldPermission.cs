/*
 * Holds eight string values for one permission on a field in a state: identifiers for the entry,
 * its state and its field, the field name, the actor's name and type, the permission type and the
 * action type. They sit on a user control with no behavior of its own.
 */
namespace WBDesignerProto4
{
    /*--------------------------------------------------------------------------*/

    public class WBStateFieldPermission : System.Windows.Controls.UserControl
    {
        /*--------------------------------------------------------------------------*/

        public string GUID { get; set; }
        public string StateGUID { get; set; }
        public string ActorName { get; set; }
        /// <summary>
        /// Kept as text here, whereas WBPermissionMeta holds the actor type as a
        /// WBPermissionActorType.
        /// </summary>
        public string ActorType { get; set; }
        public string PermissionType { get; set; }
        public string FieldName { get; set; }
        public string FieldGUID { get; set; }
        public string ActionType { get; set; }

        /*--------------------------------------------------------------------------*/

        public WBStateFieldPermission()
        {
        }

        /*--------------------------------------------------------------------------*/
    }

    /*--------------------------------------------------------------------------*/
}
