/*
 * A Canvas that carries workflow metadata as plain string properties: version, name, description
 * and three start options. It has no behaviour of its own.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBWorkflow : Canvas
    {
        public string WorkBoxVersion { get; set; }
        public string WorkflowName { get; set; }
        public string WorkflowDescription { get; set; }
        public string StartManually { get; set; }
        public string StartOnChange { get; set; }
        public string StartOnCreate { get; set; }

        public WBWorkflow()
        {
        }
    }
}
