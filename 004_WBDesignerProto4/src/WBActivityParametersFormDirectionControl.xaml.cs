/*
 * Code-behind of a XAML user control whose InnerText reads and writes its tbxDescription text box.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBActivityParametersFormDirectionControl : UserControl
    {
        public string InnerText
        {
            get { return tbxDescription.Text; }
            set { tbxDescription.Text = value; }
        }

        public WBActivityParametersFormDirectionControl()
        {
            InitializeComponent();
        }
    }
}
