/*
 * Carries an action GUID and workflow parameter GUID, matching the attributes
 * WBWorkflowParameterMeta.GetXAML writes for action-bound parameters.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBActionWorkflowParameter : UserControl
    {
        public string ActionGUID { get; set; }
        public string WorkflowParameterGUID { get; set; }

        public WBActionWorkflowParameter()
        { 
        }
    }
}
