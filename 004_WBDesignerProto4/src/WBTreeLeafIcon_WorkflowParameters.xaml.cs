/*
 * Code-behind for a tree-leaf icon user control that has no logic beyond InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafIcon_WorkflowParameters : UserControl
    {
        public WBTreeLeafIcon_WorkflowParameters()
        {
            InitializeComponent();
        }
    }
}
