/*
 * A standard activity icon whose Title property is read from and written straight to the textblock
 * element, so setting the title changes the displayed text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActivityIconStandard : WBActivityIconBase
    {
        public override string Title
        {
            get
            {
                return textblock.Text;
            }
            set
            {
                textblock.Text = value;
            }
        }

        public WBActivityIconStandard()
        {
            InitializeComponent();
        }
    }
}
