/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBWorkflowParameterForm_AddNewParameterIcon : UserControl
    {
        public WBWorkflowParameterForm_AddNewParameterIcon()
        {
            // Without this call, none of the elements declared in the markup would be created.
            InitializeComponent();
        }
    }
}
