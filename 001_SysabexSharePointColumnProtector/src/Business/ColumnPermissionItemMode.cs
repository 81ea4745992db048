using Microsoft.SharePoint;

namespace Sysabex.SharePointColumnProtector.Business
{
	/// <summary>
	/// defines the mode of a column permission item
	/// </summary>
	public enum ColumnPermissionItemMode
	{
		/// <summary>
		/// Header, Item and AlternatingItem tell header rows apart from normal and alternating item
		/// rows.
		/// </summary>
		Header,
		Item,
		AlternatingItem
	}
}
