/*
 * Holds one finding from ValidateWorkflow: its title, message, severity and the object it
 * concerns. All of these are fixed at construction, since the properties have only getters.
 */
using System;

namespace WBDesignerProto4
{
    public class WBWorkflowValidationResult : WBMetaBaseObject
    {
        public string Title { get { return _title; } }
        public string Message { get { return _message; } }
        public WBWorkflowValidationResultType Type { get { return _type; } }
        public Guid ReportedObjectGUID { get { return _reportedObjectGUID; } }
        public WBWorkflowValidationResultReportedObjectType ReportedObjectType { get { return _reportedObjectType; } }

        private string _title = "";
        private string _message = "";
        private WBWorkflowValidationResultType _type;
        private Guid _reportedObjectGUID; 
        private WBWorkflowValidationResultReportedObjectType _reportedObjectType;

        public WBWorkflowValidationResult(string title, string message, WBWorkflowValidationResultType type, Guid reportedObjectGuid, WBWorkflowValidationResultReportedObjectType reportedObjectType)
        {
            // Each result gets its own new GUID, separate from ReportedObjectGUID.
            // ReportedObjectGUID points back to the state or action, or is Guid.Empty for
            // workflow-wide findings.
            this.GUID = Guid.NewGuid();
            _title = title;
            _message = message;
            _type = type;
            _reportedObjectGUID = reportedObjectGuid;
            _reportedObjectType = reportedObjectType;
        }
    }
}
