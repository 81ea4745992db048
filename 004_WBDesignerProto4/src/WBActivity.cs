/*
 * A Canvas that carries an activity's GUID, parent GUID, next-activity GUID and type names as
 * plain string properties.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
	public class WBActivity : Canvas
	{
		public string GUID
		{
			get;
			set;
		}

		public string ParentObjectGUID
		{
			get;
			set;
		}

		public string NextActivityGuid
		{
			get;
			set;
		}

		public string TypeName
		{
			get;
			set;
		}

		public string TypeNamespaceName
		{
			get;
			set;
		}
	}
}
