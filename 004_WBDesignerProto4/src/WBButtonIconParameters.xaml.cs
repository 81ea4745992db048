/*
 * Code-behind of a XAML user control that only loads its markup.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBButtonIconParameters : UserControl
    {
        public WBButtonIconParameters()
        {
            InitializeComponent();
        }
    }
}
