// Stand-in for the SharePoint host (see SPContent.cs): running workflow instances on items, their
// modifications, and the workflow manager that hands a modification's context data to an instance.
// There is no workflow engine here: the instance keeps what it receives, in order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

// The tests read what an instance has received.
[assembly: InternalsVisibleTo("WorkBox.Tests")]

namespace Microsoft.SharePoint.Workflow
{
    public partial class SPWorkflow
    {
        private readonly SPWeb web;
        internal readonly List<string> ReceivedContextData = new List<string>();

        public Guid InstanceId { get; private set; }
        public Guid AssociationId { get; private set; }
        public Guid ListId { get; private set; }
        public int ItemId { get; private set; }
        public Guid HistoryListId { get; private set; }
        public bool IsCompleted { get; internal set; }
        public SPWorkflowModificationCollection Modifications { get; private set; }

        internal SPWorkflow(SPWeb web, Guid instanceId, Guid associationId, SPListItem item, Guid historyListId)
        {
            this.web = web;
            InstanceId = instanceId;
            AssociationId = associationId;
            ListId = item.ParentList.ID;
            ItemId = item.ID;
            HistoryListId = historyListId;
            Modifications = new SPWorkflowModificationCollection();
        }

        /// <summary>The instance with this id on any item of the web; an unknown one throws.</summary>
        public SPWorkflow(SPWeb web, Guid instanceId)
        {
            SPWorkflow found = null;
            foreach (SPList list in web.Lists)
            {
                foreach (SPListItem item in list.Items)
                {
                    found = found ?? item.Workflows[instanceId];
                }
            }
            if (found == null) throw new ArgumentException("The workflow " + instanceId + " does not exist.");
            this.web = web;
            InstanceId = found.InstanceId;
            AssociationId = found.AssociationId;
            ListId = found.ListId;
            ItemId = found.ItemId;
            HistoryListId = found.HistoryListId;
            IsCompleted = found.IsCompleted;
            Modifications = found.Modifications;
            ReceivedContextData = found.ReceivedContextData;
        }

        public SPList HistoryList
        {
            get { return web.Lists[HistoryListId]; }
        }
    }

    public partial class SPWorkflowCollection : IEnumerable
    {
        private readonly List<SPWorkflow> workflows = new List<SPWorkflow>();

        internal void Add(SPWorkflow workflow)
        {
            workflows.Add(workflow);
        }

        public int Count
        {
            get { return workflows.Count; }
        }

        public SPWorkflow this[int index]
        {
            get { return workflows[index]; }
        }

        /// <summary>The instance by its id, or null.</summary>
        public SPWorkflow this[Guid instanceId]
        {
            get { return workflows.Find(w => w.InstanceId == instanceId); }
        }

        public IEnumerator GetEnumerator()
        {
            return workflows.GetEnumerator();
        }
    }

    /// <summary>A modification an instance has enabled (EnableWorkflowModification).</summary>
    public partial class SPWorkflowModification
    {
        public Guid Id { get; private set; }

        internal SPWorkflowModification(Guid id)
        {
            Id = id;
        }
    }

    public partial class SPWorkflowModificationCollection : IEnumerable
    {
        private readonly List<SPWorkflowModification> modifications = new List<SPWorkflowModification>();

        internal void Add(SPWorkflowModification modification)
        {
            modifications.Add(modification);
        }

        public int Count
        {
            get { return modifications.Count; }
        }

        public SPWorkflowModification this[int index]
        {
            get { return modifications[index]; }
        }

        internal bool Contains(SPWorkflowModification modification)
        {
            return modifications.Exists(m => m.Id == modification.Id);
        }

        public IEnumerator GetEnumerator()
        {
            return modifications.GetEnumerator();
        }
    }

    public partial class SPWorkflowManager
    {
        /// <summary>Hands the context data to the instance (its OnWorkflowModified event); the
        /// modification must be one the instance has enabled, and the instance must be running.</summary>
        public void ModifyWorkflow(SPWorkflow workflow, SPWorkflowModification modification, string contextData)
        {
            if (workflow.IsCompleted || !workflow.Modifications.Contains(modification))
            {
                throw new ArgumentException("The modification " + modification.Id + " is not enabled on the workflow " + workflow.InstanceId + ".");
            }
            workflow.ReceivedContextData.Add(contextData);
        }
    }
}
