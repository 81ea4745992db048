/*
 * Code-behind for a toolbar user control with no members beyond a constructor that loads its
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarManageControl : UserControl
    {
        public WBDesignerToolbarManageControl()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
