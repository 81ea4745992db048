/*
 * Holds the metadata of one designer action that links two states, and builds that action's canvas
 * control. It can also delete the action, with or without a confirmation dialog, and write it back
 * out as markup. The loading constructor turns the string GUIDs of a loaded WBAction into Guid
 * values and decodes newline markers in the name and description. It creates a WBActionControl and
 * can register the action and control in WBObjectManager's shared collections and on the main
 * canvas. Delete uses the inherited IsEdited flag as a guard while a confirmation dialog is open.
 * GetXAML writes the fields as attributes and each breakpoint as a child element.
 */
using System.Windows;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    public class WBActionMeta: WBMetaBaseObject
    {
        public System.Guid FirstStateGuid { get; set; }

        public System.Guid SecondStateGuid { get; set; }

        public int FirstStateActionHandlerID { get; set; }

        public int SecondStateActionHandlerID { get; set; }

        public System.Guid FirstActivityGUID { get; set; }

        public string ActionName { get; set; }

        public string Description { get; set; }

        public WBActionControl ParentActionControl { get; set; }

        public WBPermissionMetaCollection Permissions { get; set; }

        public WBWorkflowParameterMetaCollection WorkflowParameters { get; set; }

        /// <summary>
        /// A public field rather than a property; it may hold the same list object the caller
        /// passed to the loading constructor.
        /// </summary>
        public WBActionBreakPointMetaCollection BreakPointList;

        public WBActivityMetaCollection ActivityMetaCollection { get; set; }

       #region Constructors

        /// <summary>
        /// Gives empty collections but leaves every Guid as Guid.Empty and creates no control, so
        /// nothing appears on the canvas.
        /// </summary>
        public WBActionMeta()
        {
            Permissions = new WBPermissionMetaCollection();
            ActivityMetaCollection = new WBActivityMetaCollection();
            WorkflowParameters = new WBWorkflowParameterMetaCollection();
            BreakPointList = new WBActionBreakPointMetaCollection();
        }

        public WBActionMeta(WBAction loadedAction, bool addToCollection, WBActionBreakPointMetaCollection breakPointList)
        {
            GUID = WBHelper.CreateGuidFromString(loadedAction.GUID);
            FirstStateGuid = WBHelper.CreateGuidFromString(loadedAction.FirstStateGUID);
            SecondStateGuid = WBHelper.CreateGuidFromString(loadedAction.SecondStateGUID);
            FirstActivityGUID = WBHelper.CreateGuidFromString(loadedAction.FirstActivityGUID);
            FirstStateActionHandlerID = loadedAction.FirstStateActionHandlerID;
            SecondStateActionHandlerID = loadedAction.SecondStateActionHandlerID;
            ActionName = WBHelper.DecodeNewLineChar(loadedAction.ActionName);
            Description = WBHelper.DecodeNewLineChar(loadedAction.Description);
            Permissions = new WBPermissionMetaCollection();
            WorkflowParameters = new WBWorkflowParameterMetaCollection();
            // The caller's list is kept by reference, not copied, so later changes through either
            // reference are seen by both.
            BreakPointList = breakPointList;
            // The control is created whatever addToCollection is, but it is only placed on the
            // main canvas and z-ordered when addToCollection is true.
            this.ParentActionControl = new WBActionControl(this, true);

            if (addToCollection)
            {
                WBObjectManager.wbActionMetaCollection.Add(this);
                WBObjectManager.wbDesigner.cnvMain.Children.Add(ParentActionControl);
                ParentActionControl.SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexActionNormal);
            }

            ActivityMetaCollection = new WBActivityMetaCollection();
        }
	#endregion
       
        #region Delete
        public void Delete(bool displayConfirmationWindow)
        {
            // While a confirmation dialog is open, IsEdited is true, so repeated Delete calls do
            // nothing until a button is clicked.
            if (IsEdited == false)
            {
                if (displayConfirmationWindow)
                {
                    WBDialogWindowMetaDescription info = new WBDialogWindowMetaDescription();
                    info.BlockDesigner = true;
                    info.WindowType = WBDialogWindowType.Warning;
                    info.Message = WBInterfaceCultureVariables.WBICVMessages.ActionDeleteConfirmationMessage;
                    info.Height = 220;
                    info.Width = 400;
                    // Centres the 220 by 400 dialog using the same height and width set just
                    // above.
                    Point position = WBHelper.CalculateControlCentralPosition(info.Height, info.Width);
                    info.PositionX = position.X;
                    info.PositionY = position.Y;

                    WBDialogWindow warning = new WBDialogWindow(info);
                    warning.ClickedButton += new EventHandler<WBDialogWindowButtonClickedEventArgs>(dialogWindow_ClickedButton);
                    Page page = Application.Current.RootVisual as Page;
                    page.WindowsPlane.Children.Add(warning);

                    // Set only after the dialog is shown; the direct path calls Remove and leaves
                    // the flag false.
                    IsEdited = true;
                }
                else
                {
                    Remove();
                }
            }
        }

        /// <summary>
        /// Any button clears IsEdited so Delete can run again, but only Ok removes the action.
        /// </summary>
        private void dialogWindow_ClickedButton(object sender, WBDialogWindowButtonClickedEventArgs e)
        {
            switch (e.ClickedButton)
            {
                case WBWindowButtonType.Ok: Remove(); break;
            }
            IsEdited = false;
        }

        /// <summary>
        /// Takes the control out of the shared control list and the canvas, then takes this meta
        /// out of the action list; List.Remove returns false rather than throwing when an item is
        /// absent.
        /// </summary>
        private void Remove()
        {
            WBObjectManager.wbActionControlCollection.Remove(ParentActionControl);
            WBObjectManager.wbDesigner.cnvMain.Children.Remove(ParentActionControl);
            WBObjectManager.wbActionMetaCollection.Remove(this);
        }
        #endregion

        /// <summary>
        /// Builds the element by string concatenation, with Guids in their default hyphenated form.
        /// The name and description have newline markers applied first and are then HTML-encoded,
        /// so for example a name of A&amp;B is written as A&amp;amp;B.
        /// </summary>
        public string GetXAML()
        {
           string xaml = "";

            xaml = xaml + "<WBDesignerProto4:WBAction";
            xaml = xaml + " GUID=\"" + GUID + "\"";
            xaml = xaml + " ActionName=\"" + HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(ActionName)) + "\"";
            xaml = xaml + " Description=\"" + HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(Description)) + "\"";
            xaml = xaml + " FirstStateGUID=\"" + FirstStateGuid + "\"";
            xaml = xaml + " SecondStateGUID=\"" + SecondStateGuid + "\"";
            xaml = xaml + " FirstStateActionHandlerID=\"" + FirstStateActionHandlerID + "\"";
            xaml = xaml + " SecondStateActionHandlerID=\"" + SecondStateActionHandlerID + "\"";

            // The FirstActivityGUID property is not written here. The value comes from the
            // activity collection's first activity, or Guid.Empty when it has none.
            if (this.ActivityMetaCollection.FirstActivity != null)
                xaml = xaml + " FirstActivityGUID=\"" + ActivityMetaCollection.FirstActivity.GUID.ToString() + "\"";
            else
                xaml = xaml + " FirstActivityGUID=\"" + System.Guid.Empty + "\"";

            xaml = xaml + " >";

            //BREAKPOINTS
            xaml = xaml + "<WBDesignerProto4:WBActionBreakPointCollection>";
            foreach (WBActionBreakPointMeta breakPoint in BreakPointList)
            {
                // Each breakpoint becomes an empty element that holds only its position. An empty
                // list still writes an empty collection element.
                xaml = xaml + "<WBDesignerProto4:WBActionBreakPoint PositionX=\"" + breakPoint.PositionX + "\" PositionY=\"" + breakPoint.PositionY + "\">";
                xaml = xaml + "</WBDesignerProto4:WBActionBreakPoint>";
            }
            xaml = xaml + "</WBDesignerProto4:WBActionBreakPointCollection>";
            xaml = xaml + "</WBDesignerProto4:WBAction>";

            return xaml;
        }
   }
}
