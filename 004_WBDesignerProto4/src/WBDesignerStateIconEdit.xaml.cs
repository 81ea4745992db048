/*
 * WPF user control whose code-behind only loads its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerStateIconEdit : UserControl
    {
        public WBDesignerStateIconEdit()
        {
            // Builds the elements declared in the matching XAML.
            InitializeComponent();
        }
    }
}
