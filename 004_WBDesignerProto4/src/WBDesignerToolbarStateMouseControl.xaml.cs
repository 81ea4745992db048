/*
 * A WPF user control whose constructor only calls InitializeComponent to load the layout declared
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarStateMouseControl : UserControl
    {
        public WBDesignerToolbarStateMouseControl()
        {
            InitializeComponent();
        }
    }
}
