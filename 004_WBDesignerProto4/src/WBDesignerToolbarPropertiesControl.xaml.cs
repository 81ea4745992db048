/*
 * Code-behind of a XAML user control; its constructor only loads the markup.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarPropertiesControl : UserControl
    {
        public WBDesignerToolbarPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
