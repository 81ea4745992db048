/*
 * Carries the workflow parameter collection to WorkflowParametersListChanged handlers. The setter
 * is private, so handlers can read the collection but not replace it.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace WBDesignerProto4
{
    public class WBWorkflowParametersListChangedEventArgs : EventArgs
    {
        public WBWorkflowParameterMetaCollection ParameterMetaCollection { get; private set; }
        public WBWorkflowParametersListChangedEventArgs(WBWorkflowParameterMetaCollection parameterMetaCollection)
        {
            ParameterMetaCollection = parameterMetaCollection;
        }
    }
}
