/*
 * Shows the allowed and denied actors for one action on one list field, and lets the user edit
 * them in a permissions window. The constructor converts the field permissions into a working
 * collection, and the window edits that collection. Pressing Ok clears the field permissions,
 * merges the working collection back for this field and action, and rebuilds both name lists.
 * Cancel leaves the field permissions untouched. _currentPermissionsWindow holds the open window
 * from the click until its button event, and PopulateLists consults it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace WBDesignerProto4
{
    public partial class WBFieldActionPermissionsControl : UserControl
    {
        public WBFieldActionPermissionsControl(WBFieldPermissionMetaCollection permissions, WBListField field, WBListFieldActionType actionType, WBFieldPermissionsControl parentControl)
        {
            InitializeComponent();

            _listField = field;
            _actionType = actionType;
            _parentControl = parentControl;

            this.FieldPermissions = permissions;

            this.ActionName.Text = WBHelper.GetDisplayNameFromEnumType(actionType);

            this.AllowLabel.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowLabel;
            this.DenyLabel.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.DenyLabel;

            // The window edits this working collection rather than FieldPermissions, so changes
            // reach FieldPermissions only through the Ok branch of the button handler.
            _permissionMetaCollection = this.FieldPermissions.ToPermissionMetaCollection();
            PopulateLists();
        }


        public WBFieldPermissionMetaCollection FieldPermissions { get; set; }

        private WBFieldPermissionsControl _parentControl;
        public WBFieldPermissionsControl ParentControl
        {
            get
            {
                return _parentControl;
            }
        }
        private WBListField _listField;
        public WBListField ListField
        {
            get
            {
                return _listField;
            }
        }
        private WBListFieldActionType _actionType;


        private WBPermissionMetaCollection _permissionMetaCollection;

        private void PopulateLists()
        {
            // Joins actor names per permission type with ";  " (a semicolon and two spaces), so
            // allowed actors A and B give "A;  B". Permission types other than Allow and Deny are
            // not shown.
            string allowNames = "";
            string denyNames = "";

            string curActorName;
            foreach (WBFieldPermissionMeta curPermission in this.FieldPermissions)
            {
                curActorName = curPermission.ActorName;

                switch (curPermission.PermissionType)
                {
                    case WBPermissionType.Allow:
                        if (allowNames == "") allowNames = curActorName;
                        else
                            allowNames = allowNames + ";  " + curActorName;

                        break;
                    case WBPermissionType.Deny:

                        if (denyNames == "") denyNames = curActorName;
                        else
                            denyNames = denyNames + ";  " + curActorName;
                        break;
                }
            }

            this.txtUsers.Text = allowNames;
            this.txtUsers2.Text = denyNames;

            // This check runs only while a permissions window is still referenced, which is the Ok
            // path, because the handler clears the reference afterwards. If that window's form has
            // AllowSelected false, the allow list text is replaced by the allow-all text.
            if (_currentPermissionsWindow!=null &&
                (_currentPermissionsWindow.WindowContent != null && 
                (!(_currentPermissionsWindow.WindowContent as WBPermissionsForm).AllowSelected)))
                this.txtUsers.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowAllText;
        }

        private WBWindow _currentPermissionsWindow;

        private void ClearLists()
        {
            this.txtUsers.Text = "";
            this.txtUsers2.Text = "";
        }

        private void _permissionsWindow_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
        {
            WBWindowButtonType buttonType = e.ClickedButton;

            switch (buttonType)
            {
                case WBWindowButtonType.Ok:
                    this.FieldPermissions.Clear();
                    this.FieldPermissions.MergeWith(_permissionMetaCollection, _listField, _actionType);
                    ClearLists();
                    PopulateLists();
                    break;
                case WBWindowButtonType.Cancel:
                    break;
            }

            // The reference is cleared after either button, so later PopulateLists calls no longer
            // see the closed window.
            _currentPermissionsWindow = null;
        }
        private void txtUsers_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a permissions window over the working collection, parented to the host window
            // of the parent control's own parent. The window is added to the root page's windows
            // plane before the button handler is attached.
            WBWindow permissionsWindow = new WBWindow(new WBWindowMetaDescription()
            {
                DependencyObject = this._permissionMetaCollection,
                ContentType = WBWindowContentType.PermissionsForm,
                Height = -1,
                Width = -1,
                Title = WBInterfaceCultureVariables.WBICVPermissionsEditForm.WindowName
            }, true, this._parentControl.ParentControl.HostWindow);

            // Opening again before a button is clicked replaces this reference, so PopulateLists
            // checks only the newest window.
            _currentPermissionsWindow = permissionsWindow;

            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(permissionsWindow);
            permissionsWindow.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(_permissionsWindow_ClickedButton);
        }

        private void txtUsers2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same as the allow list handler: clicking the deny text opens the same permissions
            // window over the same working collection.
            WBWindow permissionsWindow = new WBWindow(new WBWindowMetaDescription()
            {
                DependencyObject = this._permissionMetaCollection,
                ContentType = WBWindowContentType.PermissionsForm,
                Height = -1,
                Width = -1,
                Title = WBInterfaceCultureVariables.WBICVPermissionsEditForm.WindowName
            }, true, this._parentControl.ParentControl.HostWindow);

            _currentPermissionsWindow = permissionsWindow;

            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(permissionsWindow);
            permissionsWindow.ClickedButton += new EventHandler<WBWindowButtonClickedEventArgs>(_permissionsWindow_ClickedButton);
        }
    }
}
