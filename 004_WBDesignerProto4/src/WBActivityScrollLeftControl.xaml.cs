/*
 * Code-behind for a user control that only loads its markup and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActivityScrollLeftControl : UserControl
    {
        public WBActivityScrollLeftControl()
        {
            InitializeComponent();
        }
    }
}
