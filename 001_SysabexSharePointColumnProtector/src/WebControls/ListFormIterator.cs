using System;
using System.Web.UI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Sysabex.SharePointColumnProtector.WebControls
{
	/// <summary>
	/// Field iterator for list forms that hides fields the current user may not see or edit, but
	/// only while the feature is active, the content type is enabled and available, and the trial
	/// has not expired.
	/// </summary>
	public class ListFormIterator : ListFieldIterator
	{
		/// <summary>
		/// Initializes a new instance of the ListFormIterator class.
		/// </summary>
		public ListFormIterator() : base() { }

		#region Fields

		private Business.ContentTypeManager contentTypeManager;
		private SPUser currentUser;
		private bool initialized;
		/// <summary>
		/// Starts true, so fields are not filtered unless a trial check has run and reported it not
		/// expired.
		/// </summary>
		private bool trial = true;

		#endregion //Fields



		#region Methods

		/// <summary>
		/// Creates the child controls of the <see cref="T:Sysabex.SharePointColumnProtector.WebControls.ListFormIterator" />.
		/// </summary>
		protected override void CreateChildControls()
		{
			string s_contentTypeId;

			// A saved item always uses its own content type; otherwise an explicit ContentTypeID in
			// the query string wins, and failing that the list's first content type.
			if (Page.Request.QueryString["ContentTypeID"] == null || (ListItem != null && ListItem.ID > 0))
			{
				if (ListItem.ContentType == null)
				{
					SPContentTypeId contentTypeId = List.ContentTypes[0].Id;
					s_contentTypeId = contentTypeId.ToString();
				}
				else
				{
					s_contentTypeId = ListItem.ContentType.Id.ToString();
				}
			}
			else
			{
				s_contentTypeId =
					Page.Request.QueryString["ContentTypeID"];
			}

			currentUser = SPContext.Current.Web.CurrentUser;
			// These fields must be set before base.CreateChildControls, which calls
			// IsFieldExcluded for each field.
			initialized = Business.FeatureHelper.ScpFeatureActivated(SPContext.Current);

			if (initialized)
			{
				contentTypeManager =
					new Business.ContentTypeManager(
					this.Web,
					base.ListId, s_contentTypeId);

				if (contentTypeManager.Enabled)
				{
					trial = Business.Trial.Expired();
				}
			}

			base.CreateChildControls();
		}

		/// <summary>
		/// When overridden in a derived class, this method returns a
		/// Boolean value whether field is to return true or false if field is excluded.
		/// </summary>
		/// <returns>
		/// <b>true</b> if the field is excluded; otherwise <b>false</b>.
		/// </returns>
		/// <param name="field">The field.</param>
		protected override bool IsFieldExcluded(SPField field)
		{
			if (base.IsFieldExcluded(field))
			{
				return true;
			}
			if (!initialized || !contentTypeManager.Enabled || !contentTypeManager.Exists
				|| !contentTypeManager.ContentTypeAvailable || trial)
			{
				// When protection is inactive, only the base exclusion rules apply.
				return base.IsFieldExcluded(field);
			}

			// An explicit deny hides the field in every form mode, before any other check.
			if (contentTypeManager.Deny(field, currentUser))
			{
				return true;
			}

			Business.WBFieldPermissions WBFieldPermissions =
				new Business.WBFieldPermissions(ListItem);

			// permissions for display mode
			if (SPContext.Current.FormContext.FormMode == SPControlMode.Display
				&& !WBFieldPermissions.IsListFieldDisplayAllowed(field.InternalName))
			{
				return true;
			}
			// In display mode a display grant shows the field; otherwise the field falls through
			// to the edit checks below, so edit rights can still make it visible.
			if (SPContext.Current.FormContext.FormMode == SPControlMode.Display
				&& contentTypeManager.Display(field, currentUser))
			{
				return false;
			}

			// permissions for edit mode
			if (!WBFieldPermissions.IsListFieldEditAllowed(field.InternalName))
			{
				return true;
			}
			// The field is shown only when the manager grants edit rights.
			return !contentTypeManager.Edit(field, currentUser);
		}
		#endregion //Methods
	}
}
