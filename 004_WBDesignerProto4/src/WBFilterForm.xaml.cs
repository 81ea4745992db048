/*
 * Edits a lookup filter. FieldsArea holds one WBFilterControl row per condition above a trailing
 * new-condition control, the user picks And or Or, and Save writes the joined conditions into the
 * WBLookupMeta. The constructor fills the name and operator from the existing meta and asks
 * WBWebServiceClient for the entity's child nodes. On the first RetrievedLookupChildNodes event,
 * nodes of the allowed types go into TreeNodeCollection, and a stored path is turned back into
 * rows through the static WBLookupPathHelper. Save and that parser mirror each other: Save nests
 * the rows from right to left, and the parser splits them apart and restores their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace WBDesignerProto4
{
	public partial class WBFilterForm : UserControl
	{
		/// <summary>
		/// The meta being edited; Save writes Path, DisplayName and IsReady straight into this
		/// object.
		/// </summary>
		private WBLookupMeta _lookupMeta;
		private WBTreeNodeCollection _treeNodeCollection;
		private WBActivityEntitySelectorMetaDescription _entityMeta;
		/// <summary>
		/// Type names from the entity's AllowedChildTypes, split on ';'. It stays null when that
		/// text is null or empty, and then no retrieved node is kept.
		/// </summary>
		private string[] _allowedChildTypes;
        /// <summary>
        /// Set on the first RetrievedLookupChildNodes call, so later raises of that event are
        /// ignored by this form.
        /// </summary>
        private bool _treeNodesRetrieved;
        /// <summary>
        /// Operator found in the encoded path by the constructor; if the path holds neither marker,
        /// it keeps the enum's default value.
        /// </summary>
        private WBLookupConditionLogicalOperator _operator;

		public WBWindow ParentWindow { get; private set; }
		/// <summary>
		/// Nodes of the allowed child types; this stays empty until the web response has been
		/// handled.
		/// </summary>
		public WBTreeNodeCollection TreeNodeCollection { get { return _treeNodeCollection; } }

		public WBFilterForm(WBLookupMeta lookupMeta, WBWindow parentWindow)
		{
			InitializeComponent();

            ParentWindow = parentWindow;

            NameLabel.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.NameLabel;
            NameField.Text = WBInterfaceCultureVariables.WBICVDefaultObjectNames.FilterName;
			_lookupMeta = lookupMeta;
            _treeNodeCollection = new WBTreeNodeCollection();
            _entityMeta = _lookupMeta.EntityMeta;
			ComboBoxItem andItem = new ComboBoxItem();
			andItem.Content = WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.And;
			andItem.Tag = WBLookupConditionLogicalOperator.And;
            ComboBoxItem orItem = new ComboBoxItem();
            orItem.Content = WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.Or;
            orItem.Tag = WBLookupConditionLogicalOperator.Or;

            if (_lookupMeta.DisplayName != null)
            {
                NameField.Text = _lookupMeta.DisplayName;
            }

            // Item order matters: the switch below selects And by index 0 and Or by index 1, and
            // Save reads the operator back from the selected item's Tag.
            OperatorField.Items.Add(andItem);
            OperatorField.Items.Add(orItem);
			OperatorField.SelectedIndex = 0;

            if (_entityMeta.AllowedChildTypes != null && _entityMeta.AllowedChildTypes != "")
            {
                _allowedChildTypes = _entityMeta.AllowedChildTypes.Split(';');
            }

            // The answer arrives through the RetrievedLookupChildNodes event on WBWebServiceClient
            // and is handled in WBWebServiceClient_RetrievedLookupChildNodes.
            WBWebServiceClient.GetLookupChildrenNodes(_entityMeta.RootPath);
            WBWebServiceClient.RetrievedLookupChildNodes += 
                new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>
                    (WBWebServiceClient_RetrievedLookupChildNodes);

			// This control stays the last child of FieldsArea, because every row is inserted just
			// before it.
			WBNewLookupConditionControl ncc = new WBNewLookupConditionControl();
			ncc.MouseLeftButtonDown += new MouseButtonEventHandler(addNewItem_MouseLeftButtonDown);
			FieldsArea.Children.Add(ncc);

            // The path is stored HTML-encoded, so the markers are searched for in encoded form.
            // And is tested first, so a path that contains both markers counts as And.
            if (_lookupMeta.Path.IndexOf(System.Windows.Browser.HttpUtility.HtmlEncode(WBGlobals.AND_OPERATOR_ENCODED_CHAR)) > -1)
            {
                _operator = WBLookupConditionLogicalOperator.And;
            }
            else if (_lookupMeta.Path.IndexOf(System.Windows.Browser.HttpUtility.HtmlEncode(WBGlobals.OR_OPERATOR_ENCODED_CHAR)) > -1)
            {
                _operator = WBLookupConditionLogicalOperator.Or;
            }

			switch (_operator)
			{
				case WBLookupConditionLogicalOperator.And:
					OperatorField.SelectedIndex = 0;
					break;
				case WBLookupConditionLogicalOperator.Or:
					OperatorField.SelectedIndex = 1;
					break;
			}

			Loaded += new RoutedEventHandler(WBFilterForm_Loaded);
		}

		private void WBFilterForm_Loaded(object sender, RoutedEventArgs e)
		{
			
		}

        /// <summary>
        /// Removes the given row from FieldsArea, so its condition no longer takes part in Save.
        /// </summary>
        public void RemoveFilterConditionControl(WBFilterControl filterControl)
        {
            FieldsArea.Children.Remove(filterControl);
        }

		private void addNewItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// e is null when this handler is called directly after the node list arrives.
			if (e != null)
            {
                e.Handled = true;
            }
            WBFilterControl filterControl = new WBFilterControl(this);
            // Inserting at Count - 1 keeps the new-condition control last: with rows A and B
            // before it, the new row lands at index 2.
            FieldsArea.Children.Insert(FieldsArea.Children.Count - 1, filterControl);
		}

        private void WBWebServiceClient_RetrievedLookupChildNodes(object sender, WBWebResponse_LookupNodesRetrievedEventArgs e)
        {
            // The event belongs to WBWebServiceClient rather than to this form, so the flag and
            // the unsubscribe let only the first raise reach this form.
            if (!_treeNodesRetrieved)
            {
                _treeNodesRetrieved = true; 
                WBWebServiceClient.RetrievedLookupChildNodes -= new EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs>(WBWebServiceClient_RetrievedLookupChildNodes);
                if (e.ChildTreeNodes != null && e.ChildTreeNodes.Count > 0)
                {
                    foreach (WBTreeNode currNode in e.ChildTreeNodes)
                    {
                        // A node is kept when its Type equals one of the allowed type names
                        // converted to WBTreeNodeType.
                        if (_allowedChildTypes != null)
                        {
                            for (int j = 0; j < _allowedChildTypes.Length; j++)
                            {
                                if (currNode.Type == (WBTreeNodeType)WBHelper.TypeFromString(_allowedChildTypes[j], true, typeof(WBTreeNodeType)))
                                {
                                    _treeNodeCollection.Add(currNode);
                                }
                            }
                        }
                    }

                    // One empty row is added whenever the response held at least one node, whether
                    // or not any node matched the allowed types.
                    this.addNewItem_MouseLeftButtonDown(null, null);
                }

                // Stored conditions replace the current rows: the helper decodes the path, cuts
                // each node's bracketed condition text, then parses it into field, condition type
                // and value.
                if (_lookupMeta.Path != null && _lookupMeta.Path != "")
                {
                    // WBLookupPathHelper keeps its state in static properties, so Path must be set
                    // before RetrieveNodesFromPathString, and that must run before
                    // ReadLookupConditions.
                    WBLookupPathHelper.Path = _lookupMeta.Path;
                    WBLookupPathHelper.RetrieveNodesFromPathString();
                    WBLookupPathHelper.ReadLookupConditions();

                    if (WBLookupPathHelper.Conditions != null && WBLookupPathHelper.Conditions.Count > 0)
                    {
                        // criar itens
                        List<WBFilterControl> controlsToRemove = new List<WBFilterControl>();
                        // Rows are collected first and removed afterwards, so Children is not
                        // changed while it is being enumerated.
                        foreach (object child in FieldsArea.Children)
                        {
                            if (child is WBFilterControl)
                            {
                                controlsToRemove.Add((WBFilterControl)child);
                            }
                        }

                        foreach (WBFilterControl currControlToRemove in controlsToRemove)
                        {
                            FieldsArea.Children.Remove(currControlToRemove);
                        }

                        // Conditions come out in the reverse of display order, so they are
                        // inserted from last to first before the new-condition control: parsed C,
                        // B, A are inserted as A, then B, then C, giving rows A, B, C.
                        for (int i = WBLookupPathHelper.Conditions.Count - 1; i >= 0; i--)
                        {
                            WBLookupConditionHelper lch = WBLookupPathHelper.Conditions[i];
                            WBFilterControl filterControl = new WBFilterControl(this, lch.FieldInternalName,
                                                                                lch.ConditionType,
                                                                                lch.Value);
                            FieldsArea.Children.Insert(FieldsArea.Children.Count - 1, filterControl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the condition string from the rows, stores it encoded in the meta, sets a display
        /// name, adds the meta to WBWorkflowManager.LookupMetaCollection when its GUID is new, and
        /// asks the parameter edit form to reset its other controls.
        /// </summary>
        public void Save()
		{
            string paramCondPath = "";
            int i = 0;

            // The constructor sets SelectedIndex, so an item is selected here; the AND marker is
            // kept for any Tag other than Or.
            WBLookupConditionLogicalOperator operatorElected = (WBLookupConditionLogicalOperator)((ComboBoxItem)OperatorField.SelectedItem).Tag;
            string operatorString = WBGlobals.AND_OPERATOR_ENCODED_CHAR;
            
            switch (operatorElected)
            {
                case WBLookupConditionLogicalOperator.And:
                    operatorString = WBGlobals.AND_OPERATOR_ENCODED_CHAR;
                    break;
                case WBLookupConditionLogicalOperator.Or:
                    operatorString = WBGlobals.OR_OPERATOR_ENCODED_CHAR;
                    break;
            }

            // Each row's value is put in front of the string, and from the third row on the
            // existing string is wrapped in parentheses first. Rows A, B, C give A, then B op A,
            // then C op (B op A).
            foreach (object child in FieldsArea.Children)
            {
                if (child is WBFilterControl)
                {
                    if (i >= 2)
                    {
                        paramCondPath = "(" + paramCondPath + ")";
                    }
                    if (i > 0)
                    {
                        paramCondPath = " " + operatorString + " " + paramCondPath;
                    }

                    WBFilterControl fc = (child as WBFilterControl);
                    paramCondPath = fc.GetValue() + paramCondPath;
                    i++;
                }
            }

            // Encoding turns the markers into &amp;and; and similar, which is why the constructor
            // searches for the encoded form.
            _lookupMeta.Path = System.Windows.Browser.HttpUtility.HtmlEncode(paramCondPath);
            _lookupMeta.IsReady = true;

            // A blank or whitespace-only name falls back to the default filter name; otherwise the
            // trimmed text is kept.
            if (NameField.Text != null && NameField.Text.Trim() != "")
            {
                _lookupMeta.DisplayName = NameField.Text.Trim();
            }
            else
            {
                _lookupMeta.DisplayName = WBInterfaceCultureVariables.WBICVDefaultObjectNames.FilterName;
            }

            // A meta whose GUID is not yet in LookupMetaCollection is added to it, so a new filter
            // is registered on its first save.
            WBLookupMeta lookupNotUpdated = WBWorkflowManager.LookupMetaCollection.FindLookup(_lookupMeta.GUID);
            if (lookupNotUpdated == null)
            {
                WBWorkflowManager.LookupMetaCollection.Add(_lookupMeta);
            }
            else
            {
                lookupNotUpdated = _lookupMeta;
            }

            if (_lookupMeta.ActivityParameterEditForm != null)
            {
                _lookupMeta.ActivityParameterEditForm.ResetOtherControls();
            }
        }

		/// <summary>
		/// Parser for a stored lookup path. All its members are static, so its state is shared by
		/// every form and is overwritten by each parse.
		/// </summary>
		private struct WBLookupPathHelper
		{
			public static string Path { get; set; }
            public static string[] PathNodes { get; set; }
            public static int CurrentNode { get; set; }
            public static WBTreeLeafControl CurrentTreeLeafControl { get; set; }
            public static WBTreeControl TreeControl { get;set; }
            public static Dictionary<string, string> ConditionsStrings { get; set; }
            public static List<WBLookupConditionHelper> Conditions { get; set; }
            public static WBBoxFunctionsAttributeCollection FunctionAttributes { get; set; }
            public static bool Handled;

            public static void RetrieveNodesFromPathString()
            {
                // Occurrences of the operator markers are swapped for the placeholders *and: and
                // *or: before HtmlDecode and swapped back afterwards, so decoding does not touch
                // them.
                Path = Path.Replace(WBGlobals.AND_OPERATOR_ENCODED_CHAR, "*and:");
                Path = Path.Replace(WBGlobals.OR_OPERATOR_ENCODED_CHAR, "*or:");
                Path = System.Windows.Browser.HttpUtility.HtmlDecode(Path);
                Path = Path.Replace("*and:", WBGlobals.AND_OPERATOR_ENCODED_CHAR);
                Path = Path.Replace("*or:", WBGlobals.OR_OPERATOR_ENCODED_CHAR);
                // The path is split into nodes at '/'; a node with no parentheses adds nothing to
                // ConditionsStrings.
                PathNodes = Path.Split(new char[] { '/' });
                ConditionsStrings = new Dictionary<string, string>();

                for (int i = 0; i < PathNodes.Length; i++)
                {
                    // Searched right to left, the greedy pattern spans from the first '(' to the
                    // last ')' of the node. That span and anything after it become the condition,
                    // and the text before it becomes the key: for items(a)(b)x the key is items
                    // and the condition is (a)(b)x.
                    Match m1 = Regex.Match(PathNodes[i], @"\(.*\)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);

                    if (m1.Success)
                    {
                        string condition = PathNodes[i].Substring(m1.Index, PathNodes[i].Length - m1.Index);
                        PathNodes[i] = PathNodes[i].Remove(m1.Index, PathNodes[i].Length - m1.Index);
                        // Keys must differ, since Dictionary.Add throws ArgumentException when two
                        // nodes leave the same text before their condition.
                        ConditionsStrings.Add(PathNodes[i], condition);
                    }
                }
            }

            private static string CleanUpString(string value)
            {
                bool cleaned = false;
                bool noDotBracket = false;
                bool noOpenParen = false;
                bool noCloseBracket = false;
                bool noCloseParen = false;
                bool noAt = false;

                // The empty string and "[.]" are returned unchanged, which also ends the
                // recursion.
                if (value != "" && value != "[.]")
                {
                    if (value.IndexOf("[.") == 0)
                    {
                        value = value.Remove(0, 2);
                    }
                    else
                    {
                        noDotBracket = true;
                    }
                    if (value.IndexOf("(") == 0)
                    {
                        value = value.Remove(0, 1);
                    }
                    else
                    {
                        noOpenParen = true;
                    }
                    // Only the first ']' is compared with the end, so a value with an earlier ']'
                    // keeps its trailing bracket.
                    if (value.IndexOf("]") == value.Length - 1)
                    {
                        value = value.Remove(value.Length - 1, 1);
                    }
                    else
                    {
                        noCloseBracket = true;
                    }
                    if (value.LastIndexOf(")") == value.Length - 1)
                    {
                        value = value.Remove(value.Length - 1, 1);
                    }
                    else
                    {
                        noCloseParen = true;
                    }
                    if (value.IndexOf("@") == 0)
                    {
                        value = value.Remove(0, 1);
                    }
                    else
                    {
                        noAt = true;
                    }
                }

                if (noCloseParen && noCloseBracket && noOpenParen && noAt && noDotBracket)
                {
                    cleaned = true;
                }

                if (!cleaned && value != "" && value != "[.]")
                {
                    value = CleanUpString(value);
                }

                return value;
            }

            /// <summary>
            /// Fills Conditions from ConditionsStrings, which RetrieveNodesFromPathString must
            /// already have created.
            /// </summary>
            public static void ReadLookupConditions()
            {
                Conditions = new List<WBLookupConditionHelper>();
                if (ConditionsStrings.Count > 0)
                {
                    foreach (string key in ConditionsStrings.Keys)
                    {
                        string my_str = "", my_str1 = "";
                        my_str = " &and; ";
                        my_str1 = " &or; ";
                        string[] stringSeparators = new string[] { my_str, my_str1 };

                        // The split uses " &and; " and " &or; " with their spaces, so C &and; (B
                        // &and; A) gives the pieces C, (B and A), with parentheses left for
                        // CleanUpString to remove.
                        string[] conditions = ConditionsStrings[key].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

                        string choosenTag;
                        for (int i = 0; i < conditions.Length; i++)
                        {
                            conditions[i] = conditions[i].Trim();

                            // Pieces that are empty or only "[.]" after trimming are skipped.
                            if (conditions[i] != "" && conditions[i] != "[.]")
                            {
                                conditions[i] = CleanUpString(conditions[i]);

                                WBLookupConditionHelper lcc = new WBLookupConditionHelper();

                                // verificar qual a TAG (GreaterOrEquals, LesserOrEquals, NotEquals, LesserThan, GreaterThan, Equals)
                                string defaultTag = "=";
                                choosenTag = defaultTag;
                                // The first three operator strings are alternatives that are tried
                                // before a character class built from the last three. At any one
                                // position those three win, and the class treats each character of
                                // the last three strings as an operator of its own.
                                string regTags = WBExtensionMethods.GetStringValue(WBLookupConditionType.GreaterOrEquals) + "|" +
                                                 WBExtensionMethods.GetStringValue(WBLookupConditionType.LesserOrEquals) + "|" +
                                                 WBExtensionMethods.GetStringValue(WBLookupConditionType.NotEquals) + "|[" +
                                                 WBExtensionMethods.GetStringValue(WBLookupConditionType.LesserThan) +
                                                 WBExtensionMethods.GetStringValue(WBLookupConditionType.GreaterThan) +
                                                 WBExtensionMethods.GetStringValue(WBLookupConditionType.Equals) + "]";

                                // The leftmost match splits the piece; a piece with no operator
                                // adds no condition.
                                Match m1 = Regex.Match(conditions[i], regTags);
                                if (m1.Success)
                                {
                                    // encontrar a TAG...
                                    choosenTag = m1.Value;

                                    // Obter o nome do campo (parteEsquerda)
                                    // Obter o valor do campo (parteDireita)
                                    string[] values = new string[] { "", "" };
                                    // For Title='x' with '=' matched at index 5, the field name is
                                    // Title and the raw value is 'x' with its quotes.
                                    values[0] = conditions[i].Substring(0, m1.Index);
                                    values[1] = conditions[i].Substring(m1.Index + m1.Length);

                                    // One leading and one trailing single quote are removed, so
                                    // 'x' becomes x. The length check covers a value that was only
                                    // a lone quote, which is empty after the first removal.
                                    if (values[1].IndexOf("'") == 0)
                                    {
                                        values[1] = values[1].Remove(0, 1);
                                    }
                                    if (values[1].Length > 0 && values[1].IndexOf("'") == values[1].Length - 1)
                                    {
                                        values[1] = values[1].Remove(values[1].Length - 1, 1);
                                    }



                                    lcc.FieldInternalName = values[0];
                                    lcc.ConditionType = WBHelper.GetLookupConditionTypeByAttribute(choosenTag);
                                    // The matched text picks the condition type, and the value is
                                    // decoded by WBHelper.DecodeLookupStringValue and then by
                                    // HtmlDecode.
                                    lcc.Value = System.Windows.Browser.HttpUtility.HtmlDecode(WBHelper.DecodeLookupStringValue(values[1]));

                                    Conditions.Add(lcc);
                                }

                                
                            }
                        }
                    }
                }
            }
		}
	}
}
