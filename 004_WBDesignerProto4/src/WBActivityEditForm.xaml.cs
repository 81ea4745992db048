/*
 * Builds an editing panel for one activity's parameters and saves the edited values back into its
 * WBActivityMeta. The constructor creates a WBActivityParameterEditForm for each parameter except
 * the one named "Condition", and places each form in the input or output panel by its direction.
 * It turns the Condition value into one WBActivityConditionEditControl per condition, using the
 * nested WBConditionHelper parser. Save validates the forms in three gated stages: required
 * values, duplicate output bindings and type compatibility. Only when all three pass does it write
 * the values into Parameters and rebuild the Condition string from the condition controls, joined
 * by the operator chosen in OperatorField. WBConditionHelper keeps its data in static members, so
 * all instances of this form share it, and the constructor resets its dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Browser;
using System.Text.RegularExpressions;

namespace WBDesignerProto4
{
  public partial class WBActivityEditForm : UserControl
  {
    /// <summary>
    /// The activity being edited. Save writes validated values into its Parameters dictionary, and
    /// the remove button calls its Remove.
    /// </summary>
    WBActivityMeta _activityMeta;

    /// <summary>
    /// Holds one form per parameter other than "Condition", in ParameterList order. Save validates
    /// and writes back exactly these entries.
    /// </summary>
    List<WBActivityParameterEditForm> parameterEditFormList;
    /// <summary>
    /// Condition controls in the same order they sit in stackPanelParameters, because both the
    /// constructor and the click handler append here while inserting just before the last panel
    /// child. Save joins conditions in this list order.
    /// </summary>
    List<WBActivityConditionEditControl> conditionEditControlList;

    /// <summary>
    /// Logical operator read from the stored Condition string; it is used only to preselect
    /// OperatorField in CreateOperatorsList.
    /// </summary>
    WBLookupConditionLogicalOperator _operator;

    /// <summary>
    /// Window hosting this form; the remove handler closes it through CloseByCancel.
    /// </summary>
    public WBWindow HostWindow;

    /// <summary>
    /// Parser for stored condition strings. All its members are static, so it is never instantiated
    /// and its state is shared by every WBActivityEditForm; ReadConditions leaves its results in
    /// Conditions and Operator.
    /// </summary>
    struct WBConditionHelper
    {
      /// <summary>
      /// ReadConditions sets this to And when an entry contains " &amp;and; ", otherwise to Or when
      /// it contains " &amp;or; ". With neither separator present (a single condition), it keeps
      /// whatever value it already held.
      /// </summary>
      public static WBLookupConditionLogicalOperator Operator;
      /// <summary>
      /// Maps a parameter name to its decoded condition string. The constructor replaces it with a
      /// new dictionary before filling it.
      /// </summary>
      public static Dictionary<string, string> ConditionsStrings { get; set; }
      /// <summary>
      /// Replaced with a fresh collection on every ReadConditions call, then filled from all
      /// entries of ConditionsStrings.
      /// </summary>
      public static WBActivityConditionHelperCollection Conditions { get; set; }
      /// <summary>
      /// Strips wrapper characters from the start and end of one condition fragment. Each check
      /// runs on the value left by the previous one, so removal order is fixed: "[." then "(" then
      /// "]" then ")" then "@".
      /// </summary>
      static string CleanUpString(string value)
      {
        bool isClean = false;

        bool noDotBracket = false;
        bool noCloseBracket = false;
        bool noOpenParen = false;
        bool noCloseParen = false;
        bool noAt = false;

        // Empty input and the bare "[.]" marker are returned unchanged with no checks, which also
        // ends the recursion.
        if (value != "" && value != "[.]")
        {
          // Removing [.
          if (value.IndexOf("[.") == 0)
            value = value.Remove(0, 2);
          else
            noDotBracket = true;

          // Removing (
          if (value.IndexOf("(") == 0)
            value = value.Remove(0, 1);
          else
            noOpenParen = true;

          // Removing ]
          if (value.IndexOf("]") == value.Length - 1)
            value = value.Remove(value.Length - 1, 1);
          else
            noCloseBracket = true;

          // Removing )
          if (value.LastIndexOf(")") == value.Length - 1)
            value = value.Remove(value.Length - 1, 1);
          else
            noCloseParen = true;

          // Removing @
          if (value.IndexOf("@") == 0)
            value = value.Remove(0, 1);
          else
            noAt = true;


        }

        // A value counts as clean only when a pass strips none of the five wrappers. Otherwise the
        // method calls itself again unless nothing is left, so nested wrappers come off layer by
        // layer. For example,
        // "[.(@a=b)]" loses "[.", "(", "]", ")" and "@" in the first pass, leaving "a=b". The
        // second pass strips nothing and returns "a=b".
        if (noCloseParen)
          if (noCloseBracket)
            if (noOpenParen)
              if (noAt)
                if (noDotBracket)
                  isClean = true;

        if (!isClean && value != "" && value != "[.]")
          value = CleanUpString(value);

        return value;
      }


      /// <summary>
      /// Parses every entry of ConditionsStrings into WBActivityConditionHelper objects. Each
      /// string is split on both separators. For example, "a=1 &amp;or; b=2 &amp;and; c=3" gives
      /// three parts, and Operator becomes And because the And test is made first.
      /// </summary>
      public static void ReadConditions()
      {
        Conditions = new WBActivityConditionHelperCollection();
        if (ConditionsStrings.Count > 0)
        {
          foreach (string key in ConditionsStrings.Keys)
          {
            string and = "";
            string or = "";
            and = " &and; ";
            or = " &or; ";
            // Splitting only on the separators leaves grouping parentheses attached to fragments.
            // Save builds "A &and; (B &and; C)", which splits into "A", "(B" and "C)";
            // CleanUpString then removes the "(" from "(B" in its second check and the ")" from
            // "C)" in its fourth.
            string[] separator = new string[] { and, or };

            if (ConditionsStrings[key].IndexOf(" &and; ") > -1)
            {
              Operator = WBLookupConditionLogicalOperator.And;
            }
            else if (ConditionsStrings[key].IndexOf(" &or; ") > -1)
            {
              Operator = WBLookupConditionLogicalOperator.Or;
            }


            // RemoveEmptyEntries drops empty pieces produced by adjacent or edge separators.
            // Pieces that are blank only after Trim are filtered by the check below.
            string[] ConditionStringParts = ConditionsStrings[key].Split(separator, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ConditionStringParts.Length; i++)
            {
              ConditionStringParts[i] = ConditionStringParts[i].Trim();

              if (ConditionStringParts[i] != "" && ConditionStringParts[i] != "[.]")
              {

                ConditionStringParts[i] = CleanUpString(ConditionStringParts[i]);

                WBActivityConditionHelper ch = new WBActivityConditionHelper();

                string conditionType = "=";
                // Builds the comparison pattern: the GreaterOrEquals, LesserOrEquals and NotEquals
                // values come first as alternatives, and the remaining three values go inside
                // square brackets as a character class. At any position the alternatives are tried
                // before the class, so where one of the first three matches it is taken rather
                // than a single bracketed character.
                string typeRegex = WBExtensionMethods.GetStringValue(WBLookupConditionType.GreaterOrEquals) +
                  "|" + WBExtensionMethods.GetStringValue(WBLookupConditionType.LesserOrEquals) +
                  "|" + WBExtensionMethods.GetStringValue(WBLookupConditionType.NotEquals) +
                  "|[" + WBExtensionMethods.GetStringValue(WBLookupConditionType.LesserThan) +
                  WBExtensionMethods.GetStringValue(WBLookupConditionType.GreaterThan) +
                  WBExtensionMethods.GetStringValue(WBLookupConditionType.Equals)
                  + "]";
                // Only the first match counts. Everything before it becomes the left operand, and
                // everything after it, including any later operator characters, becomes the right
                // operand.
                Match m = Regex.Match(ConditionStringParts[i], typeRegex);

                // A fragment with no operator match is dropped and adds no condition.
                if (m.Success)
                {
                  conditionType = m.Value;
                  string left = "";
                  string right = "";

                  left = ConditionStringParts[i].Substring(0, m.Index);
                  right = ConditionStringParts[i].Substring(m.Index + m.Length);

                  // One single quote is removed from each end of each operand when present. The
                  // trailing test compares the position of the first quote found with the last
                  // index, and an empty operand stays empty.
                  if (left.IndexOf("'") == 0)
                    left = left.Remove(0, 1);
                  if (left.Length > 0 && left.IndexOf("'") == left.Length - 1)
                    left = left.Remove(left.Length - 1, 1);

                  if (right.IndexOf("'") == 0)
                    right = right.Remove(0, 1);
                  if (right.Length > 0 && right.IndexOf("'") == right.Length - 1)
                    right = right.Remove(right.Length - 1, 1);


                  // Each operand is HTML-decoded first and then passed through
                  // DecodeLookupStringValue. The matched operator text is mapped back to a
                  // WBLookupConditionType.
                  left = HttpUtility.HtmlDecode(left);
                  ch.ConditionLeft = WBHelper.DecodeLookupStringValue(left);
                  ch.ConditionType = WBHelper.GetLookupConditionTypeByAttribute(conditionType);

                  right = HttpUtility.HtmlDecode(right);
                  ch.ConditionRight = WBHelper.DecodeLookupStringValue(right);

                  Conditions.Add(ch);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Lookups bound by output parameters during the current Save. It is cleared at the start of
    /// each Save and used to detect two outputs bound to the same path.
    /// </summary>
    List<WBLookupMeta> alreadyUsedWorkflowParameters = new List<WBLookupMeta>();

    /// <summary>
    /// Builds the form from activityMeta. Parameter forms and condition controls receive this form
    /// as their owner, and the operator list is filled when a Condition parameter exists. Every
    /// parameter form gets ToggleOtherControls only at the end.
    /// </summary>
    public WBActivityEditForm(WBActivityMeta activityMeta, WBWindow hostWindow)
    {
      InitializeComponent();
      HostWindow = hostWindow;

      _activityMeta = activityMeta;

      // The caption shown is the one beside the icon area, and a 10 by 10 black delete icon is
      // placed in that area.
      RemoveActivityButton.CaptionWithoutIcon.Visibility = System.Windows.Visibility.Collapsed;
      RemoveActivityButton.Caption.Text = WBInterfaceCultureVariables.WBICVActivityDiagramForm.RemoveActivityButtonLabel;

      System.Windows.Controls.ToolTipService.SetToolTip(RemoveActivityButton, WBInterfaceCultureVariables.WBICVToolTips.Activity_RemoveButton);

      WBDesignerStateIconDelete deleteIcon = new WBDesignerStateIconDelete();
      deleteIcon.Height = 10;
      deleteIcon.Width = 10;
      deleteIcon.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      deleteIcon.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      deleteIcon.deletePath.Fill = new SolidColorBrush(Colors.Black);

      RemoveActivityButton.IconArea.Children.Add(deleteIcon);


      OperatorLabel.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.OperatorLabel;
      formDescriptionControl.InnerText = activityMeta.ActivityType.Description;

      labelControlIn.InnerText = WBInterfaceCultureVariables.WBICVActivityParameterEditFormDirectionLabel.InputText;
      labelControlIn.tbxDescription.TextDecorations = System.Windows.TextDecorations.Underline;
      labelControlIn.Width = 250;
      labelControlIn.Height = 20;
      labelControlOut.InnerText = WBInterfaceCultureVariables.WBICVActivityParameterEditFormDirectionLabel.OutputText;
      labelControlOut.tbxDescription.TextDecorations = System.Windows.TextDecorations.Underline;
      labelControlOut.Width = 250;
      labelControlOut.Height = 20;

      parameterEditFormList = new List<WBActivityParameterEditForm>();
      conditionEditControlList = new List<WBActivityConditionEditControl>();

      // The static dictionary is recreated for each form, so conditions from a form opened earlier
      // are not parsed again here.
      WBConditionHelper.ConditionsStrings = new Dictionary<string, string>();

      // Clickable control that adds an empty condition. It stays the last child of
      // stackPanelParameters, and condition controls are inserted just before it. It remains
      // collapsed unless a Condition parameter is found.
      WBNewLookupConditionControl newConditionControl = new WBNewLookupConditionControl();
      newConditionControl.Visibility = System.Windows.Visibility.Collapsed;

      newConditionControl.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(newConditionControl_MouseLeftButtonDown);
      stackPanelParameters.Children.Add(newConditionControl);

      // The first pass counts input and output parameters, excluding Condition, so the second pass
      // can collapse a side panel that has none.
      int inParametersCount = 0;
      int outParametersCount = 0;
      foreach (WBActivityTypeParameter atp in activityMeta.ActivityType.ParameterList)
      {
        // The parameter named Condition gets no parameter form; its value is handled as conditions
        // in the else branch below.
        if (atp.Name != "Condition")
        {
          if (atp.Direction == WBActivityParameterDirection.Input)
            inParametersCount++;
          else if (atp.Direction == WBActivityParameterDirection.Output)
            outParametersCount++;
        }
      }

      foreach (WBActivityTypeParameter atp in activityMeta.ActivityType.ParameterList)
      {
        if (atp.Name != "Condition")
        {
          // The operator controls copy the visibility of the add-condition control. That control
          // becomes Visible once a Condition parameter has been processed, so parameters listed
          // after it keep the operator controls visible.
          OperatorField.Visibility = newConditionControl.Visibility;
          OperatorLabel.Visibility = newConditionControl.Visibility;
          // Encoded new-line characters are decoded for editing; Save encodes them again with
          // EncodeNewLineChar.
          atp.Value = WBHelper.DecodeNewLineChar(atp.Value);
          WBActivityParameterEditForm pef = new WBActivityParameterEditForm(atp, activityMeta, this);

          if (atp.Direction == WBActivityParameterDirection.Input)
          {
            if (inParametersCount > 0)
            {
              stackPanelParametersIn.Children.Add(pef);
            }
            else
            {
              stackPanelParameters.Children.Add(pef);
            }
          }
          else if (atp.Direction == WBActivityParameterDirection.Output)
          {
            if (outParametersCount > 0)
            {
              stackPanelParametersOut.Children.Add(pef);
            }
            else
            {
              stackPanelParameters.Children.Add(pef);
            }
          }
          else
          {
            stackPanelParameters.Children.Add(pef);
          }

          // This runs for every parameter, but the counts are already final, so the collapse
          // depends only on whether a side has any parameters.
          if (outParametersCount == 0)
            stackPanelParametersOut.Visibility = System.Windows.Visibility.Collapsed;
          if (inParametersCount == 0)
            stackPanelParametersIn.Visibility = System.Windows.Visibility.Collapsed;

          parameterEditFormList.Add(pef);
        }
        else
        {
          OperatorField.Visibility = System.Windows.Visibility.Visible;
          OperatorLabel.Visibility = System.Windows.Visibility.Visible;


          if (outParametersCount == 0)
            stackPanelParametersOut.Visibility = System.Windows.Visibility.Collapsed;
          if (inParametersCount == 0)
            stackPanelParametersIn.Visibility = System.Windows.Visibility.Collapsed;

          newConditionControl.Visibility = System.Windows.Visibility.Visible;

          // The condition text comes from the activity's Parameters dictionary, not from
          // atp.Value.
          string val = _activityMeta.Parameters[atp.Name];
          // The &and; and &or; separators are swapped for placeholders around
          // DecodeLookupStringValue and then restored. This keeps that decode step from altering
          // them, so ReadConditions can still split on them.
          val = val.Replace(WBGlobals.AND_OPERATOR_ENCODED_CHAR, "*and:");
          val = val.Replace(WBGlobals.OR_OPERATOR_ENCODED_CHAR, "*or:");
          val = WBHelper.DecodeLookupStringValue(val);
          val = val.Replace("*and:", WBGlobals.AND_OPERATOR_ENCODED_CHAR);
          val = val.Replace("*or:", WBGlobals.OR_OPERATOR_ENCODED_CHAR);
          // ReadConditions then rebuilds Conditions from all dictionary entries. Each resulting
          // helper becomes a control inserted just before the add-condition control.
          WBConditionHelper.ConditionsStrings.Add(atp.Name, val);
          WBConditionHelper.ReadConditions();
          foreach (WBActivityConditionHelper ch in WBConditionHelper.Conditions)
          {
            WBActivityConditionEditControl conditionEditControl = new WBActivityConditionEditControl(ch, this);
            stackPanelParameters.Children.Insert(stackPanelParameters.Children.Count - 1, conditionEditControl);
            conditionEditControlList.Add(conditionEditControl);
          }

          // Captured before CreateOperatorsList so that the matching item is selected.
          _operator = WBConditionHelper.Operator;
          CreateOperatorsList();
        }
      }

      // These calls run only after every parameter form exists and is in parameterEditFormList.
      foreach (WBActivityParameterEditForm pef in parameterEditFormList)
      {
        pef.ToggleOtherControls();
      }

    }

    /// <summary>
    /// Fills OperatorField with And and Or items whose Tag holds the enum value, which Save reads
    /// back from the selected item. Index 1 is selected for Or and index 0 for any other value.
    /// </summary>
    void CreateOperatorsList()
    {
      ComboBoxItem iAnd = new ComboBoxItem();
      iAnd.Content = WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.And;
      iAnd.Tag = WBLookupConditionLogicalOperator.And;

      ComboBoxItem iOr = new ComboBoxItem();
      iOr.Content = WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.Or;
      iOr.Tag = WBLookupConditionLogicalOperator.Or;

      OperatorField.Items.Add(iAnd);
      OperatorField.Items.Add(iOr);

      OperatorField.SelectedIndex = 0;

      switch (_operator)
      {
        case WBLookupConditionLogicalOperator.Or:
          OperatorField.SelectedIndex = 1;
          break;
        default:
          OperatorField.SelectedIndex = 0;
          break;
      }
    }

    /// <summary>
    /// This and the next two wrappers accept null and then do nothing. A FindParameterControl
    /// result can therefore be passed directly even when no parameter matched.
    /// </summary>
    public void ResetParameterControl(WBActivityParameterEditForm parameterEditForm)
    {
      if (parameterEditForm != null)
      {
        parameterEditForm.ResetControl();
      }
    }

    public void DisableParameterControl(WBActivityParameterEditForm parameterEditForm)
    {
      if (parameterEditForm != null)
      {
        parameterEditForm.DisableControl();
      }
    }

    public void EnableParameterControl(WBActivityParameterEditForm parameterEditForm)
    {
      if (parameterEditForm != null)
      {
        parameterEditForm.EnableControl();
      }
    }

    public void ResetFieldsInUse()
    {
    }

    /// <summary>
    /// Returns the first form whose parameter name equals parameterName using ordinal,
    /// case-sensitive string equality, or null when none does.
    /// </summary>
    public WBActivityParameterEditForm FindParameterControl(string parameterName)
    {
      WBActivityParameterEditForm result = null;
      foreach (WBActivityParameterEditForm pef in parameterEditFormList)
      {
        if (pef.ActivityTypeParameter.Name == parameterName)
        {
          result = pef;
          break;
        }
      }
      return result;
    }

    //Метод для получения (если сущесвует компонент) PATH из атрибута Path
    public string GetPathFromParameterControl(string parameterName)
    {
      // Stays "" when no form has this name; otherwise it holds the GetLookupPath result of the
      // first match.
      string result = "";
      foreach (WBActivityParameterEditForm pef in parameterEditFormList)
      {
        if (pef.ActivityTypeParameter.Name == parameterName)
        {
          result = pef.GetLookupPath();
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Removes the control from both the list and the panel, keeping them in step, since Save
    /// builds the condition string from the list alone.
    /// </summary>
    public void RemoveConditionControl(WBActivityConditionEditControl conditionEditControl)
    {
      conditionEditControlList.Remove(conditionEditControl);
      stackPanelParameters.Children.Remove(conditionEditControl);
    }

    /// <summary>
    /// Adds an empty condition control at the end of the condition list, just before the
    /// add-condition control in the panel.
    /// </summary>
    void newConditionControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      WBActivityConditionEditControl conditionEditControl = new WBActivityConditionEditControl(this);
      stackPanelParameters.Children.Insert(stackPanelParameters.Children.Count - 1, conditionEditControl);
      conditionEditControlList.Add(conditionEditControl);
    }




    /// <summary>
    /// Validates all parameter forms. On success it writes their values and the rebuilt condition
    /// string into the activity metadata and returns true. On failure it highlights the offending
    /// labels, shows one message in ValidationResult and returns false without writing anything.
    /// Each stage runs only when the earlier ones passed, so only the message of the first failing
    /// stage appears.
    /// </summary>
    public bool Save()
    {
      bool fieldValueValidationPassed = true; //Уведомляет о том, что все необходимые поля заполнены
      bool fieldBindingCountValidationPassed = true; //Уведомляет о том, что в сохраняемом экшене несколько полей с одним выходным параметром
      bool fieldValidationPassed = true; //Уведомляет о том, что значения параметров не проходят валидацию

      alreadyUsedWorkflowParameters.Clear();

      #region Проверка на заполненность полей, обязательных к заполнению.
      // All labels are reset first so that highlights from an earlier failed Save do not remain.
      foreach (WBActivityParameterEditForm pef in parameterEditFormList)
      {
        pef.ResetLabel();
      }

      foreach (WBActivityParameterEditForm pef in parameterEditFormList)
      {
        if (pef.ActivityTypeParameter.IsRequired)
        {
          // A null value or one made only of whitespace counts as empty.
          if (pef.Value == null || pef.Value.Trim() == "")
          {
            fieldValueValidationPassed = false;
            pef.HighlightLabel();
          }
        }
      }
      #endregion
      #region Поиск и мэтчинг лукапов в выходных параметрах (полях)
      WBLookupMeta lookup;
      if (fieldValueValidationPassed)
      {
        foreach (WBActivityParameterEditForm pef in parameterEditFormList)
        {
          if (pef.ActivityTypeParameter.Direction == WBActivityParameterDirection.Output)
          {
            // Outputs whose value does not parse as a lookup give null and are not counted here.
            lookup = WBHelper.GetLookupMetaFromLookupString(pef.Value);
            if (lookup != null)
            {
              // The first output using a path is only recorded, and each later one is highlighted.
              // With three outputs bound to the same path, the second matches one recorded entry
              // and the third matches two, so those two are highlighted.
              foreach (WBLookupMeta lm in alreadyUsedWorkflowParameters)
              {
                if (lookup.Path == lm.Path)
                {
                  fieldBindingCountValidationPassed = false;
                  pef.HighlightLabel();
                }
              }
              alreadyUsedWorkflowParameters.Add(lookup);
            }
          }
        }
      }
      #endregion

      #region Проверка на соответствие типов входных выходных полей.

      if (fieldValueValidationPassed)
      {
        if (fieldBindingCountValidationPassed)
        {
          foreach (WBActivityParameterEditForm pef in parameterEditFormList)
          {
            System.Type type = null;
            bool validationResult = false;
            // Fields with the NoLookups data type (a static value) skip type checks and always pass.
            if (pef.ActivityTypeParameter.DataType != WBActivityParameterDataType.NoLookups)
            {
              if (pef.ActivityTypeParameter.Direction == WBActivityParameterDirection.Input ||
                  pef.ActivityTypeParameter.Direction == WBActivityParameterDirection.None)
              {
                lookup = WBHelper.GetLookupMetaFromLookupString(pef.Value);

                if (lookup != null)
                {
                  // An input bound to a lookup passes when the parameter type is Object,
                  // when it matches the lookup type, or when it is Double and the lookup
                  // is Int.
                  if (pef.ActivityTypeParameter.Type == WBValueType.Object)
                    validationResult = true;
                  else if (pef.ActivityTypeParameter.Type == WBValueType.Double && lookup.ValueType == WBValueType.Int)
                    validationResult = true;
                  else if (pef.ActivityTypeParameter.Type == lookup.ValueType)
                    validationResult = true;
                  else
                    validationResult = false;
                }
                else
                {
                  // An input that is not a lookup is checked as a literal against the System.Type
                  // mapped from its WBValueType. If no type is mapped, validationResult stays
                  // false and the field fails.
                  type = WBHelper.WBValueTypeToSystemType(pef.ActivityTypeParameter.Type);
                  if (type != null)
                    validationResult = WBHelper.ValidateControlValueAgainstType(pef.Value, type);
                }
              }
              else
              {
                // Если поле выходное, то оно не обязательно к заполнению, поэтому проверяем это условие.
                if (pef.Value == null || (pef.Value != null && pef.Value.Trim() == ""))
                {
                  // An empty output passes at this point only when it is not required; otherwise
                  // it goes on to the lookup check below.
                  if (pef.ActivityTypeParameter.IsRequired == false)
                    validationResult = true;
                }

                //Если поле все таки заполнено, то выполняем все допустимы операции.
                if (!validationResult)
                {
                  lookup = WBHelper.GetLookupMetaFromLookupString(pef.Value);
                  if (lookup != null)
                  {
                    bool isLookupLocal = false;

                    if (!isLookupLocal)
                    {
                      if (pef.ActivityTypeParameter.Type == WBValueType.Object)
                      {
                        validationResult = true;
                      }
                      else if (pef.ActivityTypeParameter.Type == WBValueType.Double &&
                        lookup.ValueType == WBValueType.Int)
                      {
                        validationResult = true;
                      }
                      else if (pef.ActivityTypeParameter.Type == lookup.ValueType)
                      {
                        validationResult = true;
                      }
                      else
                      {
                        validationResult = false;
                      }

                      // An output bound to an Object lookup passes whatever the
                      // parameter type is. This overrides the comparison just made.
                      if (lookup.ValueType == WBValueType.Object)
                      {
                        validationResult = true;
                      }
                    }
                  }
                  else
                  {
                    // A filled output whose value is not a lookup passes only when the parameter
                    // is not required.
                    if (!pef.ActivityTypeParameter.IsRequired)
                      validationResult = true;
                  }
                }
              }
            }
            else
            {
              validationResult = true;
            }

            if (!validationResult)
            {
              pef.HighlightLabel();
              fieldValidationPassed = false;
            }
          }
        }
      }

      #endregion

      // The three messages follow the order of the stages, and each returns before any value is
      // written.
      if (!fieldValueValidationPassed)
      {
        ValidationResult.Message.Text = WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.FieldValueNullError;
        ValidationResult.Visibility = System.Windows.Visibility.Visible;
        return false;
      }
      if (fieldValueValidationPassed && !fieldBindingCountValidationPassed)
      {
        ValidationResult.Message.Text = WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.BindingCountError;
        ValidationResult.Visibility = System.Windows.Visibility.Visible;
        return false;
      }
      if (fieldValueValidationPassed)
      {
        if (fieldBindingCountValidationPassed && !fieldValidationPassed)
        {
          ValidationResult.Message.Text = WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.FieldValidationError;
          ValidationResult.Visibility = System.Windows.Visibility.Visible;
          return false;
        }
      }

      // Values are written only after every check has passed, with new lines encoded again to
      // mirror DecodeNewLineChar in the constructor. The Condition entry belongs to none of these
      // forms and is written separately below.
      foreach (WBActivityParameterEditForm pef in parameterEditFormList)
      {
        _activityMeta.Parameters[pef.ActivityTypeParameter.Name] = WBHelper.EncodeNewLineChar(pef.Value);
      }

      bool isLookup = false;

      // The Condition string is rebuilt only when the metadata's Parameters contain a key named
      // "Condition".
      foreach (KeyValuePair<string, string> de in _activityMeta.Parameters)
      {
        if (de.Key == "Condition")
        {
          isLookup = true;
          break;
        }
      }

      if (isLookup)
      {
        // If building the string throws, the catch leaves the Condition entry as it was, and Save
        // still returns true.
        try
        {
          string Lookup = "";
          int count = 0;

          // The string is built from the last condition back to the first. Once the tail holds two
          // or more conditions, it is wrapped in parentheses before the next one is prefixed. For
          // example, A, B, C joined by And become "C", then "B &and; C", then "A &and; (B &and;
          // C)". An empty list stores "".
          for (int i = conditionEditControlList.Count - 1; i >= 0; i--)
          {
            WBHelper.GetTypeOfValueString(conditionEditControlList[i].LeftSide);
            WBHelper.GetTypeOfValueString(conditionEditControlList[i].RightSide);
            if (count >= 2)
              Lookup = "(" + Lookup + ")";
            if (count > 0)
            {
              // The operator is read from OperatorField for each join, so every separator in one
              // string is the same.
              WBLookupConditionLogicalOperator clo = (WBLookupConditionLogicalOperator)((ComboBoxItem)OperatorField.SelectedItem).Tag;

              if (clo == WBLookupConditionLogicalOperator.And)
                Lookup = " &and; " + Lookup;
              else if (clo == WBLookupConditionLogicalOperator.Or)
                Lookup = " &or; " + Lookup;
            }

            // Each condition is prefixed to the string built so far, so the first control in the
            // list ends up first in the string.
            Lookup = conditionEditControlList[i].Value + Lookup;
            count++;
          }
          _activityMeta.Parameters["Condition"] = Lookup;
        }
        catch
        {
        }
      }
      return true;
    }

    private WBActivityConditionHelperCollection GetConditionsFromString(string value)
    {
      WBActivityConditionHelperCollection conditions = new WBActivityConditionHelperCollection();

      return conditions;
    }
    /// <summary>
    /// Deletes the activity through its Remove method and closes the host window through
    /// CloseByCancel, without running Save.
    /// </summary>
    private void RemoveActivityButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      this._activityMeta.Remove();
      HostWindow.CloseByCancel();
    }

  }
}
