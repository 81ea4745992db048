/*
 * Blue activity toolbox icon. Construction runs the base constructor first, which loads the base
 * markup. It then loads the Blue markup and binds its canvas, four rectangles and text block by
 * name. Title reads and writes the text block's text. This flag is separate from the base class's
 * flag, so each markup loads once.
 */
#pragma warning disable 1591

namespace WBDesignerProto4 {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	using System.Windows.Shapes;
	
	
	public partial class WBActivityToolboxIconBlue : WBDesignerProto4.WBActivityToolboxIconBase {
		
		internal System.Windows.Controls.Canvas LayoutRoot;
		
		internal System.Windows.Shapes.Rectangle Rectangle;
		
		internal System.Windows.Shapes.Rectangle Rectangle_386;
		
		internal System.Windows.Shapes.Rectangle Rectangle_387;
		
		internal System.Windows.Shapes.Rectangle Rectangle_388;
		
		internal System.Windows.Controls.TextBlock textblock;
		
		private bool _contentLoaded;
		
		public WBActivityToolboxIconBlue() {
			InitializeComponent();
		}
		
		/// <summary>
		/// InitializeComponent
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public new void InitializeComponent() {
			if (_contentLoaded) {
				return;
			}
			_contentLoaded = true;
			System.Windows.Application.LoadComponent(this, new System.Uri("/WBDesignerProto4;component/Activity%20Diagram/Toolbox/WBActivityToolboxIcon" +
						"Blue.xaml", System.UriKind.Relative));
			this.LayoutRoot = ((System.Windows.Controls.Canvas)(this.FindName("LayoutRoot")));
			this.Rectangle = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle")));
			this.Rectangle_386 = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle_386")));
			this.Rectangle_387 = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle_387")));
			this.Rectangle_388 = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle_388")));
			this.textblock = ((System.Windows.Controls.TextBlock)(this.FindName("textblock")));
		}

        /// <summary>
        /// Relies on InitializeComponent having found textblock; if the markup lacks that name, the
        /// cast yields null and both accessors throw.
        /// </summary>
        public override string Title { 
            get { return textblock.Text; } 
            set { textblock.Text = value; }
        }
	}
}
#pragma warning restore 1591
