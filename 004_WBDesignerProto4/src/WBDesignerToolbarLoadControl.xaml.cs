/*
 * Code-behind for a toolbar icon control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;
using System.Windows;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarLoadControl : UserControl
    {
        public WBDesignerToolbarLoadControl()
        {
            InitializeComponent();
        }
    }
}
