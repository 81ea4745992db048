/*
 * Code-behind of a XAML user control that only loads its markup.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafIcon_Column : UserControl
    {
        public WBTreeLeafIcon_Column()
        {
            InitializeComponent();
        }
    }
}
