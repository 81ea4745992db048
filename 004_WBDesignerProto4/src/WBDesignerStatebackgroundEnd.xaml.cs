/*
 * Code-behind for a user control that only loads its markup through InitializeComponent and adds
 * no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class WBDesignerStateBackgroundEnd : UserControl
	{
		public WBDesignerStateBackgroundEnd()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
}
