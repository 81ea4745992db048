namespace WBDesignerProto4 {
    using System.Windows.Controls;
    
    
    public partial class WBDesignerToolbarStateControl : UserControl {
        
        public WBDesignerToolbarStateControl() {
            InitializeComponent();
        }
    }
}
