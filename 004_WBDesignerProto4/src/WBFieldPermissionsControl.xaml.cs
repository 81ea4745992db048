/*
 * A row of permission settings for one list field. It shows an edit sub-control in the left column
 * and a display sub-control in the right column. The row height is the taller column plus the
 * field name's height plus a fixed margin.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBFieldPermissionsControl : UserControl
    {
        // private fields

        private const double MARGIN_HEIGHT = 5.0;
        /// <summary>
        /// Set only in the constructor; the ParentControl property has no setter.
        /// </summary>
        private WBFieldPermissionsForm _parentControl = null;

        // properties

        public double ControlHeight
        {
            get;
            set;
        }
        public WBFieldPermissionsForm ParentControl
        {
            get
            {
                return _parentControl;
            }
        }
        /// <summary>
        /// A fixed pair of child controls: index 0 holds the edit control and index 1 holds the
        /// display control.
        /// </summary>
        public WBFieldActionPermissionsControl[] ChildControls = new WBFieldActionPermissionsControl[2];

        // methods

        public WBFieldPermissionsControl(WBFieldPermissionMetaCollection permissionsMeta, WBListField field, WBFieldPermissionsForm parentControl)
        {
            InitializeComponent();

            // The column and field labels are filled only when a field is given.
            if (field != null)
            {
                this.ColumnName.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.ColumnNameLabel + ": ";
                this.FieldName.Text = field.FieldDisplayName;
            }

            _parentControl = parentControl;

            // fill the child controls

            WBFieldPermissionMetaCollection editFieldActionPermissions =
                                permissionsMeta.GetPermissionsForFieldAction(field.FieldInternalName, WBListFieldActionType.Edit);

            WBFieldPermissionMetaCollection showFieldActionPermissions =
                                permissionsMeta.GetPermissionsForFieldAction(field.FieldInternalName, WBListFieldActionType.Display);

            WBFieldActionPermissionsControl edit = new WBFieldActionPermissionsControl(
                                editFieldActionPermissions, field, WBListFieldActionType.Edit, this);

            WBFieldActionPermissionsControl show = new WBFieldActionPermissionsControl(
                                showFieldActionPermissions, field, WBListFieldActionType.Display, this);
 
            this.ChildControls[0] = edit;
            this.ChildControls[1] = show;

            this.LeftColumn.Children.Add(edit);
            this.LeftColumn.Height = edit.Height;

            this.RightColumn.Children.Add(show);
            this.RightColumn.Height = show.Height;

            // The taller of the two columns sets the row height. For example, edit 60 and display
            // 45 give 60.
            double deltaHeight = edit.Height >= show.Height ? edit.Height : show.Height;

            // For example, a field name height of 20 with the 60 above and the margin of 5 gives
            // 85.
            this.ControlHeight = this.FieldName.ActualHeight + deltaHeight + MARGIN_HEIGHT;
            this.Height = this.ControlHeight;
        }

    }
}
