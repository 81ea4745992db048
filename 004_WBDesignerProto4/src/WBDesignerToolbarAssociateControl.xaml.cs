/*
 * Code-behind for a WPF user control that adds no behaviour beyond building the content its XAML
 * declares.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarAssociateControl : UserControl
    {
        public WBDesignerToolbarAssociateControl()
        {
            InitializeComponent();
        }
    }
}
