/*
 * Sets up a state's icon panel: once the XAML is loaded, the edit, delete and add-new-action icons
 * each get a tooltip whose text comes from the interface culture strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

/*--------------------------------------------------------------------------*/

namespace WBDesignerProto4
{
    /*--------------------------------------------------------------------------*/

    public partial class WBDesignerStateIconPanel : UserControl
    {
        /*--------------------------------------------------------------------------*/

        public WBDesignerStateIconPanel()
        {
            // Must run before the tooltip calls, since it creates the named icon elements that
            // they refer to.
            InitializeComponent();
            // The tooltip text is read once here, so a later change to the culture strings does
            // not reach a panel that already exists.
            ToolTipService.SetToolTip(designerStateIconEdit, WBInterfaceCultureVariables.WBICVToolTips.State_EditIcon);
            ToolTipService.SetToolTip(designerStateIconDelete, WBInterfaceCultureVariables.WBICVToolTips.State_DeleteIcon);
            ToolTipService.SetToolTip(designerStateIconAddNewAction, WBInterfaceCultureVariables.WBICVToolTips.State_NewActionIcon);        
        }

        /*--------------------------------------------------------------------------*/

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /*--------------------------------------------------------------------------*/
    }

    /*--------------------------------------------------------------------------*/
}
