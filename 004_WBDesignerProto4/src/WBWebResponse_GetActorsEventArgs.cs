/*
 * Event data carrying an actor collection, set once in the constructor and exposed through a
 * getter with no setter.
 */
using System;
namespace WBDesignerProto4
{
    public class WBWebResponse_GetActorsEventArgs : EventArgs
    {
        private WBPermissionActorCollection _actorCollection;
        public WBPermissionActorCollection ActorCollection { get { return _actorCollection; } }
        public WBWebResponse_GetActorsEventArgs(WBPermissionActorCollection actorCollection)
        {
            _actorCollection = actorCollection;
        }
    }
}
