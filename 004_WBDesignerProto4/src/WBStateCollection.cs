/*
 * A Canvas subclass that adds nothing to Canvas.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace WBDesignerProto4
{
	public class WBStateCollection : Canvas
	{
	}
}
