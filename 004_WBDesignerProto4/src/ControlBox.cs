/*
 * Holds two designer user controls. WBDialogWindow is a message box placed and configured from a
 * meta description; while it exists it puts the shared WBObjectManager.wbEditorMode into
 * DesignerBlocked. OK and Cancel first raise ClickedButton, then close the box, which returns the
 * mode to Normal. WBBoxFunctionParameterControl edits one lookup condition for an attribute: a
 * comparison operator chosen from a fixed list and a value. GetParameter turns that condition into
 * text of the form @name, then operator, then the quoted value.
 */
using System.Windows;
using System.Windows.Controls;
using System;

namespace WBDesignerProto4
{
    public partial class WBDialogWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised only by the OK and Cancel buttons, before the window closes; the Details button
        /// does not raise it.
        /// </summary>
        public event EventHandler<WBDialogWindowButtonClickedEventArgs> ClickedButton;

        public WBDialogWindow(WBDialogWindowMetaDescription metaDescription)
        {
            this.InitializeComponent();
            this.SetValue(Canvas.LeftProperty, metaDescription.PositionX);
            this.SetValue(Canvas.TopProperty, metaDescription.PositionY);
            // A null message is stored back into the caller's description object as an empty
            // string, not just shown as one.
            metaDescription.Message = metaDescription.Message == null ? "" : metaDescription.Message;
            this.Message.Text = metaDescription.Message;
            this.Width = metaDescription.Width;
            this.Height = metaDescription.Height;

            // Each button shows only its plain text caption; the icon caption and separator parts
            // are collapsed below.
            this.ButtonOk.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.OkButtonLabel;
            this.ButtonCancel.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.CancelButtonLabel;
            this.ButtonDetails.CaptionWithoutIcon.Text = WBInterfaceCultureVariables.WBICVMessages.DetailsButtonLabel;
            this.ButtonOk.Caption.Visibility = Visibility.Collapsed;
            this.ButtonCancel.Caption.Visibility = Visibility.Collapsed;
            this.ButtonDetails.Caption.Visibility = Visibility.Collapsed;
            this.ButtonOk.Separator.Visibility = Visibility.Collapsed;
            this.ButtonCancel.Separator.Visibility = Visibility.Collapsed;
            this.ButtonDetails.Separator.Visibility = Visibility.Collapsed;

            this.ButtonOk.Visibility = (metaDescription.DisplayOkButton) ? (Visibility.Visible) : (Visibility.Collapsed);
            this.ButtonCancel.Visibility = (metaDescription.DisplayCancelButton) ? (Visibility.Visible) : (Visibility.Collapsed);

            this.ButtonCancel.Margin = ( this.ButtonOk.Visibility == Visibility.Collapsed )? 
                new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, 0);

            // A known window type makes exactly one of the five icons visible. Any other value
            // hides all of them.
            switch (metaDescription.WindowType)
            {
                case WBDialogWindowType.Error:
                    this.Error.Visibility = Visibility.Visible;
                    this.Question.Visibility = Visibility.Collapsed;
                    this.Warning.Visibility = Visibility.Collapsed;
                    this.Success.Visibility = Visibility.Collapsed;
                    this.Information.Visibility = Visibility.Collapsed;
                    break;
                case WBDialogWindowType.Information:
                    this.Error.Visibility = Visibility.Collapsed;
                    this.Question.Visibility = Visibility.Collapsed;
                    this.Warning.Visibility = Visibility.Collapsed;
                    this.Success.Visibility = Visibility.Collapsed;
                    this.Information.Visibility = Visibility.Visible;
                    break;
                case WBDialogWindowType.Warning:
                    this.Error.Visibility = Visibility.Collapsed;
                    this.Question.Visibility = Visibility.Collapsed;
                    this.Warning.Visibility = Visibility.Visible;
                    this.Success.Visibility = Visibility.Collapsed;
                    this.Information.Visibility = Visibility.Collapsed;
                    break;
                case WBDialogWindowType.Question:
                    this.Error.Visibility = Visibility.Collapsed;
                    this.Question.Visibility = Visibility.Visible;
                    this.Warning.Visibility = Visibility.Collapsed;
                    this.Success.Visibility = Visibility.Collapsed;
                    this.Information.Visibility = Visibility.Collapsed;
                    break;
                case WBDialogWindowType.Success:
                    this.Error.Visibility = Visibility.Collapsed;
                    this.Question.Visibility = Visibility.Collapsed;
                    this.Warning.Visibility = Visibility.Collapsed;
                    this.Success.Visibility = Visibility.Visible;
                    this.Information.Visibility = Visibility.Collapsed;
                    break;
                default:
                    this.Error.Visibility = Visibility.Collapsed;
                    this.Question.Visibility = Visibility.Collapsed;
                    this.Warning.Visibility = Visibility.Collapsed;
                    this.Success.Visibility = Visibility.Collapsed;
                    this.Information.Visibility = Visibility.Collapsed;
                    break;
            }

            // A high z-index keeps the dialog above lower-indexed canvas siblings, such as action
            // break points at 150.
            this.SetValue(Canvas.ZIndexProperty, 50000);

