/*
 * Sets up the action icon panel and attaches tooltip texts from WBInterfaceCultureVariables to its
 * delete and edit icons.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBDesignerActionIconPanel : UserControl
    {
        public WBDesignerActionIconPanel()
        {
            InitializeComponent();
            ToolTipService.SetToolTip(designerActionIconDelete, WBInterfaceCultureVariables.WBICVToolTips.Action_DeleteIcon);
            ToolTipService.SetToolTip(designerActionIconEdit, WBInterfaceCultureVariables.WBICVToolTips.Action_EditIcon);
        }
    }
}
