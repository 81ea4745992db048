/*
 * Settings page for one list's column protection. OnInit reads the list id from the request and
 * opens the list. Page_Load sends users without ManagePermissions to the access-denied page; on
 * the first request it loads the stored configuration, synchronizes it, and binds the content
 * types to the grid. On postback, each handler builds its own ContentTypeManager and changes
 * availability or reset state. The switch and turn-all handlers load the configuration before and
 * after their change; the reset handler calls ResetSettings directly. Every handler rebinds the
 * grid itself.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Sysabex.SharePointColumnProtector.Business;
using Sysabex.SharePointColumnProtector.Resources;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace Sysabex.SharePointColumnProtector.Pages
{
	public class Admin : LayoutsPageBase
	{
		#region Controls

		protected EncodedLiteral litPageTopTitle;
		protected EncodedLiteral litPageTitle;
		protected EncodedLiteral litPageShortDesc;
		protected EncodedLiteral litPageSectionTitle;
		protected EncodedLiteral litPageDesc;

		protected SPGridView sgvContentTypeList;

		protected LinkButton lbnTurnOnAll;
		protected LinkButton lbnTurnOffAll;

		protected Button BtnResetSettings;

		#endregion //Controls

		#region Fields

		private Guid list_id;
		protected SPList list;

		/// <summary>
		/// The nullable backing field caches the trial check, so Trial.Expired runs at most once
		/// per page instance.
		/// </summary>
		private bool? valid;
		protected bool Valid
		{
			get
			{
				if (!valid.HasValue)
				{
					valid = !Trial.Expired(this.Page);
				}
				return valid.Value;
			}
		}

		public string listUrl;


		#endregion //Fields



		#region Page-events

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			this.list_id = UrlHelper.GetListID(this.Request);
			// The list is resolved in OnInit so Page_Load and the event handlers can use it.
			this.list = Web.Lists[list_id];
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// Show forbidden if permissions are not enough
			if (!list.DoesUserHavePermissions(SPBasePermissions.ManagePermissions))
			{
				SPUtility.Redirect("AccessDenied.aspx", SPRedirectFlags.Default, Context);
			}

			// On postback, skip synchronizing and binding here; each handler refreshes the grid
			// after its change.
			if (IsPostBack) { return; }

			ContentTypeManager contentTypeManager = new ContentTypeManager(Web, list_id);
			contentTypeManager.LoadConfiguration();
			// The configuration is loaded first, so Synchronize works on the stored state.
			contentTypeManager.Synchronize();

			RefreshView(contentTypeManager);
		}

		private void RefreshView(ContentTypeManager contentTypeManager)
		{
			// Indexes 0 and 1 depend on the column order declared for the grid; headers are set
			// again on every refresh.
			this.sgvContentTypeList.Columns[0].HeaderText =
				Sysabex_SharePointColumnProtector.AdminAspx_sgvContentTypeList_NameHeader;
			this.sgvContentTypeList.Columns[1].HeaderText =
				Sysabex_SharePointColumnProtector.AdminAspx_sgvContentTypeList_StatusHeader;

			this.sgvContentTypeList.DataSource = contentTypeManager.ContentTypes;
			this.sgvContentTypeList.DataBind();
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			litPageDesc.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_litPageDesc;

			litPageShortDesc.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_litPageShortDesc;

			litPageTitle.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_litPageTitle;

			litPageTopTitle.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_litPageTitle;

			litPageSectionTitle.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_litPageTitle;


			this.lbnTurnOffAll.ToolTip =
				Sysabex_SharePointColumnProtector.AdminAspx_lbnTurnOffAllToolTip;
			this.lbnTurnOnAll.ToolTip =
				Sysabex_SharePointColumnProtector.AdminAspx_lbnTurnOnAllToolTip;

			this.lbnTurnOffAll.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_lbnTurnOffAllText;
			this.lbnTurnOnAll.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_lbnTurnOnAllText;

			this.BtnResetSettings.Text =
				Sysabex_SharePointColumnProtector.AdminAspx_BtnResetSettings_Text;
			// The button posts back only if confirm returns true; choosing Cancel stops the reset.
			this.BtnResetSettings.Attributes.Add(
				"OnClick", "javascript:return confirm('" +
				Sysabex_SharePointColumnProtector.AdminAspx_BtnResetSettings_Confirmation + "');");


			// Once the trial has expired, both bulk links are disabled.
			this.lbnTurnOffAll.Enabled = this.Valid;
			this.lbnTurnOnAll.Enabled = this.Valid;
		}

		protected void sgvContentTypeList_OnRowCommand(object o, GridViewCommandEventArgs e)
		{
			if (e.CommandName != "SwitchPermissions") { return; }

			ContentTypeManager contentTypeManager = new ContentTypeManager(Web, list_id);
			contentTypeManager.LoadConfiguration();

			LinkButton lbnSwitchState = (LinkButton)e.CommandSource;
			// The direction comes from the clicked link's visible text. If it matches the
			// "available off" action text (case ignored), b_available becomes true; any other text
			// makes it false.
			bool b_available = 
				string.Compare(lbnSwitchState.Text, Sysabex_SharePointColumnProtector.ContentType_AvailableOffActionText, true) == 0;
			// CommandArgument holds the content type id of the clicked row.
			contentTypeManager.UpdateAvailablity(e.CommandArgument.ToString(), b_available);
			// Reloading makes SetEnabled and the rebound grid reflect the availability just
			// stored.
			contentTypeManager.LoadConfiguration();

			contentTypeManager.SetEnabled(b_available);
			RefreshView(contentTypeManager);
		}
		protected void lbnTurnAll_Click(object o, EventArgs e)
		{
			LinkButton lbn = (LinkButton)o;
			// CommandArgument must parse as "true" or "false"; any other value makes bool.Parse
			// throw.
			bool b_available = bool.Parse(lbn.CommandArgument);

			ContentTypeManager contentTypeManager = new ContentTypeManager(Web, list_id);
			contentTypeManager.LoadConfiguration();

			// This overload, with no content type id, sets availability for every content type at
			// once.
			contentTypeManager.UpdateAvailablity(b_available);
			contentTypeManager.Enabled = b_available;
			contentTypeManager.LoadConfiguration();

			RefreshView(contentTypeManager);
		}

		protected string GetNavigateUrl(string contentTypeId)
		{
			// The current page's absolute URL is passed as Source so the content type page can
			// return here.
			string s_source =
				UrlHelper.GetAbsoluteUrl(Web, this.Context, true);

			return UrlHelper.CreateQueryUrl(
				UrlHelper.GetServerRelativeUrl(this.Web) + GlobalConstants.ContentTypeAspxRelativeUrl,
				new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>(GlobalConstants.queryParameter_List, list_id.ToString()),
					new KeyValuePair<string, string>(GlobalConstants.queryParameter_ContentTypeId, contentTypeId),
					new KeyValuePair<string, string>(GlobalConstants.queryParameter_Source, s_source)
				});
		}

		protected void BtnOk_Click(object o, EventArgs e)
		{
			// With UseSource, SharePoint redirects to the Source query value when one is present;
			// otherwise it goes to the web URL.
			SPUtility.Redirect(this.Web.Url, SPRedirectFlags.UseSource, this.Context);
		}


		protected void BtnResetSettings_Click(object o, EventArgs e)
		{
			ContentTypeManager contentTypeManager = new ContentTypeManager(Web, list_id);
			// The reset is followed by turning protection off, so the grid shows the cleared,
			// disabled state.
			contentTypeManager.ResetSettings();
			contentTypeManager.Enabled = false;

			RefreshView(contentTypeManager);
		}

		#endregion //Page-events
	}
}
