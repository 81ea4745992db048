/*
 * Holds a workflow's settings as read-write properties, each backed by a field with a starting
 * value, so a new instance is usable before anything is assigned. No property checks its input, so
 * any value, null included, is stored as given.
 */
using System;
using System.Xml.Serialization;

namespace WBDesignerProto4
{
    public class WBWorkflowProperties
    {
        /// <summary>
        /// The default name comes from the shared constant, so every new instance starts with the
        /// same name until one is set.
        /// </summary>
        private String _workflowName = WBGlobals.DEFAULT_WORKFLOW_NAME;
        /// <summary>
        /// Description, server version and list ID start as empty strings, never null. The list URL
        /// starts as "#", the culture as "en-US" and the initiation method as OnNewItem.
        /// </summary>
        private String _workflowDescription = "";
        private String _administrationListURL = "#";
        private WBWorkflowInitiationMethod _initiationMethod = WBWorkflowInitiationMethod.OnNewItem;
        private String _cultureInfo = "en-US";
        private String _serverVersion = "";
        private String _listID = "";

        public String WorkflowName
        {
            get { return _workflowName; }
            set { _workflowName = value; }
        }

        public String WorkflowDescription
        {
            get { return _workflowDescription; }
            set { _workflowDescription = value; }
        }

        public String AdministrationListURL
        {
            get { return _administrationListURL; }
            set { _administrationListURL = value; }
        }

        public WBWorkflowInitiationMethod InitiationMethod
        {
            get { return _initiationMethod; }
            set { _initiationMethod = value; }
        }

        public String CultureInfo
        {
            get { return _cultureInfo; }
            set { _cultureInfo = value; }
        }

        public String ServerVersion
        {
            get { return _serverVersion; }
            set { _serverVersion = value; }
        }

        public String ListID
        {
            get { return _listID; }
            set { _listID = value; }
        }
    }
}
