/*
 * Activity icon built on WBActivityIconBase; its Title override reads and writes the text of the
 * XAML text block, so setting Title changes the caption shown on the icon.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBActivityIconIfElse : WBActivityIconBase
    {
        public override string Title
        {
            get
            {
                return this.textblock.Text;
            }
            set
            {
                this.textblock.Text = value;
            }
        }

        public WBActivityIconIfElse()
        {
            InitializeComponent();            
        }
    }
}
