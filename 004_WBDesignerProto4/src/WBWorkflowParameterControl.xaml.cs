/*
 * A row control for one workflow parameter in a parameter list window: it shows the parameter's
 * name and has buttons to edit or delete the parameter. A click selects this row and returns its
 * siblings to Normal, and two clicks close together open the edit window. Delete shows a warning
 * dialog and, on Ok, removes the parameter from the window's collection and from the visible list.
 * The IsEdited flag on the parameter's meta is set when the edit window or the dialog opens; while
 * it is set, double-click editing and deleting do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace WBDesignerProto4
{
	public partial class WBWorkflowParameterControl : UserControl
    {
        private WBWorkflowParameterMeta _baseMeta;
        private WBWorkflowParameterListWindow _parentWindow;

        #region Initialize

        public WBWorkflowParameterControl(WBWorkflowParameterMeta baseMeta, WBWorkflowParameterListWindow parentWindow)
        {
            InitializeComponent();

            _baseMeta = baseMeta;
            _parentWindow = parentWindow;
            // The name is copied once here and is refreshed only when the edit window reports a
            // button click.
            ParameterName.Text = baseMeta.ParameterName;

			EditParameter.editPath.Fill = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
            DeleteParameter.deletePath.Fill = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
        }

		#endregion
		#region Normal/Selected

        /// <summary>
        /// Double-click tracking: _wasClicked means one click is pending, and start holds when that
        /// click happened.
        /// </summary>
        bool _wasClicked = false;
        TimeSpan start = new TimeSpan();
        TimeSpan end = new TimeSpan();

        private void ParameterControl_Click(object sender, MouseButtonEventArgs e)
		{
            if (e != null)
                e.Handled = true;

            // Every child of ParametersList must be this control type, or the cast in the foreach
            // throws.
            foreach (WBWorkflowParameterControl paramControl in _parentWindow.ParametersList.Children)
            {
			    VisualStateManager.GoToState(paramControl,	"Normal",	true);
            }
            VisualStateManager.GoToState(this, "Selected", true);

            if (!this._wasClicked)
            {
                // DateTime ticks are 100 ns units, so wrapping them in a TimeSpan keeps the click
                // time at full precision.
                this.start = new TimeSpan(System.DateTime.Now.Ticks);
                this._wasClicked = true;
                return;
            }

            // When designerStateWasMoved is true, the pending click is dropped and all tracking is
            // reset.
            if (this._wasClicked && !WBObjectManager.designerStateWasMoved)
            {
                this._wasClicked = false;
                this.end = new TimeSpan(DateTime.Now.Ticks);

                // 7,500,000 ticks is 0.75 s. A second click 0.5 s later gives 5,000,000, which
                // counts as a double click. A second click 1 s later gives 10,000,000, which
                // becomes a new first click.
                if ((this.end.Ticks - this.start.Ticks) <= 7500000.0)
                {
                    if (!this._baseMeta.IsEdited)
                    {
                        // Called with null arguments, which is why EditParameter_Click checks e
                        // for null before using it.
                        this.EditParameter_Click(null, null);
                        return;
                    }
                }
                else
                {
                    this.start = new TimeSpan(DateTime.Now.Ticks);
                    this._wasClicked = true;
                }
            }
            else
            {
                this._wasClicked = false;
                this.start = new TimeSpan();
                this.end = new TimeSpan();
            }
        }

		#endregion

		#region Edit/Remove

		private void EditParameter_Click(object sender, MouseButtonEventArgs e)
		{
            _baseMeta.IsEdited = true;
            WBWindowMetaDescription meta = new WBWindowMetaDescription()
            {
                ContentType = WBWindowContentType.EditWorkflowParameterForm,
                DependencyObject = _baseMeta,
                Height = -1,
                Width = -1,
                PositionX = 120,
                PositionY = 200,
                Title = _baseMeta.ParameterName + " - " + WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WindowName
            };

            WBWindow newWindow = new WBWindow(meta, true, _parentWindow.HostWindow);

            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(newWindow);
            // After any button click in the edit window, the row re-reads the possibly renamed
            // parameter.
            newWindow.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(window_ClickedButton);

			if (e != null)
				e.Handled = true;
		}

		private void window_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
		{
            ParameterName.Text = _baseMeta.ParameterName;
		}

        private void Remove()
        {
            _parentWindow.ParameterCollection.Remove(_baseMeta);

            _parentWindow.ParametersList.Children.Remove(this);

			// Shrinks the list by this row's height so its height keeps matching the remaining
			// rows.
			_parentWindow.ParametersList.Height -= Height;
        }

        private void DeleteParameter_Click(object sender, MouseButtonEventArgs e)
        {
            // Skipped while the parameter is already being edited or a delete dialog is open.
            if (!_baseMeta.IsEdited)
            {
                WBDialogWindowMetaDescription meta = new WBDialogWindowMetaDescription();
                meta.BlockDesigner = true;
                meta.WindowType = WBDialogWindowType.Warning;
                meta.Height = 220;
                meta.Width = 400;

                Point point = WBHelper.CalculateControlCentralPosition(meta.Height, meta.Width);

                meta.PositionX = point.X;
                meta.PositionY = point.Y;
                meta.Message = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.RemoveConfirmationMessage;
                WBDialogWindow dialogWindow = new WBDialogWindow(meta);
                dialogWindow.ClickedButton += new EventHandler<WBDialogWindowButtonClickedEventArgs>(dialogWindow_ClickedButton);

                Page root = Application.Current.RootVisual as Page;
                root.WindowsPlane.Children.Add(dialogWindow);

                // Locks the parameter and disables the parent window until the dialog answers.
                _baseMeta.IsEdited = true;
                _parentWindow.IsEnabled = false;
            }
        }

        void dialogWindow_ClickedButton(object sender, WBDialogWindowButtonClickedEventArgs e)
        {
            WBWindowButtonType clickedButtonType = e.ClickedButton;
            // Only Ok removes the row; any other button just releases the lock and re-enables the
            // parent.
            if (clickedButtonType.Equals(WBWindowButtonType.Ok))
            {
                Remove();
            }
            _baseMeta.IsEdited = false;
            _parentWindow.IsEnabled = true;
        }

		#endregion
		
	}
}