            // Building the dialog is enough to block the designer, whether or not it is ever
            // shown. The block lasts until Close or SetEditorMode changes the mode.
            WBObjectManager.wbEditorMode = WBEditorMode.DesignerBlocked;
        }

        /// <summary>
        /// Lets a caller set the shared editor mode while the dialog is open, for example to lift
        /// the block without closing it.
        /// </summary>
        public void SetEditorMode(WBEditorMode mode)
        {
            WBObjectManager.wbEditorMode = mode;
        }

        /// <summary>
        /// Sets the mode to Normal whatever mode was active before the dialog opened. The control
        /// is only collapsed and stays in its parent panel.
        /// </summary>
        public void Close()
        {
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            this.Visibility = Visibility.Collapsed;
        }

        private void RaiseButtonEvent(WBWindowButtonType buttonType)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler<WBDialogWindowButtonClickedEventArgs> handler = this.ClickedButton;
            if (handler != null)
            {
                handler(this, new WBDialogWindowButtonClickedEventArgs(buttonType));
            }
        }

        private void ButtonOK_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The event is raised before Close, so handlers run while the dialog is still visible
            // and the editor still blocked. Any mode a handler sets is then overwritten with
            // Normal by Close.
            this.RaiseButtonEvent(WBWindowButtonType.Ok);
            this.Close();
            e.Handled = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.RaiseButtonEvent(WBWindowButtonType.Cancel);
            this.Close();
            e.Handled = true;
        }

        private void Mouse_Enter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Acts only while a stored mouse-button event is pending. The designer's
            // WhenMouseUpBeyondDesigner result decides whether that stored event counts as
            // handled.
            if (WBObjectManager.CurrentMouseButtonEventArgs != null)
            {
                WBObjectManager.CurrentMouseButtonEventArgs.Handled = WBObjectManager.wbDesigner.WhenMouseUpBeyondDesigner(sender, e);
            }
        }

        private void ButtonDetails_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each click opens a new details window with the current message text. The dialog
            // stays open and the editor stays blocked.
            WBErrorDetailsWindow details = new WBErrorDetailsWindow();
            details.SetText(this.Message.Text);
            ((Panel)(((Page)(Application.Current.RootVisual)).WindowsPlane)).Children.Add(details);
            details.SetValue(Canvas.ZIndexProperty, 50000);
            // The position is centred for an assumed size of 400 by 300, not the window's measured
            // size.
            details.SetValue(Canvas.LeftProperty, WBHelper.CalculateControlCentralPosition(400, 300).X);
            details.SetValue(Canvas.TopProperty, WBHelper.CalculateControlCentralPosition(400, 300).Y);
        }
    }

    public partial class WBBoxFunctionParameterControl : UserControl
    {
        /// <summary>
        /// Supplies Title for the label and Name for the text built by GetParameter.
        /// </summary>
        private WBBoxFunctionsAttribute _attribute = null;

        public WBBoxFunctionParameterControl(WBBoxFunctionsAttribute attribute)
        {
            this.InitializeComponent();
            this._attribute = attribute;

            this.ParameterName.Text = _attribute.Title;

            // The six operators are always listed in this order, so index 0 means Equals.
            this.ConditionList.Items.Clear();
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.Equals));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
            this.ConditionList.SelectedIndex = 0;//Equal
        }

        /// <summary>
        /// Rebuilds an existing condition: same operator list, then the stored operator is selected
        /// and the stored value loaded into the editor.
        /// </summary>
        public WBBoxFunctionParameterControl(WBBoxFunctionsAttribute attribute,WBLookupConditionHelper condition)
        {
            this.InitializeComponent();

            this.ConditionList.Items.Clear();
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.Equals));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            this.ConditionList.Items.Add(this.CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
            this.ConditionList.SelectedIndex = 0;//Equal

            this._attribute = attribute;
            this.ParameterName.Text = _attribute.Title;

            // Items are matched on their display text, the same GetStringValue text that
            // CreateItemWithTypeValue stores. If nothing matches, Equals stays selected; if
            // several match, the last one wins.
            foreach (ComboBoxItem item in ConditionList.Items)
            {
                if (item.Content.ToString() == (condition.ConditionType.GetStringValue()))
                {
                    this.ConditionList.SelectedItem = item;
                }
            }

            this.ConditionValue.SetRichTextBoxValue(condition.Value);
        }

        /// <summary>
        /// Relies on SelectedItem being set; both constructors set index 0, so it stays non-null
        /// unless the selection is cleared. Only the value is encoded; the attribute name and
        /// operator text are inserted as they are.
        /// </summary>
        public String GetParameter()
        {
            string result = "";

            result = "@" + _attribute.Name +
                 ((ComboBoxItem)ConditionList.SelectedItem).Content +
                 "'" + WBHelper.EncodeLookupStringValue(this.ConditionValue.Text) + "'";

            return (result);
        }

        /// <summary>
        /// Items carry only the operator's display text, so the operator is later recovered from
        /// that text, not from a stored enum value.
        /// </summary>
        private ComboBoxItem CreateItemWithTypeValue(WBLookupConditionType type)
        {
            var result = new ComboBoxItem();
            result.Content = type.GetStringValue();
            return result;
        }
    }
}
