/*
 * Code-behind for a user control whose only logic is loading its XAML layout via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActivityScrollRightControl : UserControl
    {
        public WBActivityScrollRightControl()
        {
            InitializeComponent();
        }
    }
}
