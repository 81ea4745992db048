/*
 * Code-behind of a XAML user control; InnerText reads and writes its tbxDescription text box.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBFormDescription : UserControl
    {
        public string InnerText
        {
            get { return tbxDescription.Text; }
            set { tbxDescription.Text = value; }
        }

        public WBFormDescription()
        {
            InitializeComponent();
        }
    }
}
