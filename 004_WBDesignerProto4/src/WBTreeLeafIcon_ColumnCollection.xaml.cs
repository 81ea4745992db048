/*
 * User control whose content is loaded entirely from its markup when constructed.
 */
namespace WBDesignerProto4 {
	public partial class WBTreeLeafIcon_ColumnCollection : System.Windows.Controls.UserControl {
		public WBTreeLeafIcon_ColumnCollection() {
			this.InitializeComponent();
		}
	}
}
