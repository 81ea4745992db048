/*
 * Renders one labelled input for a WorkBox variable and turns the user's entry back into a string.
 * RenderValue must run first, because it builds the table, label, text box and check box, stores
 * the variable type, and shows the value in the control that suits that type. GetValue and
 * Validate then read those same controls and switch on the stored type. Validate reports whether
 * the text parses for that type and writes an example of the expected format next to the input.
 * GetValue returns a normalized string and substitutes a default when parsing fails.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.WebControls;

using Sysabex.WorkBox.Common;

using Sysabex.WorkBoxTest.Pages.Resources;

namespace Sysabex.WorkBoxTest.Pages
{
    public class WBFieldControl : System.Web.UI.UserControl
    {
        string _fieldTitle = string.Empty;
        string _fieldValue = string.Empty;
        /// <summary>
        /// Set by RenderValue and read by GetValue and Validate to choose the parsing rule.
        /// </summary>
        WBVariableType _variableType;

        TableCell _htmlHeader;
        Label _labelHeader;
        TableCell _htmlBody;
        TextBox _tbxBody;
        CheckBox _chbxBody;
        Label _labelBody;
        Label _labelIndicator;

        /// <summary>
        /// Only the base behaviour runs here; the child controls are built in RenderValue.
        /// </summary>
        protected override void CreateChildControls()
        {
            //initial loading of objects
            base.CreateChildControls();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Each call appends a new table to this control and points the fields at the new controls,
        /// so any earlier table stays in place.
        /// </summary>
        public void RenderValue(string fieldTitle, string fieldValue, WBVariableType variableType)
        {
            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            this.Controls.Add(table);

            TableRow row1 = new TableRow();
            table.Rows.Add(row1);

            _htmlHeader = new TableCell();
            _htmlHeader.CssClass = "ms-formlabel";
            _htmlHeader.RowSpan = 2;
            _htmlHeader.Width = 200;
            row1.Cells.Add(_htmlHeader);

            _labelHeader = new Label();
            _htmlHeader.Controls.Add(_labelHeader);

            _labelBody = new Label();
            _labelBody.CssClass = "ms-formvalidation";
            _labelBody.Text = " *";
            _labelBody.Visible = false;

            _htmlBody = new TableCell();
            _htmlBody.CssClass = "ms-formbody";
            _htmlBody.Width = 400;
            row1.Cells.Add(_htmlBody);

            _tbxBody = new TextBox();
            _tbxBody.Visible = false;
            _htmlBody.Controls.Add(_tbxBody);

            _chbxBody = new CheckBox();
            _chbxBody.Visible = false;
            _htmlBody.Controls.Add(_chbxBody);

            _labelIndicator = new Label();
            _labelIndicator.ForeColor = System.Drawing.Color.Red;
            _labelIndicator.CssClass = "ms-formvalidation";
            _htmlBody.Controls.Add(_labelIndicator);

            _variableType = variableType;
            _fieldTitle = fieldTitle;
            _fieldValue = fieldValue;
            _labelHeader.Text = _fieldTitle;
            switch (_variableType)
            { 
                // Types without their own case, such as UserFieldValue and UserID, show the raw
                // value in the text box.
                default:
                    _tbxBody.Visible = true;
                    _tbxBody.Text = _fieldValue;
                    break;

                case WBVariableType.DateTime:
                    DateTime dt = DateTime.Now; //Expression is startValue
                    // A stored value that parses is rewritten in the helper's format. One that
                    // does not parse is replaced by the helper's example text, so the original
                    // value is not shown.
                    if (WBVariableTypeHelper.DateTimeFromString(_fieldValue, out dt))
                        { _tbxBody.Text = WBVariableTypeHelper.DateTimeToString(dt); }
                    else
                        { _tbxBody.Text = WBVariableTypeHelper.DateTimeFormatChangeStateExample; }
                    _tbxBody.Visible = true;
                    break;

                case WBVariableType.Math:
                    _tbxBody.Visible = true;
                    _tbxBody.Text = _fieldValue;
                    break;

                case WBVariableType.Text:
                    _tbxBody.Visible = true;
                    _tbxBody.Text = _fieldValue;
                    break;

                case WBVariableType.YesNo:
                    bool fieldValue_BOOL = false;
                    // Boolean.TryParse accepts only "true" or "false", ignoring case and
                    // surrounding spaces; anything else, including an empty value, leaves the box
                    // unchecked.
                    Boolean.TryParse(_fieldValue, out fieldValue_BOOL);
                    _chbxBody.Visible = true;
                    _chbxBody.Checked = fieldValue_BOOL;
                    break;
            }
        }
        /// <summary>
        /// For example, Math with the text "abc" returns "0", UserID with "42" returns "42", and
        /// YesNo returns "True" or "False" from the check box.
        /// </summary>
        public string GetValue()
        {
            switch (_variableType)
            {
                default:     
                    break;

                case WBVariableType.DateTime:
                    DateTime dt = DateTime.Now; //Expression is startValue
                    // The parse result is ignored. A method must assign an out parameter before
                    // returning, so the DateTime.Now start value never reaches the result, and a
                    // failed parse returns whatever date the helper assigned.
                    WBVariableTypeHelper.DateTimeFromString(_tbxBody.Text, out dt);
                    return dt.ToString();

                case WBVariableType.Math:
                    double Math_double = 0d;
                    string math_string = _tbxBody.Text;
                    // The text is parsed with the current thread culture; a failed parse leaves 0,
                    // so the result is "0".
                    double.TryParse(math_string, out Math_double);
                    return Math_double.ToString();

                case WBVariableType.Text:                    
                    return _tbxBody.Text;

                case WBVariableType.UserFieldValue:     
                    Guid guidValue = Guid.Empty;
                    try
                    {
                        // new Guid throws on text that is not a GUID, and the catch then returns
                        // the string form of Guid.Empty.
                        guidValue = new Guid(_tbxBody.Text);
                        return guidValue.ToString();
                    }
                    catch
                    {
                        Guid emptyGuid = Guid.Empty;
                        return emptyGuid.ToString();
                    }                    
                    
                case WBVariableType.UserID:
                    int userID_int;
                    // A failed parse leaves userID_int at 0, so the result is "0".
                    int.TryParse(_tbxBody.Text,out userID_int);
                    return userID_int.ToString();                    

                case WBVariableType.YesNo:
                    return _chbxBody.Checked.ToString();                    
            }
            // Types without their own case return the text box content unchanged.
            return _tbxBody.Text;
        }
        /// <summary>
        /// Clears the previous message first, so only the latest check's error shows. It returns
        /// false only when a DateTime, Math, UserFieldValue or UserID entry fails to parse; Text,
        /// YesNo and any other type pass.
        /// </summary>
        public bool Validate()
        {
            _labelIndicator.Text = string.Empty;
            _labelBody.Visible = false;

            bool result = true;

            DateTime dt = DateTime.Now;
            double Math_double = 0d;
            string math_string = string.Empty;
            int userID_int = 0;

            switch (_variableType)
            {
                default:
                    break;

                case WBVariableType.DateTime:
                    dt  = DateTime.Now; //expression is startValue
                    result = WBVariableTypeHelper.DateTimeFromString(_tbxBody.Text, out dt);
                    if(!result)
                    {
                        // The message ends with the current time in the helper's format, as an
                        // example of accepted input.
                        _labelIndicator.Text = "<br/>" + Sysabex_WorkBox_Pages_Resources.WBFieldControlErrorDateTime + " " + WBVariableTypeHelper.DateTimeToString(DateTime.Now);
                        _labelBody.Visible = true;
                        return false;
                    }
                    return true;

                case WBVariableType.Math:
                    Math_double = 0d;
                    math_string = _tbxBody.Text;
                    result = Double.TryParse(math_string, out Math_double);
                    if (!result)
                    {
                        // The example number uses the web's locale separators; for a locale with
                        // ',' for grouping and '.' for decimals it reads 123,456.798.
                        _labelIndicator.Text = "<br/>" + Sysabex_WorkBox_Pages_Resources.WBFieldControlErrorDouble + " 123" + SPContext.Current.Web.Locale.NumberFormat.NumberGroupSeparator + "456" + SPContext.Current.Web.Locale.NumberFormat.NumberDecimalSeparator + "798";
                        _labelBody.Visible = true;
                        return false;
                    }
                    return true;

                case WBVariableType.UserFieldValue:
                    result = false;
                    try
                    {
                        Guid guidValue_ = new Guid(_tbxBody.Text);
                        result = true;
                    }
                    catch
                    {
                        result = false;
                    }
                    
                    if (!result)
                    {
                        // A newly generated GUID is shown as a sample of the expected format.
                        _labelIndicator.Text = "<br/>" + Sysabex_WorkBox_Pages_Resources.WBFieldControlErrorGuid + " " + Guid.NewGuid().ToString();
                        _labelBody.Visible = true;
                        return false;
                    }
                    return true;

                case WBVariableType.UserID:
                    userID_int = 0;
                    result = int.TryParse(_tbxBody.Text, out userID_int);
                    if (!result)
                    {
                        // The message shows 123 as an example of a valid whole number.
                        _labelIndicator.Text = "<br/>" + Sysabex_WorkBox_Pages_Resources.WBFieldControlErrorInt + " " + 123.ToString();
                        _labelBody.Visible = true;
                        return false;
                    }
                    return true;

                case WBVariableType.Text:
                    return true;
            }
            return true;
        }
    }
}
