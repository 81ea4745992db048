/*
 * Edits the workflow's name, description and start options held in
 * WBWorkflowManager.WorkflowProperties. The constructor puts the localized captions and the
 * current values into the controls. Save reads the controls back, rebuilds the start options as a
 * flag set and updates the designer's heading. The three check boxes map one-to-one to the Manual,
 * OnNewItem and OnItemChanged flags.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    /// <summary>
    /// The form of the workflow's own properties: name, description and how it starts.
    /// </summary>
    public partial class WBWorkflowPropertiesForm : UserControl
    {
        /// <summary>
        /// Fills the fields from WBWorkflowManager.WorkflowProperties; nothing is written back
        /// until Save is called.
        /// </summary>
        public WBWorkflowPropertiesForm()
        {
            InitializeComponent();

            WBWorkflowProperties properties = WBWorkflowManager.WorkflowProperties;

            NameLabel.Text = WBInterfaceCultureVariables.WBICVWorkflowProperties.NameLabel;
            DescriptionLabel.Text = WBInterfaceCultureVariables.WBICVWorkflowProperties.DescriptionLabel;
            InitiationMethodLabel.Text = WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethodLabel;
            StartManuallyField.Content = WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethod_ManualLabel;
            StartOnCreateField.Content = WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethod_OnNewItemLabel;
            StartOnChangeField.Content = WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethod_OnItemChangedLabel;

            NameField.Text = properties.WorkflowName;
            DescriptionField.Text = properties.WorkflowDescription;
            // Each box tests its own bit. Manual | OnItemChanged checks the first and third boxes
            // and leaves the second clear.
            StartManuallyField.IsChecked = (properties.InitiationMethod & WBWorkflowInitiationMethod.Manual) == WBWorkflowInitiationMethod.Manual;
            StartOnCreateField.IsChecked = (properties.InitiationMethod & WBWorkflowInitiationMethod.OnNewItem) == WBWorkflowInitiationMethod.OnNewItem;
            StartOnChangeField.IsChecked = (properties.InitiationMethod & WBWorkflowInitiationMethod.OnItemChanged) == WBWorkflowInitiationMethod.OnItemChanged;
        }

        /// <summary>
        /// Writes the fields into WBWorkflowManager.WorkflowProperties and shows the new name in
        /// the designer's heading.
        /// </summary>
        public void Save()
        {
            WBWorkflowProperties properties = WBWorkflowManager.WorkflowProperties;

            properties.WorkflowName = NameField.Text;
            properties.WorkflowDescription = DescriptionField.Text;

            // Starts from None and ORs in one flag per checked box; with no box checked the
            // workflow gets None.
            WBWorkflowInitiationMethod initiationMethod = WBWorkflowInitiationMethod.None;
            // IsChecked is a nullable bool; "== true" treats both unchecked and null as off.
            if (StartManuallyField.IsChecked == true)
            {
                initiationMethod |= WBWorkflowInitiationMethod.Manual;
            }
            if (StartOnCreateField.IsChecked == true)
            {
                initiationMethod |= WBWorkflowInitiationMethod.OnNewItem;
            }
            if (StartOnChangeField.IsChecked == true)
            {
                initiationMethod |= WBWorkflowInitiationMethod.OnItemChanged;
            }
            properties.InitiationMethod = initiationMethod;

            // The heading is refreshed only here, so it shows the name as saved, not the field's
            // text while editing.
            WBObjectManager.wbDesigner.wbDesignerHeadingControl.WorkflowName = properties.WorkflowName;
        }
    }
}
