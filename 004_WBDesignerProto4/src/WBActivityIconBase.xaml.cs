using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4 {
	public abstract partial class WBActivityIconBase : UserControl {
		/// <summary>
		/// The shared markup declares no content, so there is none to load; each icon loads its own.
		/// </summary>
		public WBActivityIconBase() {
		}

		/// <summary>
		/// Each concrete icon type supplies its own caption.
		/// </summary>
		public abstract string Title { get; set; }
	}
}
