/*
 * Collects the fixed strings the column protector uses. Layout paths are built by concatenating
 * from one `_layouts` folder. Image locations are either relative or app-relative with "~/". The
 * class also holds page URLs, query-string keys, and identifiers and internal names of list
 * fields. Every member is a compile-time constant, so the concatenations are resolved at build
 * time.
 */
namespace Sysabex.SharePointColumnProtector.Business
{
	public static class GlobalConstants
	{
		#region static paths

		/// <summary>
		/// Root of every path below. It has no leading slash, so callers must prefix it;
		/// Admin.GetNavigateUrl puts the web's server-relative URL in front of it.
		/// </summary>
		private const string layoutsDir =
			"_layouts/Sysabex.SharePointColumnProtector/";

		private const string layoutsImagesDir =
			layoutsDir + "img/";

		private const string layoutsUserControlsDir =
			layoutsDir + "UserControls/";

		private const string columnPermissionItemUserControl =
			"ColumnPermissionItem.ascx";


		private const string adminAspx = "admin.aspx";
		private const string contentTypeAspx = "ContentType.aspx";


		#endregion //static paths

		#region Images

		/// <summary>
		/// Unlike the other images, this one has no "~/" prefix, so it stays relative to whatever
		/// base its consumer resolves it against.
		/// </summary>
		internal const string MenuActionImageLocation =
			layoutsImagesDir + "scpmenuaction.gif";

		/// <summary>
		/// The "~/" prefix makes these paths application-relative, so ASP.NET resolves them against
		/// the application root.
		/// </summary>
		internal const string DownImageLocation =
			"~/" + layoutsImagesDir + "scpmemberdl.gif";

		internal const string EnableAllImageLocation =
			"~/" + layoutsImagesDir + "scpCHECKALL.GIF";

		internal const string CopyPermissionsImageLocation =
			"~/" + layoutsImagesDir + "scpCopyPermissions.gif";


		#endregion //images

		#region UserControls


		internal const string UC_ColumnPermissionItemLocation =
			layoutsUserControlsDir + columnPermissionItemUserControl;

		#endregion //UserControls


		#region Pages
		internal const string AdminAspxLocation =
			layoutsDir + adminAspx;

		/// <summary>
		/// Admin.GetNavigateUrl appends this to the web's server-relative URL to build the link to
		/// the per-content-type page.
		/// </summary>
		public const string ContentTypeAspxRelativeUrl =
			layoutsDir + contentTypeAspx;
		#endregion //Pages


		#region Query-Parameter
		/// <summary>
		/// Admin.GetNavigateUrl uses these keys: "List" carries the list Guid, "ctId" the content
		/// type id, and "Source" the return URL.
		/// </summary>
		internal const string queryParameter_List = "List";
		internal const string queryParameter_Mode = "mode";
		internal const string queryParameter_Source = "Source";
		internal const string queryParameter_ContentTypeId = "ctId";
		#endregion //Query-Parameter

		#region internal statics

		/// <summary>
		/// The doubled backslash is a C# escape, so the runtime value holds a single backslash
		/// between the two parts.
		/// </summary>
		internal const string systemUserName =
			"SHAREPOINT\\system";

		internal const string listsColumnPermissionItemAssemblyName =
			"B5367BEA-0E97-4743-9216-19B90240F105";

		internal const string titleFieldId =
			"fa564e0f-0c70-4ab9-b863-0177e6ddd247";

		internal const string nonMenuTitleFieldInternalName =
			"LinkTitleNoMenu";
		internal const string titleFieldInternalName =
			"LinkTitle";

		internal const string createdFieldId =
			"8c06beca-0777-48f7-91c7-6da68bc07b69";

		internal const string createdFieldInternalName = "Created";
		internal const string modifiedFieldInternalName = "Modified";
		internal const string authorFieldInternalName = "Author";
		internal const string editorFieldInternalName = "Editor";
		internal const string uiVersionStringFieldInternalName = "_UIVersionString";
		/// <summary>
		/// "_x0020_" is SharePoint's encoding of a space inside a field internal name.
		/// </summary>
		internal const string createdByFieldInternalName = "Created_x0020_By";
		internal const string modifiedByFieldInternalName = "Modified_x0020_By";
		internal const string fileLeafRefFieldId = "8553196d-ec8d-4564-9861-3dbe931050c8";
		internal const string linkFilenameFieldInternalName = "LinkFilename";
		internal const string linkFilenameNoMenuFieldInternalName = "LinkFilenameNoMenu";

		#endregion //internal statics
	}
}
