/*
 * A form for editing one action's name, description, permissions and workflow parameters. The
 * constructor fills the text fields from the meta and stores the results of calling Clone on the
 * meta's permission and parameter collections in two public properties. The three buttons open
 * child windows: the parameters and permissions windows are given those properties, and the
 * activity diagram editor is given the meta itself. The meta only receives the edited name,
 * description and collections when Save runs. Save then points every permission and parameter back
 * at this action and asks the action's control to redraw.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActionEditForm : UserControl
    {
        // private fields

        WBActionMeta _meta;
        /// <summary>
        /// Passed as the third constructor argument of every WBWindow this form opens.
        /// </summary>
        WBWindow _hostWindow;

        // methods

        public WBActionEditForm(WBActionMeta meta, WBWindow hostWindow)
        {
            InitializeComponent();

            _meta = meta;
            _hostWindow = hostWindow;

            this.NameLabel.Text =
                WBInterfaceCultureVariables.WBICVActionEditForm.NameLabel;
            this.DescriptionLabel.Text = 
                WBInterfaceCultureVariables.WBICVActionEditForm.DescriptionLabel;
            // A null name or description is shown as an empty box, so Save later writes "" back
            // instead of null.
            this.NameField.Text =
                meta.ActionName == null ? "" : meta.ActionName;
            this.DescriptionField.Text =
                meta.Description == null ? "" : meta.Description;

            // Child windows work on these properties, not on the meta's own collections; the meta
            // only receives them at the end of Save.
            this.Permissions = meta.Permissions.Clone();
            this.WorkflowParameters = meta.WorkflowParameters.Clone();

            this.ParametersButton.Caption.Text =
                WBInterfaceCultureVariables.WBICVActionEditForm.ParametersButton;
            this.PermissionsButton.Caption.Text =
                WBInterfaceCultureVariables.WBICVActionEditForm.PermissionsButton;
            this.ActivitiesButton.Caption.Text =
                WBInterfaceCultureVariables.WBICVActionEditForm.ActivitiesButton;

            // these buttons show an icon together with the caption

            this.ParametersButton.CaptionWithoutIcon.Visibility = Visibility.Collapsed;
            this.PermissionsButton.CaptionWithoutIcon.Visibility = Visibility.Collapsed;
            this.ActivitiesButton.CaptionWithoutIcon.Visibility = Visibility.Collapsed;

            this.ParametersButton.IconArea.Children.Add(new WBButtonIconParameters());
            this.PermissionsButton.IconArea.Children.Add(new WBButtonIconPermissions());
            this.ActivitiesButton.IconArea.Children.Add(new WBButtonIconActivities());
        }

        // properties

        public WBPermissionMetaCollection Permissions { get; set; }
        public WBWorkflowParameterMetaCollection WorkflowParameters { get; set; }

        // methods

        public void Save()
        {
            // With no meta, Save does nothing at all, including the control refresh.
            if (_meta != null)
            {
                foreach (WBWorkflowParameterMeta wbwpm in this.WorkflowParameters)
                {
                    // just to make sure the action meta for the workflow parameters in the context of the actions is the correct one, as we are editing either a inserted action or
                    // an already existing one
                    wbwpm.AssociatedActionMeta = _meta;
                }
                // just to make sure that the associated action GUIDs of the permissions in the context of actions are the correct ones, as we are editing
                // either a inserted action or an already existing one
                foreach (WBPermissionMeta wbpm in this.Permissions)
                {
                    wbpm.ActionGUID = _meta.GUID;
                }

                _meta.ActionName = NameField.Text;
                _meta.Description = DescriptionField.Text;
                // The form's own collection objects are assigned here, not further clones.
                _meta.Permissions = this.Permissions;
                _meta.WorkflowParameters = this.WorkflowParameters;

                // Runs after every field is assigned, so the redrawn control reads the new name,
                // description and collections.
                _meta.ParentActionControl.UpdateControl();
            }
        }

        // event handling

        private void ActivitiesButton_Click(object sender, MouseButtonEventArgs e)
        {
            // The title uses the name stored in the meta, so an unsaved change in NameField does
            // not appear in it. Unlike the other two buttons, this one passes the action meta
            // itself as DependencyObject.
            WBWindow amv = new WBWindow(new WBWindowMetaDescription
                {
                    ContentType = WBWindowContentType.ActivityDiagramEditor, 
                    Height = -1, 
                    Width = -1, 
                    DependencyObject = _meta,
                    MinimalHeight = 344,
                    MinimalWidth = 416,
                    PositionX = 0,
                    PositionY = 0,
                    Title = _meta.ActionName + " - " + WBInterfaceCultureVariables.WBICVActivityDiagramForm.ActivityDiagramWindowName,
                    DisplayResizeHandle = true
                }, true, _hostWindow);

            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(amv);
            // The window is added with zero opacity before ShowWindow is called, the same order
            // the permissions button uses; the parameters button does neither step.
            amv.Opacity = 0;

            amv.ShowWindow();

            // Marking the routed mouse event handled stops it from bubbling to parent elements.
            e.Handled = true;
        }

        private void ParametersButton_Click(object sender, MouseButtonEventArgs e)
        {
            WBWindowMetaDescription wmd = new WBWindowMetaDescription();

            wmd.Height = -1;
            wmd.Width = -1;
            wmd.ContentType = WBWindowContentType.ActionWorkflowParametersForm;
            // The parameters form's Save does not edit this collection; it replaces the property
            // with a new collection.
            wmd.DependencyObject = WorkflowParameters;
            wmd.Title = _meta.ActionName + " - " + WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ActionParametersWindowName;

            WBWindow prop = new WBWindow(wmd, true, _hostWindow);
            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(prop);

            e.Handled = true;
        }

        private void PermissionsButton_Click(object sender, MouseButtonEventArgs e)
        {
            // The permissions window receives this form's Permissions object. It opens at the
            // fixed position 120, 200.
            WBWindow window = new WBWindow(new WBWindowMetaDescription
            {
                ContentType = WBWindowContentType.PermissionsForm,
                Title = _meta.ActionName + " - " + WBInterfaceCultureVariables.WBICVPermissionsEditForm.WindowName,
                DependencyObject = this.Permissions,
                PositionX = 120,
                PositionY = 200,
                Width = -1,
                Height = -1
            }, true, _hostWindow);

            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(window);
            window.Opacity = 0;

            window.ShowWindow();

            e.Handled = true;
        }
    }
}
