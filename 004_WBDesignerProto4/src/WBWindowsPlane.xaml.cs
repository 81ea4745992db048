/*
 * A Canvas whose FitWindow sets its Width and Height directly to the given values, with no
 * scaling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public partial class WBWindowsPlane : Canvas
	{
		public WBWindowsPlane()
		{
			InitializeComponent();
		}

		public void FitWindow(double width, double height)
		{
			Width = width;
			Height = height;
		}
	}
}
