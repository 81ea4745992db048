/*
 * User control that only loads its markup-defined content when constructed.
 */
namespace WBDesignerProto4 {
	public partial class WBTreeLeafIcon_ItemCollection : System.Windows.Controls.UserControl {
		public WBTreeLeafIcon_ItemCollection() {
			this.InitializeComponent();
		}
	}
}
