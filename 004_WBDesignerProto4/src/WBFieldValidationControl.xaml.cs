/*
 * Code-behind of a XAML user control; it only loads its markup.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBFieldValidationControl : UserControl
    {
        public WBFieldValidationControl()
        {
            InitializeComponent();
        }
    }
}
