/*
 * A UserControl whose only addition is a GUID string property.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
	public class WBActivityChildGuid : UserControl
	{
		public string GUID
		{
			get;
			set;
		}
	}
}
