/*
 * Shows a user control whose text element is filled with the culture-specific data-acquiring
 * message when the control is created.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBTreeControlMask : UserControl
    {
        public WBTreeControlMask()
        {
            InitializeComponent();

            Text.Text = WBInterfaceCultureVariables.WBICVSLookupEditForm.DataAcquiringMessage;
        }
    }
}
