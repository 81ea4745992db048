using System.Windows.Controls;

namespace WBDesignerProto4
{
    /// <summary>
    /// A button of the designer's forms: an icon area and a caption beside it, or a caption alone;
    /// its users hide the parts they do not show and handle its mouse events.
    /// </summary>
    public partial class WBButton : UserControl
    {
        public WBButton()
        {
            InitializeComponent();
        }
    }
}
