namespace Sysabex.SharePointColumnProtector.Business
{
	/// <summary>
	/// defines wether to use <see cref="P:Microsoft.SharePoint.SPListItem.Roles"/> for display or edit permission
	/// </summary>
	public enum SCPPermissionMode
	{
		/// <summary>
		/// uses <see cref="P:Microsoft.SharePoint.SPListItem.Roles"/> for display permission
		/// </summary>
		Display = 0,

		/// <summary>
		/// uses <see cref="P:Microsoft.SharePoint.SPListItem.Roles"/> for edit permission
		/// </summary>
		Edit = 1,

		/// <summary>
		/// uses <see cref="P:Microsoft.SharePoint.SPListItem.Roles"/> for display or edit permission
		/// </summary>
		All = 2
	}
}
