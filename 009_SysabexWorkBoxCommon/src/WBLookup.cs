/*
 * Answers a designer path with the XML of that node's children. The BoxFunctions path returns the
 * box service's text unchanged and never opens a site. The other accepted paths open the site
 * under elevated privileges and append TreeNode elements to one StringBuilder, which is wrapped in
 * a TreeNodes element. GetNodeChildrenXml dispatches on the first segment and AddWebChildren on
 * the rest, while AddFields, AddNode and ValueType format the nodes.
 */
using System;
using System.Security;
using System.Text;
using Microsoft.SharePoint;
using WBS;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// The lookup tree the designer browses. Paths:
    /// /SharePoint (the webs), /SharePoint/{web} (Lists, Properties), /SharePoint/{web}/Properties,
    /// /SharePoint/{web}/Lists, /SharePoint/{web}/Lists/{list} (Columns, Items),
    /// .../Columns, .../Items, .../Items/{id} (its fields), /CurrentItem (the fields of the
    /// workflow's list) and /BoxFunctions (the box service's functions, in their Functions form).
    /// </summary>
    public static class WBLookup
    {
        public static string GetNodeChildrenXml(string lookupString, Guid siteID, Guid webID, Guid listID)
        {
            // Empty segments are dropped, so "/SharePoint//" gives ["SharePoint"]. An empty path
            // or "/" gives no segments and ends in the ArgumentException branch. Segment matches
            // are case-sensitive.
            string[] path = lookupString.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (path.Length == 1 && path[0] == "BoxFunctions")
            {
                // This text is returned as it comes, without the TreeNodes wrapper added below.
                PudelkoClient client = new PudelkoClient();
                string functions = client.GetFunctionList();
                client.Close();
                return functions;
            }

            StringBuilder nodes = new StringBuilder("<TreeNodes>");
            // The delegate appends to the captured builder, so the builder is read only after this
            // call returns. The using block disposes the site at the end of each branch.
            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                using (SPSite site = new SPSite(siteID))
                {
                    if (path.Length == 1 && path[0] == "CurrentItem")
                    {
                        // Only this branch uses webID and listID; the other branches navigate by
                        // the GUIDs in the path.
                        AddFields(nodes, site.AllWebs[webID].Lists[listID]);
                    }
                    else if (path.Length == 1 && path[0] == "SharePoint")
                    {
                        foreach (SPWeb web in site.AllWebs)
                        {
                            AddNode(nodes, web.ID.ToString(), web.Title, "Web", "String");
                        }
                    }
                    else if (path.Length >= 2 && path[0] == "SharePoint")
                    {
                        // path[1] must be a GUID string, otherwise the Guid constructor throws
                        // FormatException.
                        AddWebChildren(nodes, site.AllWebs[new Guid(path[1])], path);
                    }
                    else
                    {
                        throw new ArgumentException("Unknown lookup path " + lookupString);
                    }
                }
            });
            return nodes.Append("</TreeNodes>").ToString();
        }

        /// <summary>
        /// Dispatches on segment count and path[2]. For example, ["SharePoint", webId, "Lists",
        /// listId, "Items"] has five segments and lists the items.
        /// </summary>
        private static void AddWebChildren(StringBuilder nodes, SPWeb web, string[] path)
        {
            if (path.Length == 2)
            {
                AddNode(nodes, "Lists", "Lists", "ListCollection", "String");
                AddNode(nodes, "Properties", "Properties", "WebParameterCollection", "String");
            }
            else if (path.Length == 3 && path[2] == "Properties")
            {
                // Each property key serves as both the node's name and its title.
                foreach (string key in web.Properties.Keys)
                {
                    AddNode(nodes, key, key, "WebParameter", "String");
                }
            }
            else if (path.Length == 3 && path[2] == "Lists")
            {
                foreach (SPList list in web.Lists)
                {
                    AddNode(nodes, list.ID.ToString(), list.Title, "List", "String");
                }
            }
            else if (path.Length >= 4 && path[2] == "Lists")
            {
                // path[3] must be a list GUID; every deeper branch works on this list.
                SPList list = web.Lists[new Guid(path[3])];
                if (path.Length == 4)
                {
                    AddNode(nodes, "Columns", "Columns", "ListColumnCollection", "String");
                    AddNode(nodes, "Items", "Items", "ListItemCollection", "String");
                }
                else if (path.Length == 5 && path[4] == "Columns")
                {
                    foreach (SPField field in list.Fields)
                    {
                        AddNode(nodes, field.InternalName, field.Title, "ListColumn", ValueType(field.Type));
                    }
                }
                else if (path.Length == 5 && path[4] == "Items")
                {
                    foreach (SPListItem item in list.Items)
                    {
                        // Only item nodes get SearchType "Child"; all other nodes keep the default
                        // "None".
                        AddNode(nodes, item.ID.ToString(), item.Title, "ListItem", "String", "Child");
                    }
                }
                else if (path.Length == 6 && path[4] == "Items")
                {
                    list.GetItemById(int.Parse(path[5]));
                    AddFields(nodes, list);
                }
                else
                {
                    throw new ArgumentException("Unknown lookup path " + string.Join("/", path));
                }
            }
            else
            {
                throw new ArgumentException("Unknown lookup path " + string.Join("/", path));
            }
        }

        /// <summary>
        /// Hidden fields are skipped here, while the Columns branch lists every field.
        /// </summary>
        private static void AddFields(StringBuilder nodes, SPList list)
        {
            foreach (SPField field in list.Fields)
            {
                if (!field.Hidden)
                {
                    AddNode(nodes, field.InternalName, field.Title, "ListItemField", ValueType(field.Type));
                }
            }
        }

        /// <summary>
        /// Only name and title come from site data and are escaped; searchType, type and valueType
        /// are inserted raw, and every caller passes fixed strings of this class.
        /// </summary>
        private static void AddNode(StringBuilder nodes, string name, string title, string type, string valueType, string searchType = "None")
        {
            nodes.Append("<TreeNode Name=\"" + SecurityElement.Escape(name) + "\" Title=\"" + SecurityElement.Escape(title)
                + "\" SearchType=\"" + searchType + "\" Type=\"" + type + "\" ValueType=\"" + valueType + "\" />");
        }

        /// <summary>
        /// Integer and Counter give "Int", Number and Currency give "Double", and any type not
        /// listed, such as Choice or Lookup, falls back to "String".
        /// </summary>
        private static string ValueType(SPFieldType type)
        {
            switch (type)
            {
                case SPFieldType.Integer:
                case SPFieldType.Counter:
                    return "Int";
                case SPFieldType.Number:
                case SPFieldType.Currency:
                    return "Double";
                case SPFieldType.Boolean:
                    return "Bool";
                case SPFieldType.DateTime:
                    return "DateTime";
                case SPFieldType.Guid:
                    return "Guid";
                default:
                    return "String";
            }
        }
    }
}
