/*
 * Defines a WPF user control whose constructor does nothing but build its visual tree from the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerStateBackgroundStart : UserControl
    {
        public WBDesignerStateBackgroundStart()
        {
            InitializeComponent();
        }
    }
}
