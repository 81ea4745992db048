/*
 * Abstract user control for activity toolbox icons. Subclasses supply Title. The constructor loads
 * this class's own markup before any subclass constructor body runs.
 */
#pragma warning disable 1591

namespace WBDesignerProto4 {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	
	
	public abstract partial class WBActivityToolboxIconBase : System.Windows.Controls.UserControl {
        public abstract string Title { get; set; }

		/// <summary>
		/// Set before loading, so repeat calls on one instance skip LoadComponent.
		/// </summary>
		private bool _contentLoaded;
		
		public WBActivityToolboxIconBase() {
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
			System.Windows.Application.LoadComponent(this, new System.Uri("/WBDesignerProto4;component/Activity%20Diagram/Toolbox/WBActivityToolboxIcon" +
						"Base.xaml", System.UriKind.Relative));
		}
	}
}
#pragma warning restore 1591
