using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Sysabex.SharePointColumnProtector.Business;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace Sysabex.SharePointColumnProtector.Pages
{
	/// <summary>
	/// The column rules of one content type of a list (List and ctId from the URL): the Edit,
	/// Display and Deny accounts of each column, shown and saved through ContentTypeManager. Like
	/// the admin page, it is only for users who can manage permissions on the list.
	/// </summary>
	public class ContentTypePage : LayoutsPageBase
	{
		#region Controls

		protected EncodedLiteral litContentTypeName;
		protected Repeater rptColumns;

		#endregion //Controls

		private Guid list_id;
		private string contentTypeId;
		protected SPList list;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			this.list_id = UrlHelper.GetListID(this.Request);
			this.contentTypeId = this.Request.QueryString[GlobalConstants.queryParameter_ContentTypeId];
			this.list = Web.Lists[list_id];
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!list.DoesUserHavePermissions(SPBasePermissions.ManagePermissions))
			{
				SPUtility.Redirect("AccessDenied.aspx", SPRedirectFlags.Default, Context);
			}

			if (IsPostBack) { return; }

			litContentTypeName.Text = list.ContentTypes[new SPContentTypeId(contentTypeId)].Name;

			ContentTypeManager contentTypeManager = new ContentTypeManager(Web, list_id);
			contentTypeManager.LoadConfiguration();
			rptColumns.DataSource = contentTypeManager.Get(contentTypeId);
			rptColumns.DataBind();
		}

		/// <summary>
		/// Saves the accounts as entered and returns to the page named by Source, else to the admin page.
		/// </summary>
		protected void BtnSave_Click(object o, EventArgs e)
		{
			List<ColumnPermission> columnPermissions = new List<ColumnPermission>();
			foreach (RepeaterItem item in rptColumns.Items)
			{
				columnPermissions.Add(new ColumnPermission(null, new Guid(((HiddenField)item.FindControl("hfFieldId")).Value),
					GetText(item, "tbEdit"), GetText(item, "tbDisplay"), GetText(item, "tbDeny"), false, 0));
			}

			ContentTypeManager contentTypeManager = new ContentTypeManager(Web, list_id);
			contentTypeManager.LoadConfiguration();
			contentTypeManager.Update(columnPermissions, contentTypeId);

			SPUtility.Redirect(UrlHelper.CreateQueryUrl(
				UrlHelper.GetServerRelativeUrl(this.Web) + GlobalConstants.AdminAspxLocation,
				new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(GlobalConstants.queryParameter_List, list_id.ToString()) }),
				SPRedirectFlags.UseSource, this.Context);
		}

		private static string GetText(RepeaterItem item, string id)
		{
			return ((TextBox)item.FindControl(id)).Text;
		}
	}
}
