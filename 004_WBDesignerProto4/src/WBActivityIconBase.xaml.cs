using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4 {
	public abstract partial class WBActivityIconBase : UserControl {
		/// <summary>
		/// Loads the shared markup, which declares no content.
		/// </summary>
		public WBActivityIconBase() {
			InitializeComponent();
		}

		/// <summary>
		/// Each concrete icon type supplies its own caption.
		/// </summary>
		public abstract string Title { get; set; }
	}
}
