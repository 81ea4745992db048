/*
 * Code-behind of a XAML user control; it only loads its markup.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBActivityScrollUpControl : UserControl
    {
        public WBActivityScrollUpControl()
        {
            InitializeComponent();
        }
    }
}
