/*
 * Describes one action handler slot on a state: its numeric ID, the GUID of the state that owns
 * it, and a position derived from the ID. The three Has*Actions checks query the shared action
 * collection in WBObjectManager twice. First they ask whether any action is attached to this state
 * and handler ID. Then they ask whether the owning state has any action of the requested
 * direction.
 */
using System;

namespace WBDesignerProto4
{
    public class WBActionHandlerMeta
    {
        public int ID { get; set; }
        public Guid ParentStateGUID { get; set; }
        public WBActionHandlerPosition Position { get; set; }

        public WBActionHandlerMeta(int id, Guid parentStateGuid)
        {
            ID = id;
            ParentStateGUID = parentStateGuid;
            // Position is computed once from the ID here; setting ID later through its public
            // setter does not recompute it.
            Position = WBHelper.TranslateIndexToPosition(id);
        }
        
        /// <summary>
        /// Returns true if it has inbound system actions
        /// </summary>
        /// <returns></returns>
        public Boolean HasInboundActions()
        {
            // Returns true only when both lookups return a non-null, non-empty list. The direction
            // check runs on the whole parent state rather than on this handler ID, so any matching
            // action on the state counts.
            Boolean retValue = false;
            var actionsLocal = WBObjectManager.wbActionMetaCollection.FindActions(ParentStateGUID, ID);
            
            if (actionsLocal != null && actionsLocal.Count > 0)
            {
                var actions = WBObjectManager.wbActionMetaCollection.FindActionsForState(ParentStateGUID, WBActionDirectionType.Inbound);
                if (actions != null && actions.Count > 0)
                {
                    retValue = true;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Returns true if it has outbound system actions
        /// </summary>
        /// <returns></returns>
        public Boolean HasOutboundActions()
        {
            Boolean retValue = false;
            var actionsLocal = WBObjectManager.wbActionMetaCollection.FindActions(ParentStateGUID, ID);

            if (actionsLocal != null && actionsLocal.Count > 0)
            {
                var actions = WBObjectManager.wbActionMetaCollection.FindActionsForState(ParentStateGUID, WBActionDirectionType.Outbound);
                if (actions != null && actions.Count > 0)
                {
                    retValue = true;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Returns true if it has associated system actions
        /// </summary>
        /// <returns></returns>
        public Boolean HasAssociatedActions()
        {
            Boolean retValue = false;
            var actionsLocal = WBObjectManager.wbActionMetaCollection.FindActions(ParentStateGUID, ID);

            if (actionsLocal != null && actionsLocal.Count > 0)
            {
                // The Unspecified direction is what counts as an associated action here.
                var actions = WBObjectManager.wbActionMetaCollection.FindActionsForState(ParentStateGUID, WBActionDirectionType.Unspecified);
                if (actions != null && actions.Count > 0)
                {
                    retValue = true;
                }
            }
            return retValue;
        }
    }    
}
