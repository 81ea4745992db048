/*
 * Code-behind for a WPF user control whose constructor only builds the content declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBButtonIconActivities : UserControl
    {
        public WBButtonIconActivities()
        {
            InitializeComponent();
        }
    }
}
