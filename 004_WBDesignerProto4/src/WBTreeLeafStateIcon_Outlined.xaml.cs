/*
 * Code-behind for an outlined tree leaf state icon; its constructor only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafStateIcon_Outlined : UserControl
    {
        public WBTreeLeafStateIcon_Outlined()
        {
            InitializeComponent();
        }
    }

}
