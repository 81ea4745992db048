/*
 * Lists every globally known workflow parameter as a checkbox. A box is checked when its GUID is
 * in the collection passed in. The list is rebuilt whenever WBWorkflowManager raises
 * WorkflowParametersListChanged. Save builds a new collection from the checked boxes and assigns
 * it to the WorkflowParameters of the WBActionEditForm in the host window's parent window. This
 * form therefore has to be hosted in a window whose parent window holds an action edit form. The
 * manage button opens the global parameter list window, and a static flag in WBWindowsManager
 * keeps it to one window at a time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActionWorkflowParametersForm : UserControl
    {
        // private fields

        private WBWorkflowParameterMetaCollection _parametersCollection;
        private WBWindow _hostWindow;

        // methods

        public WBActionWorkflowParametersForm(WBWorkflowParameterMetaCollection parametersCollection, WBWindow hostWindow)
        {
            InitializeComponent();

            _hostWindow = hostWindow;
            _parametersCollection = parametersCollection;

            // Only the plain-text caption is shown; the separator, icon caption and icon area are
            // hidden.
            this.ManageParametersButton.Separator.Visibility = Visibility.Collapsed;
            this.ManageParametersButton.Caption.Visibility = Visibility.Collapsed;
            this.ManageParametersButton.IconArea.Visibility = Visibility.Collapsed;
            this.ManageParametersButton.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ManageParametersLabel;

            // populate checkboxes with available parameters

            bool isAvailable;
            // Boxes follow the order of the global collection. A parameter that is in the action's
            // collection but not in the global one gets no box, so Save drops it.
            foreach (WBWorkflowParameterMeta wbwpm in WBObjectManager.wbWorkflowParameterMetaCollection)
            {
                isAvailable = false;

                // A linear scan of the action's parameters for each global parameter.
                foreach (WBWorkflowParameterMeta wbparm in _parametersCollection)
                {
                    if (wbparm.GUID == wbwpm.GUID)
                    {
                        isAvailable = true;
                        break;
                    }
                }

                CheckBox cBox = new CheckBox();
                cBox.Content = wbwpm.ParameterName;
                // The GUID is kept in Tag so that Save can find the parameter again from its
                // string form.
                cBox.Tag = wbwpm.GUID;
                if (isAvailable)
                {
                    cBox.IsChecked = true;
                }
                this.ActionWorkflowParameters.Children.Add(cBox);
                // The panel height grows by each box's height, so it ends as the sum of all box
                // heights.
                this.ActionWorkflowParameters.Height += cBox.Height;
            }

            // A static event, so the list is rebuilt after any change to the global parameter
            // list.
            WBWorkflowManager.WorkflowParametersListChanged += new EventHandler<WBWorkflowParametersListChangedEventArgs>(WBWorkflowManager_WorkflowParametersListChanged);
        }

        // event handling
        private void WBWorkflowManager_WorkflowParametersListChanged(object sender, WBWorkflowParametersListChangedEventArgs e)
        {
            // Clearing the panel and zeroing its height first keeps the height equal to the new
            // boxes only.
            this.ActionWorkflowParameters.Children.Clear();
            this.ActionWorkflowParameters.Height = 0;

            // populate checkboxes with available parameters

            bool isAvailable;
            foreach (WBWorkflowParameterMeta wbwpm in WBObjectManager.wbWorkflowParameterMetaCollection)
            {
                isAvailable = false;

                foreach (WBWorkflowParameterMeta wbparm in _parametersCollection)
                {
                    if (wbparm.GUID == wbwpm.GUID)
                    {
                        isAvailable = true;
                        break;
                    }
                }

                CheckBox cBox = new CheckBox();
                cBox.Content = wbwpm.ParameterName;
                cBox.Tag = wbwpm.GUID;
                if (isAvailable)
                {
                    cBox.IsChecked = true;
                }
                this.ActionWorkflowParameters.Children.Add(cBox);
                this.ActionWorkflowParameters.Height += cBox.Height;
            }
        }

        public void Save()
        {
            // The result replaces the action's collection as a whole: unchecked parameters
            // disappear, and checked ones come in as clones of the global entries, not as the
            // action's previous instances.
            WBWorkflowParameterMetaCollection result = new WBWorkflowParameterMetaCollection();

            // Each child is cast to CheckBox; the panel is filled only with the checkboxes created
            // above.
            foreach (CheckBox cb in this.ActionWorkflowParameters.Children)
            {
                if (cb.IsChecked == true)
                {
                    WBWorkflowParameterMeta meta = null; 
                    try
                    {
                        // Any failure, such as a GUID no longer in the global collection, is
                        // swallowed and leaves meta null, so that box is skipped without error.
                        meta = WBObjectManager.wbWorkflowParameterMetaCollection[WBHelper.CreateGuidFromString(cb.Tag.ToString())].Clone();
                    }
                    catch { }
                    if (meta != null)
                    {
                        result.Add(meta);
                    }
                }
            }
            ((WBActionEditForm)this._hostWindow.ParentWindow.WindowContent).WorkflowParameters = result;
        }

        private void ManageParametersButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window opens only in Normal editor mode and while the static flag shows no list
            // window is open; the flag is shared by every instance of this form.
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal && !WBWindowsManager.IsParametersListWindowOpen)
            {
                // The list window is created with a null parent window, unlike the other windows
                // opened from this form.
                WBWindow wbWindow = new WBWindow(new WBWindowMetaDescription { ContentType = WBWindowContentType.WorkflowParametersList, Height = -1, Width = -1, PositionX = 120, PositionY = 200, Title = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ParametersListWindowName }, true, null);

                ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(wbWindow);
                // The event is marked handled only when a window was actually opened.
                e.Handled = true;
                wbWindow.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(window_ClickedButton);

                WBWindowsManager.IsParametersListWindowOpen = true;
            }
        }

        private void window_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
        {
            // Any button clicked in the list window clears the flag, which lets this button open
            // the list window again.
            WBWindowsManager.IsParametersListWindowOpen = false;
        }
    }
}
