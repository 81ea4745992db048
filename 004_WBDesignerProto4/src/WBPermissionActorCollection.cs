/*
 * A plain list of WBPermissionActor items with no added behavior.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBPermissionActorCollection : List<WBPermissionActor>
    {
        public WBPermissionActorCollection()
        {
        }
    }
}
