/*
 * Code-behind for a user control that has no logic beyond loading its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace WBDesignerProto4
{
    public partial class WBButtonIconPermissions : UserControl
    {
        public WBButtonIconPermissions()
        {
            InitializeComponent();
        }
    }
}
