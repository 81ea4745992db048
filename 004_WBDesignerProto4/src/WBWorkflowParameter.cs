/*
 * User control that only stores a workflow parameter's GUID, name, description and type as
 * settable strings.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBWorkflowParameter : UserControl
    {
        public string GUID { get; set; }
        public string ParameterName { get; set; }
        public string ParameterDescription { get; set; }
        public string Type { get; set; }

        public WBWorkflowParameter()
        {
        }
    }
}
