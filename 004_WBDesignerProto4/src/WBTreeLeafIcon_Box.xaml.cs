/*
 * WPF user control code-behind whose constructor only loads the XAML-defined content, with no
 * other logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafIcon_Box : UserControl
    {
        public WBTreeLeafIcon_Box()
        {
            InitializeComponent();
        }
    }
}
