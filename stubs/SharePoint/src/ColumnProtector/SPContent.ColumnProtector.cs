// Stand-in for the SharePoint host (see SPContent.cs): the content the column protector (001)
// reads. Per web its activated features and role assignments; per list SharePoint's fixed ids of
// the built-in fields the project names by id, the content types (ID, Name, Fields = internal
// names), the role assignments (Member = user login or group name, Permissions = SPBasePermissions
// names), the views.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.SharePoint
{
    public static partial class SPContent
    {
        private static readonly Dictionary<string, Guid> BuiltInFieldIds = new Dictionary<string, Guid>
        {
            { "Title", new Guid("fa564e0f-0c70-4ab9-b863-0177e6ddd247") },
            { "Created", new Guid("8c06beca-0777-48f7-91c7-6da68bc07b69") },
            { "FileLeafRef", new Guid("8553196d-ec8d-4564-9861-3dbe931050c8") },
        };

        private static void LoadColumnProtectorContent(XmlElement webNode, SPWeb web)
        {
            foreach (XmlElement featureNode in webNode.SelectNodes("Feature"))
            {
                web.Features.Add(new SPFeature(new Guid(featureNode.GetAttribute("ID"))));
            }
            LoadRoleAssignments(webNode, web, web.RoleAssignments);
            foreach (XmlElement listNode in webNode.SelectNodes("List"))
            {
                SPList list = web.Lists[new Guid(listNode.GetAttribute("ID"))];
                foreach (SPField field in list.Fields)
                {
                    Guid id;
                    // Only Title, Created and FileLeafRef get SharePoint's fixed ids here, while
                    // in SharePoint every built-in field has its own fixed id.
                    if (BuiltInFieldIds.TryGetValue(field.InternalName, out id)) field.SetId(id);
                }
                foreach (XmlElement node in listNode.SelectNodes("ContentType"))
                {
                    SPContentType contentType = new SPContentType(new SPContentTypeId(node.GetAttribute("ID")), node.GetAttribute("Name"), list);
                    foreach (string name in Names(node.GetAttribute("Fields")))
                    {
                        contentType.FieldLinks.Add(new SPFieldLink(list.Fields.GetFieldByInternalName(name)));
                    }
                    list.ContentTypes.Add(contentType);
                }
                LoadRoleAssignments(listNode, web, list.RoleAssignments);
                foreach (XmlElement node in listNode.SelectNodes("View"))
                {
                    list.Views.Add(new SPView(new Guid(node.GetAttribute("ID")), node.GetAttribute("Title"), Attr(node, "Type", "HTML"), Names(node.GetAttribute("Fields"))));
                }
            }
        }

        private static void LoadRoleAssignments(XmlElement securableNode, SPWeb web, SPRoleAssignmentCollection roleAssignments)
        {
            foreach (XmlElement node in securableNode.SelectNodes("RoleAssignment"))
            {
                string member = node.GetAttribute("Member");
                SPPrincipal principal = (SPPrincipal)web.Site.Users.Find(member) ?? web.Site.Groups[member];
                roleAssignments.Add(new SPRoleAssignment(principal,
                    (SPBasePermissions)Enum.Parse(typeof(SPBasePermissions), node.GetAttribute("Permissions"))));
            }
        }

        private static string[] Names(string list)
        {
            return list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
