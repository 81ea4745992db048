using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// This control contains a WBFieldPermissionsForm
    /// </summary>
    public partial class WBFieldPermissionsForm : UserControl
    {
        #region Private Variables
        private WBWindow                            _hostWindow;
        private WBFieldPermissionMetaCollection     _fieldPermissions;
        private WBFieldPermissionMetaCollection     _workFieldPermissions;
        private WBListFieldCollection               _fields;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the window on which this form is being displayed.
        /// </summary>
        public WBWindow HostWindow { get { return _hostWindow; } }
        #endregion

        #region Methods

        #region Constructor
        /// <summary>
        /// Constructor for WBFieldPermissionsForm
        /// </summary>
        /// <param name="fieldPermissions">Field permissions</param>
        public WBFieldPermissionsForm(WBFieldPermissionMetaCollection fieldPermissions, WBWindow hostWindow)
        {
            InitializeComponent();
            _hostWindow = hostWindow;
            _fieldPermissions = fieldPermissions;
            // Edits are made on a clone, so the caller's collection changes only when Save runs.
            _workFieldPermissions = fieldPermissions.Clone();
            // Fields come from the shared list field collection; if it is null, no field controls
            // are built.
            _fields = WBWorkflowManager.SharePointListFieldCollection;
            GenerateFields();
        }
        #endregion

        #region Save
        /// <summary>
        /// Saves form fields into form class fields.
        /// </summary>
        public void Save()
        {
            // The full set is collected before the caller's collection is cleared, so a failure
            // while collecting leaves it unchanged.
            // With no shared field collection no controls were built, so nothing is saved.
            if (_fields == null)
            {
                return;
            }
            WBFieldPermissionMetaCollection tempPermissions = new WBFieldPermissionMetaCollection();
            foreach (UIElement ctrl in FieldsStack.Children)
            {
                // Every child of FieldsStack is taken to be a WBFieldPermissionsControl;
                // GenerateFields only adds that type.
                WBFieldPermissionsControl fieldControl = ctrl as WBFieldPermissionsControl;
                foreach (WBFieldActionPermissionsControl actioncontrol in fieldControl.ChildControls)
                {
                    tempPermissions.AddRange(actioncontrol.FieldPermissions);
                }
            }
            // Permissions for fields that have no control on this form are kept as they are.
            WBFieldPermissionMetaCollection keptPermissions = new WBFieldPermissionMetaCollection();
            keptPermissions.AddRange(_fieldPermissions);
            foreach (WBListField field in _fields)
            {
                foreach (var shown in _fieldPermissions.GetPermissionsForField(field.FieldInternalName))
                {
                    keptPermissions.Remove(shown);
                }
            }
            // The caller's collection is cleared and refilled in place, so other holders of it see
            // the saved permissions.
            _fieldPermissions.Clear();
            _fieldPermissions.AddRange(keptPermissions);
            _fieldPermissions.AddRange(tempPermissions);
        }
        #endregion

        #region GenerateFields
        private void GenerateFields()
        {
            if (_fields != null)
            {
                // add fields list with forms
                foreach (WBListField field in _fields)
                {
                    // add permissions for field to field control
                    WBFieldPermissionMetaCollection fld = _workFieldPermissions.GetPermissionsForField(field.FieldInternalName);
                    WBFieldPermissionsControl tempFieldControl = new WBFieldPermissionsControl(fld, field, this);
                    FieldsStack.Children.Add(tempFieldControl);
                    // The stack height starts at zero and grows by each control's height so the
                    // scroll viewer can scroll the whole list.
                    FieldsStack.Height += tempFieldControl.ControlHeight;
                }
                // if theres only one column, resize the form
                if (_fields.Count < 2)
                {
                    scrollViewPermissions.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    scrollViewPermissions.Height = 220;
                    scrollViewPermissions.VerticalAlignment = VerticalAlignment.Center;
                    this.Height = 230;
                }
            }
        }
        #endregion
        #endregion
    }
}
