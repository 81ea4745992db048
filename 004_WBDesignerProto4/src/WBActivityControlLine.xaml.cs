/*
 * Code-behind for a user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace WBDesignerProto4
{
    public partial class WBActivityControlLine : UserControl
    {
        public WBActivityControlLine()
        {
            InitializeComponent();
        }
    }

}
