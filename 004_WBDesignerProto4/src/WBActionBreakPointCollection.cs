/*
 * A Canvas subclass that adds nothing beyond the base constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace WBDesignerProto4
{
	public class WBActionBreakPointCollection : Canvas
	{
		public WBActionBreakPointCollection() : base()
		{
		}
	}
}
