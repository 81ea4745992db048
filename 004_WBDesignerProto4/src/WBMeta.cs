/*
 * Holds the editable data for workflow states and for the actions connecting them, and turns both
 * into XAML markup. A WBStateMeta is built either fresh or from a loaded WBState, and its handle
 * metas depend on its Type. When loaded, it also creates its state control and can register itself
 * and that control with WBObjectManager and the main canvas. Deleting a state opens a confirmation
 * dialog, and only the Ok button removes its actions, handles, control and meta from the shared
 * collections. WBActionMetaCollection is a list of actions that can be searched by action GUID, or
 * by the state, handle or direction at either end.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Browser;
using System.Windows.Markup;

namespace WBDesignerProto4
{
    public class WBStateMeta : WBMetaBaseObject 
    {
        public string     StateName                { get; set; }
        public string     Description              { get; set; }

        public WBStateType Type                    { get; set; }
        public int         PositionX               { get; set; }
        public int         PositionY               { get; set; }
        public WBStateColorSchema ColorSchema      { get; set; }
        public WBActionHandlerMetaCollection ActionHandlerMetaCollection { get; set; }
        public WBStateControl ParentStateControl;
        public int          StateWidth               { get; set; }
        public int          StateHeight              { get; set; }
        public WBFieldPermissionMetaCollection FieldPermissions { get; set; }

        /// <summary>
        /// Handle metas are generated while Type still holds its default enum value, so the number
        /// of handles depends on which member that default is.
        /// </summary>
        public WBStateMeta()
        {
            GUID = Guid.NewGuid();
            FieldPermissions = new WBFieldPermissionMetaCollection();
            GenerateActionHandlerMetaCollection();
            StateWidth = WBObjectManager.initialStateWidth;
            StateHeight = WBObjectManager.initialStateHeight;
        }

        /// <summary>
        /// Type is set before the handle metas are generated, because
        /// GenerateActionHandlerMetaCollection picks their count from it.
        /// </summary>
        public WBStateMeta(WBStateType type)
        {
            GUID = Guid.NewGuid();
            FieldPermissions = new WBFieldPermissionMetaCollection();
            Type = type;
            GenerateActionHandlerMetaCollection();
            StateWidth = WBObjectManager.initialStateWidth;
            StateHeight = WBObjectManager.initialStateHeight;
        }

        /// <summary>
        /// Encoded newlines in the name and description are restored. An empty ColorSchema, which
        /// GetXAML writes for Start and End states, becomes Default. FieldPermissions starts out
        /// empty.
        /// </summary>
        public WBStateMeta(WBState loadedState, bool addToCollection)
        {
            GUID = WBHelper.CreateGuidFromString(loadedState.GUID);
            StateName = WBHelper.DecodeNewLineChar(loadedState.StateName);
            Description = WBHelper.DecodeNewLineChar(loadedState.Description);
            PositionX = loadedState.PositionX;
            PositionY = loadedState.PositionY;
            StateWidth = loadedState.StateWidth;
            StateHeight = loadedState.StateHeight;
            Type = (WBStateType)WBHelper.TypeFromString(loadedState.Type, true, typeof(WBStateType));
            ColorSchema = loadedState.ColorSchema != "" ? (WBStateColorSchema)WBHelper.TypeFromString(loadedState.ColorSchema, true, typeof(WBStateColorSchema)) : WBStateColorSchema.Default;
            FieldPermissions = new WBFieldPermissionMetaCollection();
            GenerateActionHandlerMetaCollection();

            // When the control is built, the handle metas already exist but this meta is not yet
            // registered. addToCollection decides whether this meta joins wbStateMetaCollection
            // and whether its control is added to cnvMain; with false, the state stays detached.
            ParentStateControl = new WBStateControl(this, addToCollection);
            ParentStateControl.ActionHandlerControlCollection = ActionHandlerMetaCollection.NewActionHandlerControlCollection();
            if (addToCollection)
            {
                WBObjectManager.wbStateMetaCollection.Add(this);
                ParentStateControl.AddThisToCanvas(WBObjectManager.wbDesigner.cnvMain);
            }
        }

        /// <summary>
        /// Normal states get eight handle metas with IDs 0 to 7, and every other type gets a single
        /// one at the Center position. Each meta carries this state's GUID, so GUID must be set
        /// before this runs.
        /// </summary>
        void GenerateActionHandlerMetaCollection()
        {
            ActionHandlerMetaCollection = new WBActionHandlerMetaCollection();
            if (Type == WBStateType.Normal)
            {
                for (int i = 0; i < 8; i++)
                {
                    WBActionHandlerMeta actionHandlerMeta = new WBActionHandlerMeta(i, GUID);
                    ActionHandlerMetaCollection.Add(actionHandlerMeta);
                }
            }
            else
            {
                WBActionHandlerMeta actionHandlerMeta = new WBActionHandlerMeta((int)WBActionHandlerPosition.Center, GUID);
                ActionHandlerMetaCollection.Add(actionHandlerMeta);
            }
        }

        /// <summary>
        /// Matches the type name regardless of case and falls back to Normal for any unrecognised
        /// string; a null string throws on ToUpper.
        /// </summary>
        void SetTypeFromString(string typeString)
        {
            switch (typeString.ToUpper())
            {
                case "NORMAL":
                    Type = WBStateType.Normal;
                    break;
                case "END":
                    Type= WBStateType.End;
                    break;
                case "START":
                    Type = WBStateType.Start;
                    break;
                default:
                    Type = WBStateType.Normal;
                    break;
            }
        }

        /// <summary>
        /// IsEdited stops a second confirmation dialog from opening for the same state, and stays
        /// true until a dialog button is clicked. The message depends on whether any of this
        /// state's handles already has actions attached.
        /// </summary>
        public void Delete()
        {
            //potwierdzenie
            if (IsEdited == false)
            {
                WBDialogWindowMetaDescription templateDescription = new WBDialogWindowMetaDescription();
                templateDescription.BlockDesigner = true;
                templateDescription.WindowType = WBDialogWindowType.Warning;
                templateDescription.Height = 220;
                templateDescription.Width = 400;
                Point locationParams = WBHelper.CalculateControlCentralPosition((double)templateDescription.Height, (double)templateDescription.Width);
                templateDescription.PositionX = locationParams.X;
                templateDescription.PositionY = locationParams.Y;

                if (ActionHandlerMetaCollection.HasAssociatedActions())
                    templateDescription.Message = WBInterfaceCultureVariables.WBICVMessages.StateWithActionsDeleteConfirmationMessage;
                else
                    templateDescription.Message = WBInterfaceCultureVariables.WBICVMessages.StateWithoutActionsDeleteConfirmationMessage;

                WBDialogWindow window = new WBDialogWindow(templateDescription);
                window.ClickedButton += new EventHandler<WBDialogWindowButtonClickedEventArgs>(dialogWindow_ClickedButton);
                // Shows the dialog by adding it to the root Page's WindowsPlane, which requires
                // RootVisual to be a Page.
                Page mainPage = Application.Current.RootVisual as Page;
                mainPage.WindowsPlane.Children.Add(window);
                IsEdited = true;
            }
        }

        /// <summary>
        /// Any button clears IsEdited so that Delete can ask again, but only Ok removes the state.
        /// </summary>
        private void dialogWindow_ClickedButton(object sender, WBDialogWindowButtonClickedEventArgs e)
        {
            WBWindowButtonType buttonType = e.ClickedButton;
            if (buttonType == WBWindowButtonType.Ok)
            {
                Remove();
            }
            IsEdited = false; 
        }

        /// <summary>
        /// First deletes every action that touches this state in either direction. It then removes
        /// the handles, the control (from the collection and from cnvMain) and finally this meta.
        /// The loop walks the separate list returned by FindActionsForState, not
        /// wbActionMetaCollection itself.
        /// </summary>
        private void Remove()
        {
            WBActionMetaCollection relatedActions = WBObjectManager.wbActionMetaCollection.FindActionsForState(GUID, WBActionDirectionType.Unspecified);
            if (relatedActions != null)
                if (relatedActions.Count > 0)
                {
                    foreach (WBActionMeta actionMeta in relatedActions)
                    {
                        actionMeta.Delete(false);
                    }
                }
            ActionHandlerMetaCollection.Clear();
            ParentStateControl.ActionHandlerControlCollection.Clear();
            WBObjectManager.wbStateControlCollection.Remove(ParentStateControl);
            WBObjectManager.wbDesigner.cnvMain.Children.Remove(ParentStateControl);
            WBObjectManager.wbStateMetaCollection.Remove(this);
        }

        /// <summary>
        /// Writes one self-closing WBState element. Text fields have their newlines encoded and are
        /// then HTML-encoded, so quotes, angle brackets and ampersands cannot break the attribute
        /// syntax. Start and End states write an empty ColorSchema, which the loading constructor
        /// turns back into Default.
        /// </summary>
        public string GetXAML()
        {
            string objectXAML = "";
            objectXAML += "<WBDesignerProto4:WBState";
            objectXAML += " GUID=\"" + GUID + "\"";
            objectXAML += " StateName=\"" + HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(StateName)) + "\"";
            objectXAML += " Description=\"" + HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(Description)) + "\"";
            objectXAML += " Type=\"" + Type + "\"";
            if (Type == WBStateType.Start || Type == WBStateType.End)
                objectXAML += " ColorSchema=\"\"";
            else
                objectXAML += " ColorSchema=\"" + ColorSchema + "\"";
            objectXAML += " PositionX=\"" + PositionX + "\"";
            objectXAML += " PositionY=\"" + PositionY + "\"";
            objectXAML += " StateWidth=\"" + StateWidth + "\"";
            objectXAML += " StateHeight=\"" + StateHeight + "\"";
            objectXAML += " />";
            return objectXAML;
        }
    }

    public class WBActionMetaCollection : List<WBActionMeta>
    {
        /// <summary>
        /// Searches the list in order by action GUID and returns the first match, or null if there
        /// is none.
        /// </summary>
        public WBActionMeta this[Guid guid]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].GUID.Equals(guid))
                        return this[i];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns, in list order, the actions that have this state at either end. The result is
        /// always a new collection, and it is empty when nothing matches.
        /// </summary>
        public WBActionMetaCollection FindActions(Guid stateGUID)
        {
            WBActionMetaCollection outCollection = new WBActionMetaCollection();
            foreach (WBActionMeta action in this)
            {
                if (action.FirstStateGuid == stateGUID || action.SecondStateGuid == stateGUID)
                {
                    outCollection.Add(action);
                }
            }
            return outCollection;
        }

        /// <summary>
        /// A match needs the handle ID on the same end as the state GUID. For example, an action
        /// leaving handle 2 of state A does not match (A, 5), even if it enters handle 5 of some
        /// other state.
        /// </summary>
        public WBActionMetaCollection FindActions(Guid stateGUID, int actionHandlerID)
        {
            WBActionMetaCollection outCollection = new WBActionMetaCollection();
            foreach(WBActionMeta action in this)
            {
                if ((action.FirstStateGuid == stateGUID && action.FirstStateActionHandlerID == actionHandlerID) ||
                    (action.SecondStateGuid == stateGUID && action.SecondStateActionHandlerID == actionHandlerID))
                    outCollection.Add(action);
            }
            return outCollection;
        }

        /// <summary>
        /// Inbound matches the second state, Outbound the first, and Unspecified either end; any
        /// other direction value gives an empty collection. An action whose two ends are the same
        /// state is added only once.
        /// </summary>
        public WBActionMetaCollection FindActionsForState(Guid stateGUID, WBActionDirectionType actionDirection)
        {
            WBActionMetaCollection outCollection = new WBActionMetaCollection();
            foreach (WBActionMeta action in this)
            {
                if (actionDirection == WBActionDirectionType.Inbound)
                {
                    if (action.SecondStateGuid == stateGUID)
                        outCollection.Add(action);
                }
                else if (actionDirection == WBActionDirectionType.Outbound)
                {
                    if (action.FirstStateGuid == stateGUID)
                        outCollection.Add(action);
                }
                else if (actionDirection == WBActionDirectionType.Unspecified)
                {
                    if (action.FirstStateGuid == stateGUID || action.SecondStateGuid == stateGUID)
                        outCollection.Add(action);
                }
                    
            }
            return outCollection;
        }

        /// <summary>
        /// Wraps each action's own XAML in a WBActionCollection element, in list order; an empty
        /// list gives just the opening and closing tags.
        /// </summary>
        public string GetXAML()
        {
            string collectionXAML = "";
            collectionXAML += "<WBDesignerProto4:WBActionCollection>";

            foreach (WBActionMeta actionMeta in this)
            {
                collectionXAML += actionMeta.GetXAML();
            }

            collectionXAML += "</WBDesignerProto4:WBActionCollection>";
            return collectionXAML;
        }
    }
}
