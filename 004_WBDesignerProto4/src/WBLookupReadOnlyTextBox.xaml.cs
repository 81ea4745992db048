/*
 * A read-only text box for text that can contain lookup references. The internal text stores each
 * lookup as a bracketed GUID token. The displayed text replaces each token whose lookup is found
 * with that lookup's display name in brackets. Setting InternalText decodes newline characters,
 * rebuilds the displayed text and pushes it into the inner TextBox. Clicking the lookup button, or
 * clicking the text with nothing selected, opens a LookupTextArea window that is given this
 * control; the window is kept in ChildWindow. DeleteLookup removes one token, re-renders that
 * window and rebuilds the display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;

namespace WBDesignerProto4
{
    public partial class WBLookupReadOnlyTextBox : UserControl
    {
        // private fields

        private string _displayedText = "";
        /// <summary>
        /// The stored form with lookup tokens; _displayedText is always derived from it.
        /// </summary>
        private string _internalText = "";

        /// <summary>
        /// A new random GUID is assigned to each instance in the constructor.
        /// </summary>
        private System.Guid GUID;

        // properties

        public WBActivityParameterEditForm ActivityParameterEditForm;

        public WBActivityEntitySelectorMetaDescription ActivityEntitySelectorMetaDescription { get; set; }

        public string DisplayedText
        {
            get { return _displayedText; }    // in case we need it publicly
            private set { _displayedText = value; }    // in case we need it publicly
        }
        public string InternalText
        {
            get { return _internalText; }    // in case we need it publicly
            set 
            {
                // Decoding comes first because ConvertInternalTextToDisplayText reads
                // _internalText; Update then shows the new display text.
                _internalText = WBHelper.DecodeNewLineChar(value);
                _displayedText = ConvertInternalTextToDisplayText();
                Update();
            }    // in case we need it publicly
        }
        /// <summary>
        /// Returns the internal form with tokens, not the text shown on screen.
        /// </summary>
        public string Text
        {
            get { return _internalText; }    // in case we need it publicly
        }

        public WBWindow ParentWindow;

        public WBWindow ChildWindow;

        /// <summary>
        /// Kept in step with the lookup button's visibility by ToggleLookupButtonDisplay.
        /// </summary>
        public bool DisplayLookupIcon = true;

        public bool ShowTextArea = true;

        /// <summary>
        /// While true, neither click handler opens a lookup window; a button click in that window
        /// sets it back to false.
        /// </summary>
        public bool IsInUse = false;

        public string FieldName { get; set; }
        public string FieldDescription { get; set; }

        /// <summary>
        /// The lookup button sets this to true. A click on the text sets it to true only for
        /// OneLookup or Filter parameters.
        /// </summary>
        public bool OpenLookupWindow = false;

        // methods

        public WBLookupReadOnlyTextBox()
        {
            InitializeComponent();
            this.GUID = System.Guid.NewGuid();
        }

        public void ToggleLookupButtonDisplay(bool showLookupButton)
        {
            if (showLookupButton)
            {
                this.LookupButton.Visibility = Visibility.Visible;
            }
            else
            {
                this.LookupButton.Visibility = Visibility.Collapsed;
            }
            this.DisplayLookupIcon = showLookupButton;
        }

        public void ResetTextBox()
        {
            this.InternalText = "";
        }

        public void DeleteLookup(Guid lookupGuid)
        {
            string result = _internalText;
            // Guid concatenation uses its default hyphenated form, so only the first token written
            // as "[€L:" plus that form plus "]" is matched and removed.
            Match m = Regex.Match(_internalText, @"\[€L:" + lookupGuid + @"\]");
            if (m != null && m.Success)
            {
                // Removes a fixed number of characters,
                // WBConstants.LOOKUP_GUID_INTERNAL_REPRESENTATION_LENGTH, starting at the token.
                result = result.Remove(m.Index, WBConstants.LOOKUP_GUID_INTERNAL_REPRESENTATION_LENGTH);
            }

            // The field is updated before the child window re-renders. Then InternalText is set
            // again with the same value, which rebuilds the display text and the TextBox.
            _internalText = result;

            if (this.ChildWindow != null && this.ChildWindow.WindowContent != null && this.ChildWindow.WindowContent is WBLookupTextArea)
            {
                WBLookupTextArea lta = (this.ChildWindow.WindowContent as WBLookupTextArea);
                // Passes the window content's IsTemporaryControl flag to RerenderText.
                if (lta.IsTemporaryControl)
                    lta.RerenderText(true);
                else
                    lta.RerenderText(false);
            }
            this.InternalText = result;
        }

        private string ConvertInternalTextToDisplayText()
        {
            string result = "";
            if (_internalText != null)
            {
                // The colon and the closing brace are optional, so both "[€L:guid]" and
                // "[€Lguid}]" match.
                MatchCollection mc = Regex.Matches(_internalText, @"\[€L:?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?\]");
                if (mc.Count == 0)
                {
                    // Text without tokens goes through DecodeLookupStringValue; text with tokens
                    // does not.
                    result = WBHelper.DecodeLookupStringValue(_internalText);
                }
                else
                {
                    string internalText = _internalText;
                    List<string> listResult = new List<string>();
                    int previousIndex = 0;

                    foreach (Match m in mc)
                    {
                        // Adds the text between the last processed position and the start of this
                        // token.
                        listResult.Add(internalText.Substring(previousIndex, m.Index - previousIndex));
                        // The position moves to the token start and moves past the token only when
                        // the lookup is found. For "a[€L:X]b" with X found, the result is
                        // "a[Name]b". If X is not found, the raw token stays in the next segment,
                        // giving "a[€L:X]b".
                        previousIndex = m.Index;
                        
                        string lookupGuid = internalText.Substring(m.Index, m.Length);

                        // Strips the prefix, the bracket and any brace, leaving a bare GUID string
                        // for the Guid constructor.
                        lookupGuid = lookupGuid.Replace("[€L:", "").Replace("[€L", "");
                        lookupGuid = lookupGuid.Replace("]", "").Replace("}", "");

                        Guid g = new Guid(lookupGuid);
                        if (g != Guid.Empty)
                        {
                            WBLookupMeta meta = WBWorkflowManager.LookupMetaCollection.FindLookup(g);
                            if (meta != null)
                            {
                                listResult.Add("[" + meta.DisplayName + "]");
                                previousIndex += m.Length;
                            }
                        }

                    }
                    // Adds whatever text follows the last processed position.
                    if (previousIndex < internalText.Length)
                    {
                        string rest = internalText.Substring(previousIndex);
                        listResult.Add(rest);
                    }

                    foreach (String s in listResult)
                    {
                        result += s;
                    }
                }
            }
            return result;
        }

        private void Update()
        {
            // Removing the handler before adding it keeps repeated calls from attaching it more
            // than once; removing a handler that is not attached has no effect.
            this.TextBox.LayoutUpdated -= new EventHandler(TextBox_LayoutUpdated);
            this.TextBox.LayoutUpdated += new EventHandler(TextBox_LayoutUpdated);
            this.TextBox.Text = _displayedText;
            this.TextBox.UpdateLayout();
            this.UpdateLayout();
        }

        // event handling

        private void TextBox_LayoutUpdated(object sender, EventArgs e)
        {
            // Resets the displayed text on every layout pass, so anything typed into the box is
            // undone.
            this.TextBox.Text = _displayedText;
        }

        private void TextBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void LookupButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens nothing when the control is disabled or already in use.
            if (this.IsEnabled && !this.IsInUse)
            {
                this.OpenLookupWindow = true;

                // validate that it is necessary to present the dropdown area with help text over the text area
                if (this.ActivityParameterEditForm != null)
                {
                    if (this.ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.OneLookup
                        || this.ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.Filter)
                    {
                        this.ShowTextArea = false;
                    }
                    else
                    {
                        this.ShowTextArea = true;
                    }
                }
                else
                {
                    this.ShowTextArea = true;
                }

                // The window is given this control as its DependencyObject. The title is set only
                // when FieldName is not null.
                WBWindowMetaDescription wmd = new WBWindowMetaDescription();

                wmd.ContentType = WBWindowContentType.LookupTextArea;
                wmd.DependencyObject = this;
                wmd.Height = -1;
                wmd.Width = -1;
                if (this.FieldName != null)
                {
                    wmd.Title = this.FieldName;
                }

                // ParentWindow may be null, and it is passed to WBWindow as given.
                WBWindow lookupTextArea = new WBWindow(wmd, true, this.ParentWindow);

                ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(lookupTextArea);

                // A button click in the window clears IsInUse.
                lookupTextArea.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(window_ClickedButton);
                // Kept so that DeleteLookup can re-render the open window.
                this.ChildWindow = lookupTextArea;
            }
        }

        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void MouseCatcher_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.IsEnabled)
            {
                // A text click starts with the defaults OpenLookupWindow false and ShowTextArea
                // true; only OneLookup and Filter parameters flip both.
                this.TextBox.Focus();
                this.OpenLookupWindow = false;
                this.ShowTextArea = true;
                if (this.ActivityParameterEditForm != null)
                {
                    if (this.ActivityParameterEditForm.ActivityTypeParameter != null)
                    {
                        if (this.ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.OneLookup
                            || this.ActivityParameterEditForm.ActivityTypeParameter.DataType == WBActivityParameterDataType.Filter)
                        {
                            this.ShowTextArea = false;
                            this.OpenLookupWindow = true;
                        }
                    }
                }
                // The window opens only when no text is selected, so selecting text in the box
                // does not open it.
                if (this.TextBox.SelectionLength == 0 && !IsInUse)
                {
                    WBWindowMetaDescription wmd = new WBWindowMetaDescription();

                    wmd.ContentType = WBWindowContentType.LookupTextArea;
                    wmd.DependencyObject = this;
                    wmd.Height = -1;
                    wmd.Width = -1;
                    if (this.FieldName != null)
                    {
                        wmd.Title = this.FieldName;
                    }

                    WBWindow lookupTextArea = new WBWindow(wmd, true, this.ParentWindow);

                    ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(lookupTextArea);

                    lookupTextArea.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(window_ClickedButton);
                    this.ChildWindow = lookupTextArea;
                }
            }
        }
        private void window_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
        {
            this.IsInUse = false;
        }

        private void MouseCatcher_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.TextBox.Focus();
        }
    }
}
