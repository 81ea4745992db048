/*
 * Builds the editor row for one activity parameter: a label marked with an asterisk when the
 * parameter is required, and a value control chosen from the parameter definition and seeded from
 * the stored activity metadata. Parameters with value options get a combo box. Otherwise Bool gets
 * a check box, and every other listed type gets a lookup text box set up for entity selection.
 * Value reads the current input back as a string. The parent edit form is called back to enable,
 * disable or reset the dependent parameters named in FieldsToErase. The constructor creates at
 * most one of the three input controls, so members either null-check them or switch on the
 * parameter type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Resources;

namespace WBDesignerProto4
{
    public partial class WBActivityParameterEditForm : UserControl
    {
        public WBActivityParameterEditForm(WBActivityTypeParameter activityTypeParameter, WBActivityMeta activityMeta, WBActivityEditForm parentActivityEditForm)
        {
            InitializeComponent();

            _parentActivityEditForm = parentActivityEditForm;
            this.ActivityTypeParameter = activityTypeParameter;

            // The asterisk is only a visual marker; nothing in this class checks that a required
            // parameter gets a value.
            if (!this.ActivityTypeParameter.IsRequired)
                this.txtName.Text = this.ActivityTypeParameter.Title;
            else
                this.txtName.Text = this.ActivityTypeParameter.Title + "*";

            System.Windows.Controls.ToolTipService.SetToolTip(this.txtName,
                this.ActivityTypeParameter.Description);


            // Dependent parameter names are separated by semicolons, so "A;B" gives {"A","B"}. An
            // empty or null setting leaves FieldsToErase null, which the toggle and reset methods
            // treat as having no dependents.
            if (this.ActivityTypeParameter.ParametersToEraseAfterChange != null &&
                    this.ActivityTypeParameter.ParametersToEraseAfterChange != "")
                this.FieldsToErase = this.ActivityTypeParameter.ParametersToEraseAfterChange.Split(new char[] { ';' });

            if (activityTypeParameter.ValueOptions == null)
            {
                switch (activityTypeParameter.Type)
                {
                    case WBValueType.Bool:
                        this.checkBox = new CheckBox();
                        this.checkBox.IsChecked = false;
                        // Only the exact string "True" checks the box, and that is the form Value
                        // produces for a checked box. A null value, "true" or any other text
                        // leaves it unchecked.
                        if (activityMeta.Parameters[activityTypeParameter.Name] != null &&
                            activityMeta.Parameters[activityTypeParameter.Name] == "True")
                        {
                            this.checkBox.IsChecked = true;
                        }

                        this.gridValue.Children.Add(this.checkBox);
                        break;
                    // All remaining types share the same lookup text box. The stored string goes
                    // into InternalText unparsed, so the type only decides which case runs.
                    case WBValueType.DateTime:
                        this.textbox = new WBLookupReadOnlyTextBox();
                        this.gridValue.Children.Add(this.textbox);
                        this.textbox.InternalText = activityMeta.Parameters[activityTypeParameter.Name];
                        break;
                    case WBValueType.Double:
                        this.textbox = new WBLookupReadOnlyTextBox();
                        this.gridValue.Children.Add(this.textbox);
                        this.textbox.InternalText = activityMeta.Parameters[activityTypeParameter.Name];
                        break;
                    case WBValueType.Guid:
                        this.textbox = new WBLookupReadOnlyTextBox();
                        this.gridValue.Children.Add(this.textbox);
                        this.textbox.InternalText = activityMeta.Parameters[activityTypeParameter.Name];
                        break;
                    case WBValueType.Int:
                        this.textbox = new WBLookupReadOnlyTextBox();
                        this.gridValue.Children.Add(this.textbox);
                        this.textbox.InternalText = activityMeta.Parameters[activityTypeParameter.Name];
                        break;
                    case WBValueType.String:
                        this.textbox = new WBLookupReadOnlyTextBox();
                        this.gridValue.Children.Add(this.textbox);
                        this.textbox.ActivityParameterEditForm = this;
                        this.textbox.InternalText = activityMeta.Parameters[activityTypeParameter.Name];
                        break;

                    case WBValueType.Object:
                        this.textbox = new WBLookupReadOnlyTextBox();
                        this.gridValue.Children.Add(this.textbox);
                        this.textbox.InternalText = activityMeta.Parameters[activityTypeParameter.Name];
                        break;
                }

                if (textbox != null)
                {
                    // The selector description starts with the "/SharePoint" root. It is attached
                    // to the text box only when the parameter sets at least one of root path,
                    // selectable types or allowed child types; otherwise it is not assigned here.
                    WBActivityEntitySelectorMetaDescription initialMeta = new WBActivityEntitySelectorMetaDescription();
                    initialMeta.RootPath = "/SharePoint";
                    bool setMeta = false;

                    if (activityTypeParameter.RootPath != null && activityTypeParameter.RootPath != "")
                    {
                        setMeta = true;
                        initialMeta.RootPath = activityTypeParameter.RootPath;
                    }

                    if (activityTypeParameter.SelectableTypes != null && activityTypeParameter.SelectableTypes != "")
                    {
                        setMeta = true;
                        initialMeta.SelectableTypes = activityTypeParameter.SelectableTypes;
                    }

                    if (activityTypeParameter.AllowChildrenTypes != null && activityTypeParameter.AllowChildrenTypes != "")
                    {
                        setMeta = true;
                        initialMeta.AllowedChildTypes = activityTypeParameter.AllowChildrenTypes;
                    }

                    if (setMeta)
                        this.textbox.ActivityEntitySelectorMetaDescription = initialMeta;

                    // The text box receives the parent form's host window, plus the parameter
                    // title and description as its field name and description.
                    this.textbox.ParentWindow = _parentActivityEditForm.HostWindow;

                    this.textbox.FieldName = this.ActivityTypeParameter.Title;
                    this.textbox.FieldDescription = this.ActivityTypeParameter.Description;
                }
            }
            else
            {
                this.comboBox = new ComboBox();

                int valueFromMeta = -1;
                // When the stored value is null or not an integer, int.TryParse writes 0 into
                // valueFromMeta. The -1 start value therefore does not survive a failed parse, and
                // such a value matches an option whose value is 0.
                int.TryParse(activityMeta.Parameters[activityTypeParameter.Name], out valueFromMeta);

                foreach (System.Collections.DictionaryEntry de in activityTypeParameter.ValueOptions)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = de.Key;
                    cbi.Tag = de.Value;
                    this.comboBox.Items.Add(cbi);

                    // Each option whose value parses to the stored integer becomes the selection,
                    // so with duplicate values the last match wins. Option values that are not
                    // integers make int.Parse throw, and the empty catch skips them.
                    if (valueFromMeta > -1)
                    {
                        try
                        {
                            if (int.Parse(de.Value.ToString()) == valueFromMeta)
                                comboBox.SelectedItem = cbi;
                        }
                        catch { }
                    }
                }

                // If no option matched, the first one is selected, so Value reads an option value
                // rather than an empty string whenever options exist.
                if (comboBox.SelectedIndex == -1 && this.comboBox.Items.Count > 0)
                    comboBox.SelectedIndex = 0;

                this.gridValue.Children.Add(this.comboBox);
            }

            // Every text box, whatever its type, gets a back-reference to this form. For String
            // the reference is already set before InternalText is assigned in the switch.
            if (textbox != null)
            {
                this.textbox.ActivityParameterEditForm = this;
            }

            // The brush is captured once the label is set up, so ResetLabel can undo
            // HighlightLabel by restoring the original foreground.
            OriginalLabelBrush = this.txtName.Foreground;
        }
        
        private WBActivityEditForm _parentActivityEditForm;
        public WBActivityEditForm ParentActivityEditForm
        {
            get
            {
                return _parentActivityEditForm;
            }
        }

        /// <summary>
        /// Returns "True" or "False" from the check box, the text box's Text for the other plain
        /// types, or the Tag of the selected option (its ValueOptions value) for option lists.
        /// Anything unmatched, such as a type outside the switch or no selected option, gives an
        /// empty string.
        /// </summary>
        public string Value
        {
            get
            {
                if (this.ActivityTypeParameter.ValueOptions == null)
                {
                    switch (this.ActivityTypeParameter.Type)
                    {
                        case WBValueType.Bool:
                            return this.checkBox.IsChecked.ToString();
                        case WBValueType.DateTime:
                            return this.textbox.Text;
                        case WBValueType.Double:
                            return this.textbox.Text;
                        case WBValueType.Guid:
                            return this.textbox.Text;
                        case WBValueType.Int:
                            return this.textbox.Text;
                        case WBValueType.String:
                            return this.textbox.Text;
                        case WBValueType.Object:
                            return this.textbox.Text;
                    }
                }
                else
                {
                    // The combo box is read through gridValue rather than the comboBox field, and
                    // only when it is the grid's single child.
                    if (this.gridValue.Children.Count == 1 && this.gridValue.Children[0] is System.Windows.Controls.ComboBox)
                    {
                        System.Windows.Controls.ComboBox cb = this.gridValue.Children[0] as System.Windows.Controls.ComboBox;

                        if (cb.SelectedIndex > -1)
                        {
                            System.Windows.Controls.ComboBoxItem ci = cb.SelectedItem as System.Windows.Controls.ComboBoxItem;
                            return ci.Tag.ToString();
                        }
                    }
                }

                return string.Empty;
            }
        }

        System.Windows.Media.Brush OriginalLabelBrush;

        public WBActivityTypeParameter ActivityTypeParameter;
        /// <summary>
        /// Names of the other parameters whose controls this one enables, disables or resets; null
        /// when the definition lists none.
        /// </summary>
        public string[] FieldsToErase;

        /// <summary>
        /// At most one of these three is created, depending on the parameter's value options and
        /// type.
        /// </summary>
        WBLookupReadOnlyTextBox textbox;
        CheckBox checkBox;
        ComboBox comboBox;

        /// <summary>
        /// Paints the label opaque red; ResetLabel restores the brush captured by the constructor.
        /// </summary>
        public void HighlightLabel()
        {
            this.txtName.Foreground = new SolidColorBrush(Color.FromArgb(255, 203, 35, 35)); 
        }

        public void ResetLabel()
        {
            this.txtName.Foreground = OriginalLabelBrush;
        }

        
        /// <summary>
        /// Enables each dependent parameter control when this one has a value and disables it
        /// otherwise. HasValue treats a check box or combo box as always having a value, so only an
        /// empty text box disables its dependents. Each name is resolved through the parent form's
        /// FindParameterControl on every call.
        /// </summary>
        public void ToggleOtherControls()
        {
            if (this.FieldsToErase != null && this.FieldsToErase.Length > 0)
            {
                for (int i = 0; i < this.FieldsToErase.Length; i++)
                {
                    if  (!this.HasValue())
                        _parentActivityEditForm.DisableParameterControl(
                                                _parentActivityEditForm.FindParameterControl(this.FieldsToErase[i]));
                    else
                        _parentActivityEditForm.EnableParameterControl(
                                                _parentActivityEditForm.FindParameterControl(this.FieldsToErase[i]));
                }
            }
        }

        /// <summary>
        /// Works like the parameterless overload, except the caller's flag decides between enable
        /// and disable instead of HasValue.
        /// </summary>
        public void ToggleOtherControls(bool enable)
        {
            if (this.FieldsToErase != null && this.FieldsToErase.Length > 0)
            {
                for (int i = 0; i < this.FieldsToErase.Length; i++)
                {
                    if (!enable)
                        _parentActivityEditForm.DisableParameterControl(
                                                _parentActivityEditForm.FindParameterControl(this.FieldsToErase[i]));
                    else
                        _parentActivityEditForm.EnableParameterControl(
                                                _parentActivityEditForm.FindParameterControl(this.FieldsToErase[i]));
                }
            }
        }

        /// <summary>
        /// Asks the parent form to reset each dependent parameter control named in FieldsToErase.
        /// </summary>
        public void ResetOtherControls()
        {
            if (this.FieldsToErase != null && this.FieldsToErase.Length > 0)
            {
                for (int i = 0; i < this.FieldsToErase.Length; i++)
                {
                    _parentActivityEditForm.ResetParameterControl(
                                            _parentActivityEditForm.FindParameterControl(this.FieldsToErase[i]));
                }
            }
        }

        /// <summary>
        /// Clears this control's input, unchecking the box or emptying the text box, and then
        /// resets its dependents. Types outside the listed cases change nothing here before the
        /// dependents are reset.
        /// </summary>
        public void ResetControl()
        {
            switch (this.ActivityTypeParameter.Type)
            {
                case WBValueType.Bool:
                    this.checkBox.IsChecked = false;
                    break;
                case WBValueType.String:
                case WBValueType.Int:
                case WBValueType.Double:
                case WBValueType.DateTime:
                case WBValueType.Guid:
                case WBValueType.Object:
                    this.textbox.ResetTextBox();
                    break;
                default:
                    break;
            }

            this.ResetOtherControls();
        }


        /// <summary>
        /// Disables whichever input control exists, then re-evaluates the dependents from this
        /// control's value. A disabled control that still holds a value therefore enables its
        /// dependents.
        /// </summary>
        public void DisableControl()
        {
            if (this.checkBox != null)
                this.checkBox.IsEnabled = false;

            if (this.textbox != null)
                this.textbox.IsEnabled = false;

            if (this.comboBox != null)
                this.comboBox.IsEnabled = false;

            this.ToggleOtherControls();
        }

        /// <summary>
        /// Mirrors DisableControl; the dependents again follow HasValue, not the enabled state.
        /// </summary>
        public void EnableControl()
        {
            if (this.checkBox != null)
                this.checkBox.IsEnabled = true;

            if (this.textbox != null)
                this.textbox.IsEnabled = true;

            if (this.comboBox != null)
                this.comboBox.IsEnabled = true;

            this.ToggleOtherControls();
        }

        /// <summary>
        /// A check box or combo box always counts as having a value. A text box counts only when
        /// its InternalText has non-whitespace content, so "  " gives false.
        /// </summary>
        private bool HasValue()
        {
            bool hasValue = false;

            if (this.checkBox != null)
                hasValue = true;

            if (this.textbox != null && this.textbox.InternalText != null && this.textbox.InternalText.Trim() != "")
                hasValue = true;

            if (this.comboBox != null)
                hasValue = true;

            return hasValue;
        }

        /// <summary>
        /// Wraps the text box in a temporary lookup text area to read the lookup path it holds.
        /// Returns an empty string when the text is not a lookup or has no lookup metadata. The
        /// lookup area is cancelled on both paths before returning.
        /// </summary>
        public string GetLookupPath()
        {
            string lookupPath = "";
            WBLookupTextArea lookup = new WBLookupTextArea(
                                      this.textbox, null);
            this.textbox.IsInUse = false;

            if (lookup.IsLookup)
            {
                WBLookupMeta meta = lookup.RichTextBox.DP_GetLookupMeta();
                if (meta != null)
                {
                    lookupPath = meta.Path;
                }
            }

            lookup.Cancel();
            return lookupPath;
        }
    }
}
