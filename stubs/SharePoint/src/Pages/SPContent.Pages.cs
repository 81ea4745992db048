// Stand-in for the SharePoint host (see SPContent.cs): the content the WorkBox pages (003) read,
// from a web's elements: <WorkflowAssociation ListID ID BaseID Name Enabled/> and <Workflow ListID ItemID InstanceID
// AssociationID HistoryListID ModificationID Completed/> (a running instance on an item; the ids
// of association and history list may be left out where nothing reads them).
using System;
using System.Xml;
using Microsoft.SharePoint.Workflow;

namespace Microsoft.SharePoint
{
    public static partial class SPContent
    {
        private static void LoadWorkflowContent(XmlElement webNode, SPWeb web)
        {
            foreach (XmlElement node in webNode.SelectNodes("WorkflowAssociation"))
            {
                SPWorkflowAssociation association = new SPWorkflowAssociation(new Guid(node.GetAttribute("BaseID")), node.GetAttribute("Name"), new Guid(node.GetAttribute("ID")));
                association.Enabled = node.GetAttribute("Enabled") != "FALSE";
                web.Lists[new Guid(node.GetAttribute("ListID"))].WorkflowAssociations.Add(association);
            }
            foreach (XmlElement node in webNode.SelectNodes("Workflow"))
            {
                SPListItem item = web.Lists[new Guid(node.GetAttribute("ListID"))].GetItemById(int.Parse(node.GetAttribute("ItemID")));
                SPWorkflow workflow = new SPWorkflow(web, new Guid(node.GetAttribute("InstanceID")), new Guid(Attr(node, "AssociationID", Guid.Empty.ToString())), item, new Guid(Attr(node, "HistoryListID", Guid.Empty.ToString())));
                workflow.IsCompleted = node.GetAttribute("Completed") == "TRUE";
                if (node.HasAttribute("ModificationID")) workflow.Modifications.Add(new SPWorkflowModification(new Guid(node.GetAttribute("ModificationID"))));
                item.Workflows.Add(workflow);
            }
        }
    }
}

namespace Microsoft.SharePoint.Workflow
{
    public partial class SPWorkflowAssociation
    {
        internal SPWorkflowAssociation(Guid baseId, string name, Guid id) : this(baseId, name)
        {
            Id = id;
        }
    }
}
