/*
 * A WPF user control defined entirely in XAML; this class only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarActionMouseControl : UserControl
    {
        public WBDesignerToolbarActionMouseControl()
        {
            // Without this call the control would have no content to render.
            InitializeComponent();
        }
    }
}
