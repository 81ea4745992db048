/*
 * Code-behind of a XAML user control; it only loads its markup.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafIcon_ListCollection : UserControl
    {
        public WBTreeLeafIcon_ListCollection()
        {
            InitializeComponent();
        }
    }
}
