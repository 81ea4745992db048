/*
 * Edit form for a workflow parameter. The constructor fills the localized labels and the name and
 * description fields from the metadata, builds the type combo box, and selects the item that
 * matches the parameter's current type. Save writes the edited name, description and chosen type
 * back into the same metadata object and clears its IsEdited flag. The form keeps a reference to
 * the caller's metadata object, so Save changes that object directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBWorkflowParameterForm : UserControl
    {
        WBWorkflowParameterMeta _parameterMeta;

        public WBWorkflowParameterForm(WBWorkflowParameterMeta parameterMeta, WBWindow hostWindow)
        {
            InitializeComponent();

            _parameterMeta = parameterMeta;
            NameLabel.Text = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.NameLabel;
            NameField.Text = parameterMeta.ParameterName;
            DescriptionLabel.Text = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.DescriptionLabel;
            DescriptionField.Text = parameterMeta.ParameterDescription;
            TypeLabel.Text = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.TypeLabel;
            
            // Each item shows localized text and stores the WBValueType name as its Tag string.
            // Save parses the Tag back into the enum, so every Tag must stay a valid WBValueType
            // name.
            ComboBoxItem combonItemString = new ComboBoxItem();
            combonItemString.Content = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeString;
            combonItemString.Tag = WBValueType.String.ToString();
            TypeList.Items.Add(combonItemString);

            ComboBoxItem combonItemInt = new ComboBoxItem();
            combonItemInt.Content = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeInt;
            combonItemInt.Tag = WBValueType.Int.ToString();
            TypeList.Items.Add(combonItemInt);

            ComboBoxItem combonItemRealNumber = new ComboBoxItem();
            combonItemRealNumber.Content = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeReal;
            combonItemRealNumber.Tag = WBValueType.Double.ToString();
            TypeList.Items.Add(combonItemRealNumber);

            ComboBoxItem combonItemBool = new ComboBoxItem();
            combonItemBool.Content = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeBool;
            combonItemBool.Tag = WBValueType.Bool.ToString();
            TypeList.Items.Add(combonItemBool);

            ComboBoxItem combonItemTime = new ComboBoxItem();
            combonItemTime.Content = WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeDateTime;
            combonItemTime.Tag = WBValueType.DateTime.ToString();
            TypeList.Items.Add(combonItemTime);

            // Preselects the first item, String, as the fallback when the parameter's type matches
            // none of the five Tags.
            TypeList.SelectedIndex = 0;

            // Enum names are compared as strings; if several items matched, the last one would
            // win, but each Tag here is distinct.
            foreach (ComboBoxItem item in TypeList.Items)
            {
                if (_parameterMeta.Type.ToString() == item.Tag.ToString())
                {
                    TypeList.SelectedItem = item;
                }
            }
        }

        public void Save()
        {
            _parameterMeta.ParameterName = NameField.Text;
            _parameterMeta.ParameterDescription = DescriptionField.Text;
            // Save clears IsEdited whether or not any value actually changed.
            _parameterMeta.IsEdited = false;

            // When nothing is selected, the parameter's existing type is left unchanged.
            if (TypeList.SelectedItem != null)
            {
                // For example, the Int item's Tag "Int" is parsed against typeof(WBValueType) and
                // yields WBValueType.Int.
                _parameterMeta.Type = (WBValueType)WBHelper.TypeFromString(((ComboBoxItem)TypeList.SelectedItem).Tag.ToString(), true, typeof(WBValueType));
            }
        }
    }
}
