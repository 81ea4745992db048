/*
 * A WPF user control whose code does nothing but load its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerStateIconDelete : UserControl
    {
        public WBDesignerStateIconDelete()
        {
            // Named child elements stay unset until this call runs.
            InitializeComponent();
        }
    }
}
