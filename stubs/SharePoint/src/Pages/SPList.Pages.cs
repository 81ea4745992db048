// Stand-in for the SharePoint host (see SPContent.cs): what the WorkBox pages (003) call on lists,
// items and fields: list templates, forms and views, the ManageLists check, items' content type
// and workflows, and CAML queries (Where/Eq, OrderBy).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Microsoft.SharePoint
{
    public enum SPListTemplateType
    {
        GenericList = 100,
        Tasks = 107,
        NoCodeWorkflows = 117
    }

    public enum PAGETYPE
    {
        PAGE_DISPLAYFORM = 4
    }

    public partial class SPList
    {
        internal SPListTemplateType baseTemplate = SPListTemplateType.GenericList;

        public string Description { get; set; }

        public SPListTemplateType BaseTemplate
        {
            get { return baseTemplate; }
        }

        public string DefaultViewUrl
        {
            // Always AllItems.aspx under the root folder, unlike SharePoint, which returns the URL
            // of whichever view is set as the list's default.
            get { return RootFolder.ServerRelativeUrl + "/AllItems.aspx"; }
        }

        public SPFormCollection Forms
        {
            get { return new SPFormCollection(this); }
        }

        /// <summary>Throws UnauthorizedAccessException when the current user lacks the rights.</summary>
        public void CheckPermissions(SPBasePermissions permissions)
        {
            if (!DoesUserHavePermissions(permissions))
            {
                throw new UnauthorizedAccessException("Access denied: " + SPContext.CurrentLoginName + " lacks " + permissions + " on " + Title + ".");
            }
        }

        /// <summary>The items a CAML query selects: Where with Eq on a field, OrderBy fields
        /// (Ascending="FALSE" reverses).</summary>
        public SPListItemCollection GetItems(SPQuery query)
        {
            XmlDocument caml = new XmlDocument();
            caml.XmlResolver = null;
            caml.LoadXml("<Query>" + query.Query + "</Query>");
            List<SPListItem> selected = new List<SPListItem>();
            XmlNode where = caml.SelectSingleNode("Query/Where/*");
            foreach (SPListItem item in Items)
            {
                if (where == null || Matches(item, where)) selected.Add(item);
            }
            XmlNodeList order = caml.SelectNodes("Query/OrderBy/FieldRef");
            selected.Sort((a, b) =>
            {
                foreach (XmlElement fieldRef in order)
                {
                    int c = Compare(a, b, fieldRef.GetAttribute("Name"));
                    if (c != 0) return fieldRef.GetAttribute("Ascending").ToUpper() == "FALSE" ? -c : c;
                }
                return a.ID.CompareTo(b.ID);
            });
            SPListItemCollection result = new SPListItemCollection(this);
            result.AddRange(selected);
            return result;
        }

        private bool Matches(SPListItem item, XmlNode condition)
        {
            switch (condition.Name)
            {
                case "Eq":
                    string field = ((XmlElement)condition.SelectSingleNode("FieldRef")).GetAttribute("Name");
                    return string.Equals(Convert.ToString(item[field]), condition.SelectSingleNode("Value").InnerText, StringComparison.OrdinalIgnoreCase);
                default:
                    // Only Eq is handled here; Neq, Lt, Gt, And, Or and the other CAML operators
                    // throw, while SharePoint supports them.
                    throw new SPException("The CAML operator " + condition.Name + " is not supported.");
            }
        }

        private int Compare(SPListItem a, SPListItem b, string field)
        {
            string x = Convert.ToString(a[field]), y = Convert.ToString(b[field]);
            DateTime dx, dy;
            if (Fields.GetFieldByInternalName(field).Type == SPFieldType.DateTime
                && DateTime.TryParse(x, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dx)
                && DateTime.TryParse(y, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dy))
            {
                return dx.CompareTo(dy);
            }
            // Fields other than DateTime compare as ordinal strings, so Number values sort as text
            // ("10" before "9"), unlike SharePoint, which orders them numerically.
            return string.CompareOrdinal(x, y);
        }
    }

    public partial class SPQuery
    {
        public string Query { get; set; }
    }

    public partial class SPListCollection
    {
        /// <summary>Adds a list; libraries (NoCodeWorkflows) sit at the web's root, other lists
        /// under Lists/. An existing title throws.</summary>
        public Guid Add(string title, string description, SPListTemplateType templateType)
        {
            if (lists.Exists(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase)))
            {
                throw new SPException("A list, survey, discussion board, or document library with the specified title already exists.");
            }
            SPList list = new SPList(web, Guid.NewGuid(), title, templateType == SPListTemplateType.NoCodeWorkflows ? title : "Lists/" + title);
            list.Description = description;
            list.baseTemplate = templateType;
            lists.Add(list);
            return list.ID;
        }
    }

    public partial class SPListItemCollection
    {
        internal void AddRange(IEnumerable<SPListItem> selected)
        {
            items.AddRange(selected);
        }
    }

    public partial class SPListItem
    {
        private readonly Workflow.SPWorkflowCollection workflows = new Workflow.SPWorkflowCollection();

        public Workflow.SPWorkflowCollection Workflows
        {
            get { return workflows; }
        }

        public SPFieldCollection Fields
        {
            get { return ParentList.Fields; }
        }
    }

    public partial class SPForm
    {
        public string ServerRelativeUrl { get; internal set; }
    }

    public partial class SPFormCollection
    {
        private readonly SPList list;

        internal SPFormCollection(SPList list)
        {
            this.list = list;
        }

        public SPForm this[PAGETYPE type]
        {
            // Every page type gives DispForm.aspx, unlike SharePoint, which returns the form of
            // the type asked for.
            get { return new SPForm { ServerRelativeUrl = list.RootFolder.ServerRelativeUrl + "/DispForm.aspx" }; }
        }
    }
}
