/*
 * A user control for editing one comparison condition made of a left text, an operator picked from
 * a combo box and a right text. Each constructor fills the combo box with the same six operators
 * in the same order. The first constructor starts blank, the second parses a stored parameter
 * string from activity metadata, and the third loads a condition helper object. Value turns the
 * current fields into "('left'op'right')" by lookup-encoding and then HTML-encoding each side. The
 * parsing constructor reverses those steps in the opposite order. The delete icon only acts when a
 * parent edit form was supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Text.RegularExpressions;

namespace WBDesignerProto4
{
    public partial class WBActivityConditionEditControl : UserControl
    {
        /// <summary>
        /// Only the first and third constructors set this field. A control built from activity
        /// metadata keeps it null, so clicking its delete icon does nothing.
        /// </summary>
        private WBActivityEditForm _parentEditForm;
        /// <summary>
        /// Only the metadata constructor assigns this. It names the key read from the metadata's
        /// Parameters.
        /// </summary>
        public WBActivityTypeParameter ActivityTypeParameter;
        /// <summary>
        /// Within this control it is only assigned by the third constructor. Edits in the text
        /// boxes are not written back here, so read Value, LeftSide or RightSide to get the current
        /// input.
        /// </summary>
        public WBActivityConditionHelper Condition { get; set; }
        /// <summary>
        /// Rebuilt from the current UI on every read through GetValue, so it always reflects what
        /// is on screen now.
        /// </summary>
        public string Value
        {
            get
            {
                return GetValue();
            }

        }
        /// <summary>
        /// Raw text box content, without the lookup or HTML encoding that Value applies.
        /// </summary>
        public string LeftSide
        {
            get
            {
                return this.ConditionLeft.Text;
            }
        }
        public string RightSide
        {
            get
            {
                return this.ConditionRight.Text;
            }
        }
        private WBActivityMeta _activityMeta;
        public WBActivityConditionEditControl(WBActivityEditForm parentEditForm)
        {
            InitializeComponent();
            _parentEditForm = parentEditForm;
            (this.DeleteConditionIcon.deletePath as Path).Fill = new SolidColorBrush(Colors.Black);
            // Clearing first removes any items declared in XAML. Index 0 then selects Equals as
            // the default when nothing else is chosen.
            this.ConditionOperator.Items.Clear();
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
            this.ConditionOperator.SelectedIndex = 0;
        }
        public WBActivityConditionEditControl(WBActivityTypeParameter activityTypeParameter, WBActivityMeta activityMeta)
        {
            InitializeComponent();
            ActivityTypeParameter = activityTypeParameter;
            _activityMeta = activityMeta;
            (this.DeleteConditionIcon.deletePath as Path).Fill = new SolidColorBrush(Colors.Black);
            this.ConditionOperator.Items.Clear();
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
            this.ConditionOperator.SelectedIndex = 0;

            // Parsing runs only for a non-null, non-empty stored value. Otherwise the control
            // keeps Equals and empty sides.
            if ((_activityMeta.Parameters[activityTypeParameter.Name] != null) &&
                    (_activityMeta.Parameters[activityTypeParameter.Name] != string.Empty) &&
                    (_activityMeta.Parameters[activityTypeParameter.Name] != ""))
            {
                // Undoes the HtmlEncode that GetValue applies to each side, so the quote
                // characters and operator can be found in plain text.
                string input = System.Windows.Browser.HttpUtility.HtmlDecode(_activityMeta.Parameters[activityTypeParameter.Name]);
                // GetValue wraps the whole condition in parentheses; drop them before splitting.
                if ((input.Length > 1) && (input[0] == '(') && (input[input.Length - 1] == ')'))
                {
                    input = input.Substring(1, input.Length - 2);
                }
                WBActivityConditionHelper wbActivityConditionHelper = new WBActivityConditionHelper();
                string regexPattern = WBLookupConditionType.Equals.GetStringValue();
                // A regex character class holding the three single-character operators.
                string regexPatternTemplate = "[" +
                            WBLookupConditionType.LesserThan.GetStringValue() +
                            WBLookupConditionType.GreaterThan.GetStringValue() +
                            WBLookupConditionType.Equals.GetStringValue() +
                            "]";
                // Alternation is tried left to right at each position, so the combined operators
                // are tried before the single-character class. A longer operator starting at the
                // same position therefore wins over one of its own characters.
                string regexPatternTemplateMulti = WBLookupConditionType.GreaterOrEquals.GetStringValue() + "|" +
                                WBLookupConditionType.LesserOrEquals.GetStringValue() + "|" +
                                WBLookupConditionType.NotEquals.GetStringValue() + "|" +
                                regexPatternTemplate;
                // Takes the first match in the string, so the split happens at the earliest
                // operator found. If nothing matches, no field is populated.
                Match match = Regex.Match(input, regexPatternTemplateMulti);
                if (match.Success)
                {
                    regexPattern = match.Value;
                    // Maps the matched operator text back to its enum value.
                    wbActivityConditionHelper.ConditionType = WBHelper.GetLookupConditionTypeByAttribute(regexPattern);
                    // For "'x'OP'y'", the left part is "'x'" (everything before the match) and the
                    // right part is "'y'" (everything after it).
                    wbActivityConditionHelper.ConditionLeft = input.Substring(0, match.Index);
                    wbActivityConditionHelper.ConditionRight = input.Substring(match.Index + match.Length);
                    // Removes at most one leading and one trailing quote per side, matching the
                    // single quotes GetValue adds.
                    if (wbActivityConditionHelper.ConditionLeft.IndexOf('\'') == 0)
                    {
                        wbActivityConditionHelper.ConditionLeft = wbActivityConditionHelper.ConditionLeft.Remove(0, 1);
                    }
                    // The length check matters when the side was just "'". After the leading quote
                    // is removed the string is empty, so LastIndexOf returns -1, which equals
                    // Length - 1, and Remove(-1, 1) would throw.
                    if ((wbActivityConditionHelper.ConditionLeft.Length > 0) &&
                        (wbActivityConditionHelper.ConditionLeft.LastIndexOf('\'') == (wbActivityConditionHelper.ConditionLeft.Length - 1)))
                    {
                        wbActivityConditionHelper.ConditionLeft = wbActivityConditionHelper.ConditionLeft.Remove(wbActivityConditionHelper.ConditionLeft.Length - 1, 1);
                    }
                    if (wbActivityConditionHelper.ConditionRight.IndexOf('\'') == 0)
                    {
                        wbActivityConditionHelper.ConditionRight = wbActivityConditionHelper.ConditionRight.Remove(0, 1);
                    }
                    if ((wbActivityConditionHelper.ConditionRight.Length > 0) &&
                        (wbActivityConditionHelper.ConditionRight.LastIndexOf('\'') == (wbActivityConditionHelper.ConditionRight.Length - 1)))
                    {
                        wbActivityConditionHelper.ConditionRight = wbActivityConditionHelper.ConditionRight.Remove(wbActivityConditionHelper.ConditionRight.Length - 1, 1);
                    }
                    // Selects the combo item whose text equals the parsed operator's string. If
                    // none matches, the selection stays on Equals.
                    foreach (ComboBoxItem comboBoxItem in this.ConditionOperator.Items)
                    {
                        if (comboBoxItem.Content.ToString() == wbActivityConditionHelper.ConditionType.GetStringValue())
                        {
                            this.ConditionOperator.SelectedItem = comboBoxItem;
                        }
                    }
                    // DecodeLookupStringValue mirrors the EncodeLookupStringValue applied in
                    // GetValue.
                    this.ConditionLeft.InternalText = WBHelper.DecodeLookupStringValue(wbActivityConditionHelper.ConditionLeft);
                    this.ConditionRight.InternalText = WBHelper.DecodeLookupStringValue(wbActivityConditionHelper.ConditionRight);
                }

            }
        }
        /// <summary>
        /// No HTML decoding happens here. The helper's sides are only lookup-decoded before
        /// display.
        /// </summary>
        public WBActivityConditionEditControl(WBActivityConditionHelper condition, WBActivityEditForm parentEditForm)
        {
            InitializeComponent();
            Condition = condition;
            _parentEditForm = parentEditForm;
            (this.DeleteConditionIcon.deletePath as Path).Fill = new SolidColorBrush(Colors.Black);
            this.ConditionOperator.Items.Clear();
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            this.ConditionOperator.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
            this.ConditionOperator.SelectedIndex = 0;
            // Same selection rule as the parsing constructor: the matching operator text wins,
            // otherwise Equals stays selected.
            foreach (ComboBoxItem comboBoxItem in this.ConditionOperator.Items)
            {
                if (comboBoxItem.Content.ToString() == condition.ConditionType.GetStringValue())
                {
                    this.ConditionOperator.SelectedItem = comboBoxItem;
                }
            }
            this.ConditionLeft.InternalText = WBHelper.DecodeLookupStringValue(condition.ConditionLeft);
            this.ConditionRight.InternalText = WBHelper.DecodeLookupStringValue(condition.ConditionRight);
        }

        /// <summary>
        /// Hands removal to the parent form, which owns the list of condition controls.
        /// </summary>
        private void DeleteConditionIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_parentEditForm != null)
            {
                _parentEditForm.RemoveConditionControl(this);
            }
        }
        /// <summary>
        /// Each side is lookup-encoded first and HTML-encoded second. With left "a", operator text
        /// OP, right "b", and both encoders leaving the text unchanged, the result is "('a'OP'b')".
        /// The metadata constructor parses exactly this shape.
        /// </summary>
        private string GetValue()
        {
            string conditionPattern = "'";
            string ret = "";
            ret = conditionPattern + System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeLookupStringValue(this.ConditionLeft.Text)) + conditionPattern +
                ((this.ConditionOperator.SelectedItem as ComboBoxItem).Content.ToString())
                + conditionPattern + System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeLookupStringValue(this.ConditionRight.Text)) + conditionPattern;
            return "(" + ret + ")";
        }
        /// <summary>
        /// The item's content is the operator's string value. The same text is written into Value
        /// and compared when restoring a selection.
        /// </summary>
        private ComboBoxItem CreateItemWithTypeValue(WBLookupConditionType type)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Content = type.GetStringValue();
            return item;
        }
    }
}
