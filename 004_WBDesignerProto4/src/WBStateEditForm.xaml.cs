using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// The embeded window for state editing.
    /// </summary>
    public partial class WBStateEditForm : UserControl
    {
        private WBStateMeta _meta;
        private WBWindow _hostWindow;

        /// <summary>
        /// State editing constructor.
        /// </summary>
        /// <param name="meta">Meta data of a state.</param>
        /// <param name="hostWindow">A reference to the parent WBWindow.</param>
        public WBStateEditForm(WBStateMeta meta, WBWindow hostWindow)
        {
            InitializeComponent();

            this._meta = meta;
            this._hostWindow = hostWindow;

            //Loads labels from ICV. 
            NameLabel.Text = WBInterfaceCultureVariables.WBICVStateEditForm.NameLabel;
            DescriptionLabel.Text = WBInterfaceCultureVariables.WBICVStateEditForm.DescriptionLabel;

            //Function sets data from meta.
            NameField.Text = meta.StateName != null ? meta.StateName : "";
            DescriptionField.Text = meta.Description != null ? meta.Description : "";
            this.ColorSchema = meta.ColorSchema;
            // The form edits a clone, so cancelling leaves the stored permissions untouched until
            // Save copies the clone back.
            this.FieldPermissions = meta.FieldPermissions.Clone();

            //Sets permission button.
            FieldPermissionsButton.Caption.Text = WBInterfaceCultureVariables.WBICVStateEditForm.FieldPermissionsButton;
            FieldPermissionsButton.IconArea.Children.Add(new WBButtonIconPermissions());
            FieldPermissionsButton.CaptionWithoutIcon.Visibility = Visibility.Collapsed;

            //Adds a state color selector.
            WBStateColorSelector colorSelector = new WBStateColorSelector(this);
            ColorSelectorArea.Children.Add(colorSelector);
        }

        /// <summary>
        /// State color schema.
        /// </summary>
        public WBStateColorSchema ColorSchema { get; set; }

        /// <summary>
        /// State field permission collection.
        /// </summary>
        public WBFieldPermissionMetaCollection FieldPermissions { get; set; }

        /// <summary>
        /// Saves the form data.
        /// </summary>
        public void Save()
        {
            // Without meta there is nothing to write to, and Save then does nothing.
            if (this._meta != null)
            {
                // Permissions are re-stamped with this state's GUID before being handed over, so
                // every entry points at the state it is saved into.
                foreach (WBFieldPermissionMeta p in FieldPermissions)
                    p.StateGUID = this._meta.GUID;

                this._meta.StateName = NameField.Text;
                this._meta.Description = DescriptionField.Text;
                this._meta.ColorSchema = this.ColorSchema;
                this._meta.FieldPermissions = this.FieldPermissions;
                // Runs last so the state control redraws from the values already written above.
                this._meta.ParentStateControl.UpdateControl();
            }         
        }
        
        #region EVENTS
        private void FieldPermissionsButton_Click(object sender, MouseButtonEventArgs e)
        {
            //Prepares state field permissions form.
            WBWindowMetaDescription metaDescr = new WBWindowMetaDescription();
            metaDescr.ContentType = WBWindowContentType.FieldPermissionsForm;
            metaDescr.Title = _meta.StateName + " - " + WBInterfaceCultureVariables.WBICVPermissionsEditForm.WindowName;
            // The permissions window gets this form's working copy, so its edits reach the meta
            // only when this form saves.
            metaDescr.DependencyObject = FieldPermissions; //Replaces field permission collection with current one - before saving.
            metaDescr.PositionX = 120;
            metaDescr.PositionY = 200;
            // Width and height of -1 are passed on to WBWindow as they stand.
            metaDescr.Width = -1;
            metaDescr.Height = -1;

            WBWindow newWindow = new WBWindow(metaDescr, true, _hostWindow);
            
            Page page = (Page)Application.Current.RootVisual;
            page.WindowsPlane.Children.Add(newWindow);
            // Starts fully transparent after being added to the plane, so ShowWindow can bring it
            // into view.
            newWindow.Opacity = 0;

            newWindow.ShowWindow();

            // Marks the click handled so it does not bubble further up.
            e.Handled = true;
        }
        #endregion
    }
}
