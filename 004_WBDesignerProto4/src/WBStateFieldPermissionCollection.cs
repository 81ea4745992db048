/*
 * A Canvas subclass with no members of its own.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace WBDesignerProto4
{
	public class WBStateFieldPermissionCollection : Canvas
	{
	}
}
