// Stand-in for the SharePoint host (see SPContent.cs): the page and control bases the column
// protector (001) builds on. Their list, item and web come from SPContext.Current.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.SharePoint.WebControls
{
    /// <summary>Base of the pages under _layouts/.</summary>
    public partial class LayoutsPageBase : Page
    {
        public SPWeb Web
        {
            get { return SPContext.Current.Web; }
        }
    }

    public partial class SPGridView : GridView
    {
    }

    /// <summary>A control of a list form or view, working on the context's list and item.</summary>
    public partial class FormComponent
    {
        public SPContext ItemContext
        {
            get { return SPContext.Current; }
        }

        public SPWeb Web
        {
            get { return ItemContext.Web; }
        }

        public SPList List
        {
            get { return ItemContext.List; }
        }


        public SPListItem ListItem
        {
            get { return ItemContext.ListItem; }
        }
    }

    /// <summary>Writes one row (title and value) per field of the item's content type not excluded.</summary>
    public partial class ListFieldIterator : FormComponent
    {
        protected override void CreateChildControls()
        {
            SPContentType contentType = ListItem.ContentType;
            foreach (SPField field in contentType == null ? List.Fields : contentType.Fields)
            {
                if (!IsFieldExcluded(field))
                {
                    Controls.Add(new LiteralControl("<tr><td>" + HttpUtility.HtmlEncode(field.Title) + "</td><td>"
                        + HttpUtility.HtmlEncode(Convert.ToString(ListItem[field.InternalName])) + "</td></tr>"));
                }
            }
        }

        /// <summary>Hidden fields, and read-only ones outside the display form.</summary>
        protected virtual bool IsFieldExcluded(SPField field)
        {
            return field.Hidden || (field.ReadOnlyField && ControlMode != SPControlMode.Display);
        }
    }

    /// <summary>The view menu of a list view; its view is the one the View query value names, else the first.</summary>
    public partial class ViewSelectorMenu : FormComponent
    {
        public SPView View
        {
            get
            {
                string id = Page.Request.QueryString["View"];
                return string.IsNullOrEmpty(id) ? List.Views[0] : List.Views[new Guid(id)];
            }
        }
    }

    /// <summary>The created/modified footer of a list form.</summary>
    public partial class CreatedModifiedInfo : FormComponent
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode("Created at " + ListItem["Created"] + " by " + ListItem["Author"]));
        }
    }
}
