/*
 * Header control that shows the workflow name in a text block, starting from
 * WBGlobals.DEFAULT_WORKFLOW_NAME, and passes left mouse-button releases over it to the designer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerHeadingControl : UserControl
    {
        /// <summary>
        /// Reads and writes the text block directly, so no separate field holds the name.
        /// </summary>
        public string WorkflowName { get { return tblockWorkflowName.Text; } set { tblockWorkflowName.Text = value; } }

        public WBDesignerHeadingControl()
        {
            InitializeComponent();
            tblockWorkflowName.Text = WBGlobals.DEFAULT_WORKFLOW_NAME;
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The designer decides whether the release is consumed, and its return value marks the
            // routed event handled.
            e.Handled = WBObjectManager.wbDesigner.WhenMouseUpBeyondDesigner(sender, e);
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
