/*
 * Tree leaf icon for list items. Its constructor loads the icon's XAML markup once per instance,
 * guarded by a flag, and then binds the markup's root grid to LayoutRoot by name so code can reach
 * it.
 */
#pragma warning disable 1591

namespace WBDesignerProto4 {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	
	
	public partial class WBTreeLeafIcon_List : System.Windows.Controls.UserControl {
		
		internal System.Windows.Controls.Grid LayoutRoot;
		
		private bool _contentLoaded;
		
		public WBTreeLeafIcon_List() {
			InitializeComponent();
		}
		
		/// <summary>
		/// InitializeComponent
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			System.Windows.Application.LoadComponent(this, new System.Uri("/WBDesignerProto4;component/Tree%20Control/Tree%20Leaf%20Icons/WBTreeLeafIco" +
						"n_List.xaml", System.UriKind.Relative));
			this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
		}
	}
}
#pragma warning restore 1591
