/*
 * Edits one lookup condition row: a field picked from the selected tree leaf, a comparison
 * operator and a value, which GetCondition turns into a bracketed condition string. Both
 * constructors fill the operator list in a fixed order and then call RegenerateControl, which
 * rebuilds the field list from the leaf's search type. The second constructor then restores a
 * saved condition into those lists. The delete icon hands the row to the parent form for removal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class WBLookupConditionControl : UserControl
	{
		private WBTreeLeafControl _selectedLeaf;

		public WBLookupConditionControl(WBTreeLeafControl selectedLeaf)
		{
			InitializeComponent();
			_selectedLeaf = selectedLeaf;

			DeleteConditionIcon.deletePath.Fill = new SolidColorBrush(Colors.Black);
			ConditionList.Items.Clear();
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
			ConditionList.SelectedIndex = 0;
			RegenerateControl(_selectedLeaf);
			DeleteConditionIcon.MouseLeftButtonDown += new MouseButtonEventHandler(DeleteConditionIcon_MouseLeftButtonDown);
		}

		public WBLookupConditionControl(WBTreeLeafControl selectedLeaf, WBLookupConditionHelper lookupConditionHelper)
		{
			InitializeComponent();
			_selectedLeaf = selectedLeaf;

			DeleteConditionIcon.deletePath.Fill = new SolidColorBrush(Colors.Black);
			ConditionList.Items.Clear();
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
			ConditionList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));
			ConditionList.SelectedIndex = 0;
			// The field list must be filled here before the saved field can be matched against it
			// below.
			RegenerateControl(_selectedLeaf);
			// Operator items carry no Tag, so they are matched on their displayed text. The loop
			// does not stop at a match, so the last equal item wins, and with no match the first
			// operator stays selected.
			foreach (ComboBoxItem item in ConditionList.Items)
			{
				if ((item.Content).ToString() == lookupConditionHelper.ConditionType.GetStringValue())
				{
					ConditionList.SelectedItem = item;
				}
			}
			// Fields are matched on the internal name stored in Tag; with no match the first field
			// chosen by RegenerateControl stays selected.
			foreach (ComboBoxItem item in SearchableObjects.Items)
			{
				if (item.Tag.ToString() == lookupConditionHelper.FieldInternalName)
				{
					SearchableObjects.SelectedItem = item;
				}
			}
			ConditionValue.InternalText = lookupConditionHelper.Value;
			DeleteConditionIcon.MouseLeftButtonDown += new MouseButtonEventHandler(DeleteConditionIcon_MouseLeftButtonDown);
		}


		/// <summary>
		/// The row does not remove itself; the form reached through the leaf's parent tree control
		/// does that.
		/// </summary>
		private void DeleteConditionIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			_selectedLeaf.TreeLeafMeta.ParentTreeControl.ParentForm.DeleteCondition(this);
		}

		/// <summary>
		/// A null leaf only empties the field list and leaves visibility as it was; a search type
		/// with no case here also keeps the current visibility.
		/// </summary>
		public void RegenerateControl(WBTreeLeafControl selectedLeaf)
		{
			_selectedLeaf = selectedLeaf;
			SearchableObjects.Items.Clear();
			this.UpdateLayout();

			if (selectedLeaf != null)
			{
				switch (selectedLeaf.TreeLeafMeta.treeNode.SearchType)
				{
					case WBSearchType.None:
						this.Visibility = Visibility.Collapsed;
						break;

					// For a field leaf, the choices are the field-type leaves among its parent
					// leaf's children; for any other leaf type the list stays empty, yet the row
					// is still shown.
					case WBSearchType.Child:

						if (selectedLeaf.TreeLeafMeta.treeNode.Type == WBTreeNodeType.ListItemField)
						{
							foreach (WBTreeLeafMeta leafMeta in selectedLeaf.ParentTreeLeafControl.TreeLeafMeta.ChildLeafs)
							{
								if (leafMeta.treeNode.Type == WBTreeNodeType.ListItemField)
								{
									ComboBoxItem item = new ComboBoxItem();
									item.Content = leafMeta.Title;
									item.Tag = leafMeta.treeNode.InternalName;
									item.DataContext = leafMeta.treeNode;
									SearchableObjects.Items.Add(item);
								}
							}
						}
						this.Visibility = Visibility.Visible;
						break;

					// Here the choices come from the leaf's own children, again limited to
					// field-type leaves.
					case WBSearchType.Parent:
						if (selectedLeaf.TreeLeafMeta.HasChildNodes() == true)
						{
							foreach (WBTreeLeafMeta leafMeta in selectedLeaf.TreeLeafMeta.ChildLeafs)
							{
								if (leafMeta.treeNode.Type == WBTreeNodeType.ListItemField)
								{
									ComboBoxItem item = new ComboBoxItem();
									item.Content = leafMeta.Title;
									item.Tag = leafMeta.treeNode.InternalName;
									item.DataContext = leafMeta.treeNode;
									SearchableObjects.Items.Add(item);
								}
							}
						}
						this.Visibility = Visibility.Visible;
						break;
				}
				this.UpdateLayout();
				// Preselecting the first field keeps GetCondition from returning an empty string
				// whenever fields exist.
				if (SearchableObjects.Items != null && SearchableObjects.Items.Count > 0)
				{
					SearchableObjects.SelectedIndex = 0;
				}
				this.UpdateLayout();
			}
		}

		public string GetCondition()
		{
			string result = "";
			string valueParam = "";
			// With an empty field list nothing is selected, and the condition is left out.
			if (SearchableObjects.SelectedItem == null)
			{
				return result;
			}
			// The chosen field's own type decides whether its value is quoted.
			WBTreeNode field = (WBTreeNode)((ComboBoxItem)SearchableObjects.SelectedItem).DataContext;
			if (field.ValueType == WBValueType.DateTime ||
				field.ValueType == WBValueType.String ||
				field.ValueType == WBValueType.Guid)
			{
				valueParam = "'";
			}
			// Take Tag Title, operator text X and value abc on a String field: they give
			// (@TitleX'abc'), assuming both encoders leave abc unchanged. A field of any other
			// value type gets no quotes.
			result += "@" + ((ComboBoxItem)SearchableObjects.SelectedItem).Tag.ToString() +
					((ComboBoxItem)(ConditionList.SelectedItem)).Content.ToString() + valueParam +
					System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeLookupStringValue(ConditionValue.Text)) + valueParam;
			result = "(" + result + ")";
			return result;
		}

		/// <summary>
		/// Operator items hold only the type's string value as Content, which GetCondition emits
		/// and the restoring constructor compares.
		/// </summary>
		private ComboBoxItem CreateItemWithTypeValue(WBLookupConditionType type)
		{
			ComboBoxItem item = new ComboBoxItem();
			item.Content = type.GetStringValue();
			return item;
		}

	}
}
