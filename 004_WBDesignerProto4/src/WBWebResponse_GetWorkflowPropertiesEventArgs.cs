using System;
namespace WBDesignerProto4
{
    /// <summary>
    /// This class represents the event arguments for the WebResponse_GetWorkflowProperties event.
    /// </summary>
    public class WBWebResponse_GetWorkflowPropertiesEventArgs : EventArgs
    {
        #region Private Variables
        private WBWorkflowProperties _properties;
        #endregion

        public WBWorkflowProperties WorkflowProperties { get { return _properties; } }

        /// <summary>
        /// The properties object is held as given, so later changes to it are visible through
        /// WorkflowProperties.
        /// </summary>
        public WBWebResponse_GetWorkflowPropertiesEventArgs(WBWorkflowProperties properties)
        {
            _properties = properties;
        }
    }
}
