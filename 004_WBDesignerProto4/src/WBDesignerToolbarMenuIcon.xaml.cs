/*
 * A toolbar button whose DesignerToolbarButtonType picks both the icon it shows and the command a
 * left click runs. Clicks read and change the editor mode shared through WBObjectManager. State
 * and Action toggle placement modes. The other commands act only in Normal mode: they open
 * windows, call the web service to save, associate or load, or ask before leaving for the
 * administration list. Before most commands, _wasAnotherClickedBefore cancels a pending state or
 * action placement. Loaded XAML comes back through the WorkflowXAMLDescription event, which is
 * handled here.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarMenuIcon : UserControl
    {
        /// <summary>
        /// Backing field for the button type; assigning through the property also builds the icon.
        /// </summary>
        private WBDesignerToolbarButtonType _wbDesignerToolbarButtonType;
        /// <summary>
        /// The icon control created for the button type and hosted in cnvIconPlace.
        /// </summary>
        private Control _control;

        public WBDesignerToolbarButtonType DesignerToolbarButtonType
        {
            get
            {
                return this._wbDesignerToolbarButtonType;
            }
            set
            {
                // Each assignment creates a new icon and adds it to cnvIconPlace without removing
                // the earlier one, so the type is meant to be set once. BackToList shows the
                // manage icon.
                this._wbDesignerToolbarButtonType = value;

                switch (this._wbDesignerToolbarButtonType)
                {
                    case WBDesignerToolbarButtonType.State:
                        {
                            this._control = new WBDesignerToolbarStateControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.Action:
                        {
                            this._control = new WBDesignerToolbarActionControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.WorkflowParams:
                        {
                            this._control = new WBDesignerToolbarWorkflowParamsControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.Save:
                        {
                            this._control = new WBDesignerToolbarSaveControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.Associate:
                        {
                            this._control = new WBDesignerToolbarAssociateControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.Load:
                        {
                            this._control = new WBDesignerToolbarLoadControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.Validate:
                        {
                            this._control = new WBDesignerToolbarValidateControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.Properties:
                        {
                            this._control = new WBDesignerToolbarPropertiesControl();
                        }
                        break;

                    case WBDesignerToolbarButtonType.BackToList:
                        {
                            this._control = new WBDesignerToolbarManageControl();
                        }
                        break;
                }

                // The size is forced to 31 by 31 after the icon is added, so every icon fills the
                // same slot whatever size its own XAML gives it.
                this.cnvIconPlace.Children.Add(this._control);
                this._control.Width = 31;
                this._control.Height = 31;
                this._control.HorizontalAlignment = HorizontalAlignment.Stretch;
                this._control.VerticalAlignment = VerticalAlignment.Stretch;
                this._control.Margin = new Thickness(0, 0, 0, 0);
            }
        }

        public WBDesignerToolbarMenuIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dispatches on the button type. Branches that finish their work set e.Handled and return.
        /// The trailing _wasAnotherClickedBefore therefore runs only when a branch falls through:
        /// Properties, BackToList outside preview, WorkflowParams when it opens nothing, or State
        /// and Action when the mode is neither Normal nor their own.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // State works as a toggle. A click while a state is being placed cancels placement and
            // returns to Normal. Otherwise any action placement is cancelled first, and a new
            // state placement starts at the cursor if the mode is then Normal.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.State)
            {
                if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState)
                {
                    WBObjectManager.wbDesigner.wbStateHelperControl.Visibility = Visibility.Collapsed;
                    WBObjectManager.wbDesigner.wbDesignerToolbarMouseIconState.Visibility = Visibility.Collapsed;
                    WBObjectManager.wbEditorMode = WBEditorMode.Normal;

                    e.Handled = true;
                    return;
                }

                this._wasAnotherClickedBefore();

                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    // The cursor position is taken relative to Application.Current.RootVisual and
                    // passed on to the state mouse icon's Render.
                    this._startAddingState(e.GetPosition(Application.Current.RootVisual).X, e.GetPosition(Application.Current.RootVisual).Y);
                    e.Handled = true;
                    return;
                }
            }

            // Action toggles the same way, but stopping and starting are left to the designer's
            // ActionAddStop and StartActionAdd. Stopping also hides all action handlers.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.Action)
            {
                if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
                {
                    WBObjectManager.wbDesigner.ActionAddStop();
                    WBObjectManager.wbDesigner.HideAllActionHandlers();
                    e.Handled = true;
                    return;
                }

                this._wasAnotherClickedBefore();

                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    this._startAddingAction(e.GetPosition(Application.Current.RootVisual).X, e.GetPosition(Application.Current.RootVisual).Y);
                    e.Handled = true;
                    return;
                }
            }

            // IsParametersListWindowOpen keeps a single parameters list window. It is set when the
            // window opens and cleared by window_ClickedButton when any of that window's buttons
            // is clicked.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.WorkflowParams)
            {
                this._wasAnotherClickedBefore();

                if ((WBObjectManager.wbEditorMode == WBEditorMode.Normal) &&
                    (WBWindowsManager.IsParametersListWindowOpen == false))
                {
                    WBWindow newWindow = new WBWindow(
                        new WBWindowMetaDescription
                        {
                            ContentType = WBWindowContentType.WorkflowParametersList,
                            Height = -1, 
                            Width = -1,
                            PositionX = 120,
                            PositionY = 200,
                            Title = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ParametersListWindowName
                        }
                        , true, null);
                    ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(newWindow);

                    e.Handled = true;

                    // Without this subscription the flag would never be cleared, and the
                    // parameters list could not be opened again.
                    newWindow.ClickedButton += window_ClickedButton;
                    WBWindowsManager.IsParametersListWindowOpen = true;
                    return;
                }
            }

            // Save, Associate and Load do nothing in the preview version. All three always mark
            // the click handled and return, so the trailing _wasAnotherClickedBefore never runs
            // for them.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.Save)
            {
                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    if (WBGlobals.IsPreviewVersion)
                    {
                        e.Handled = true;
                        return;
                    }

                    string xmlRepresentation = string.Empty;

                    xmlRepresentation = WBObjectManager.SaveXAML();

                    // An empty result from SaveXAML skips the web service call.
                    if (xmlRepresentation != string.Empty)
                    {
                        WBWebServiceClient.SaveWorkflow(xmlRepresentation, true);
                    }
                }

                e.Handled = true;
                return;
            }

            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.Associate)
            {
                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    if (WBGlobals.IsPreviewVersion)
                    {
                        e.Handled = true;
                        return;
                    }

                    // The report window is built first to get its validation results. It is added
                    // to the window plane only when errors exist; otherwise it is closed without
                    // ever being shown.
                    WBWindow validationReportWindow = new WBWindow(
                        new WBWindowMetaDescription
                        {
                            ContentType = WBWindowContentType.ValidationReport,
                            Height = -1,
                            Width = -1,
                            PositionX = 120,
                            PositionY = 200,
                            DisplayCancelButton = false
                        },
                        true, null);

                    WBWorkflowValidationResultCollection errorsInWorkflow = ((WBValidationReportWindow)validationReportWindow.WindowContent).ValidationResults.GetErrors();

                    // A null or empty error collection lets association go ahead. Any error shows
                    // the report and the error message, and association stops.
                    if ((errorsInWorkflow != null) && (errorsInWorkflow.Count > 0))
                    {
                        ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(validationReportWindow);
                        e.Handled = true;
                        WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.CannotAssociateWorkflow);
                        return;
                    }
                    else
                    {
                        validationReportWindow.Close();
                    }

                    // Reached only when validation found no errors and the report window was
                    // closed.
                    WBWebServiceClient.AssociateWorkflow();
                }

                e.Handled = true;
                return;
            }

            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.Load)
            {
                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    if (WBGlobals.IsPreviewVersion)
                    {
                        e.Handled = true;
                        return;
                    }

                    // The handler is detached before it is attached again, so repeated loads keep
                    // a single subscription and LoadXAML runs once per response.
                    WBWebServiceClient.WorkflowXAMLDescription -= new EventHandler<WBWebResponse_LoadWorkflowEventArgs>(this.WBWebServiceClient_WorkflowXAMLDescription);
                    WBWebServiceClient.WorkflowXAMLDescription += new EventHandler<WBWebResponse_LoadWorkflowEventArgs>(this.WBWebServiceClient_WorkflowXAMLDescription);
                    // The response arrives later through WorkflowXAMLDescription, whose handler
                    // passes the XAML to WBObjectManager.LoadXAML.
                    WBWebServiceClient.LoadWorkflow(true);
                }

                e.Handled = true;
                return;
            }

            // Validate cancels any pending placement and, in Normal mode, always shows the report
            // window, whether or not it holds errors.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.Validate)
            {
                this._wasAnotherClickedBefore();

                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    WBWindow validationReportWindow = new WBWindow(
                        new WBWindowMetaDescription
                        {
                            ContentType = WBWindowContentType.ValidationReport,
                            Height = -1,
                            Width = -1,
                            PositionX = 120,
                            PositionY = 200,
                            DisplayCancelButton = false
                        },
                        true, null);
                    ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(validationReportWindow);
                }

                e.Handled = true;
                return;
            }

            // Properties has no return. After the form opens, the click falls through to the final
            // _wasAnotherClickedBefore and e stays unhandled.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.Properties)
            {
                this._wasAnotherClickedBefore();

                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    WBWindow newWindow = new WBWindow(
                        new WBWindowMetaDescription
                        {
                            ContentType = WBWindowContentType.WorkflowPropertiesForm,
                            Height = -1, 
                            Width = -1,
                            PositionX = 120,
                            PositionY = 200,
                            Title = WBInterfaceCultureVariables.WBICVWorkflowProperties.WindowName
                        }
                        , true, null);
                    ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(newWindow);
                }
            }

            // BackToList cancels placement, then asks for confirmation in a dialog that blocks the
            // designer. Navigation happens only in dialogWindow_ClickedButton, when Ok is pressed.
            if (this.DesignerToolbarButtonType == WBDesignerToolbarButtonType.BackToList)
            {
                this._wasAnotherClickedBefore();

                if (WBGlobals.IsPreviewVersion)
                {
                    e.Handled = true;
                    return;
                }
                else if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    // CalculateControlCentralPosition gets the dialog's own height 220 and width
                    // 400, so the returned X and Y place that 400 by 220 dialog centrally.
                    WBDialogWindow dialogWindow =
                        new WBDialogWindow(
                            new WBDialogWindowMetaDescription
                            {
                                BlockDesigner = true,
                                Height = 220,
                                Width = 400,
                                PositionX = WBHelper.CalculateControlCentralPosition(220, 400).X,
                                PositionY = WBHelper.CalculateControlCentralPosition(220, 400).Y,
                                WindowType = WBDialogWindowType.Question,
                                Message = WBInterfaceCultureVariables.WBICVMessages.ExitToSharePointConfirmationMessage
                            }
                        );

                    dialogWindow.ClickedButton += this.dialogWindow_ClickedButton;

                    ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(dialogWindow);
                }
            }

            // Runs only for branches that did not return, cancelling any placement mode still
            // active.
            this._wasAnotherClickedBefore();
        }

        /// <summary>
        /// Only Ok leaves the page. UriKind.Absolute makes the Uri constructor throw if
        /// AdministrationListURL is not an absolute address.
        /// </summary>
        private void dialogWindow_ClickedButton(object sender, WBDialogWindowButtonClickedEventArgs e)
        {
            if (e.ClickedButton == WBWindowButtonType.Ok)
            {
                HtmlPage.Window.Navigate(new Uri(WBWorkflowManager.WorkflowProperties.AdministrationListURL, UriKind.Absolute));
            }
        }

        /// <summary>
        /// Runs once per LoadWorkflow response, because the Load branch detaches the handler before
        /// attaching it again.
        /// </summary>
        private void WBWebServiceClient_WorkflowXAMLDescription(object sender, WBWebResponse_LoadWorkflowEventArgs e)
        {
            WBObjectManager.LoadXAML(e.XAMLDescription);
        }

        /// <summary>
        /// Any button clears the flag, so the toolbar can open the parameters list again.
        /// </summary>
        private void window_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
        {
            WBWindowsManager.IsParametersListWindowOpen = false;
        }

        /// <summary>
        /// Cancels whichever placement mode is active. For action placement, the stop and the
        /// hiding of handlers go to the designer, and the mode is not set here. For state
        /// placement, the helper control and mouse icon are hidden and the mode returns to Normal.
        /// </summary>
        private void _wasAnotherClickedBefore()
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
            {
                WBObjectManager.wbDesigner.ActionAddStop();
                WBObjectManager.wbDesigner.HideAllActionHandlers();
                return;
            }

            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingState)
            {
                WBObjectManager.wbDesigner.wbStateHelperControl.Visibility = Visibility.Collapsed;
                WBObjectManager.wbDesigner.wbDesignerToolbarMouseIconState.Visibility = Visibility.Collapsed;
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            }
        }

        /// <summary>
        /// Enters state placement and shows the state mouse icon at the click point. A later State
        /// click or another toolbar button leaves this mode through the toggle branch or
        /// _wasAnotherClickedBefore.
        /// </summary>
        private void _startAddingState(double mouseX, double mouseY)
        {
            WBObjectManager.wbEditorMode = WBEditorMode.DesignerAddingState;

            WBObjectManager.wbDesigner.wbDesignerToolbarMouseIconState.Visibility = Visibility.Visible;
            WBObjectManager.wbDesigner.wbDesignerToolbarMouseIconState.Render(mouseX, mouseY);
        }

        /// <summary>
        /// Unlike _startAddingState, no editor mode is set here; the whole start is left to the
        /// designer's StartActionAdd.
        /// </summary>
        private void _startAddingAction(double mouseX, double mouseY)
        {
            WBObjectManager.wbDesigner.StartActionAdd(mouseX, mouseY);
        }

        /// <summary>
        /// Leaves mouse-up unhandled so it keeps routing to parent elements.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }
    }
}
