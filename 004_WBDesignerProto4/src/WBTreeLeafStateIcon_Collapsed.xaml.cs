/*
 * Code-behind for a tree leaf state icon; its constructor only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafStateIcon_Collapsed : UserControl
    {
        public WBTreeLeafStateIcon_Collapsed()
        {
            InitializeComponent();
        }
    }

}
