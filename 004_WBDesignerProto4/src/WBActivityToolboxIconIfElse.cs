/*
 * Loads the if/else activity's toolbox icon from XAML and binds its named canvas, four rectangles
 * and text block to fields, so the Title override can read and write the caption shown on the
 * icon. The constructor calls InitializeComponent, which loads the markup and then looks up each
 * element by name.
 */
#pragma warning disable 1591

namespace WBDesignerProto4 {
    
    
    /// <summary>
    /// WBActivityToolboxIconIfElse
    /// </summary>
    public class WBActivityToolboxIconIfElse : WBDesignerProto4.WBActivityToolboxIconBase {
        
        internal System.Windows.Controls.Canvas LayoutRoot;
        internal System.Windows.Shapes.Rectangle Rectangle;
        internal System.Windows.Shapes.Rectangle Rectangle_386;
        internal System.Windows.Shapes.Rectangle Rectangle_387;
        internal System.Windows.Shapes.Rectangle Rectangle_388;
        internal System.Windows.Controls.TextBlock textblock;
        /// <summary>
        /// Set on the first InitializeComponent call so later calls return at once instead of
        /// reloading the markup.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Title
        /// </summary>
        public override string Title {
            get {
                return this.textblock.Text;
            }
            set {
                this.textblock.Text = value;
            }
        }

        public WBActivityToolboxIconIfElse() {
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/WBDesignerProto4;component/Activity%20Diagram/Toolbox/WBActivityToolboxIconIf" +
                        "Else.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Canvas)(this.FindName("LayoutRoot")));
            this.Rectangle = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle")));
            this.Rectangle_386 = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle_386")));
            this.Rectangle_387 = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle_387")));
            this.Rectangle_388 = ((System.Windows.Shapes.Rectangle)(this.FindName("Rectangle_388")));
            this.textblock = ((System.Windows.Controls.TextBlock)(this.FindName("textblock")));
        }
    }
}
#pragma warning restore 1591
