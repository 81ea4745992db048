/*
 * Code-behind for a XAML-defined user control with no logic beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBTreeLeafIcon_WorkflowParameter : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the element tree declared in the matching XAML.
        /// </summary>
        public WBTreeLeafIcon_WorkflowParameter()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
