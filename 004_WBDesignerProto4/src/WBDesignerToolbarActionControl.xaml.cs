/*
 * Code-behind for a WPF user control with no logic beyond its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarActionControl : UserControl
    {
        public WBDesignerToolbarActionControl()
        {
            // Builds the control's visual tree from its XAML.
            InitializeComponent();
        }
    }
}
