using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /* No events, used as a background for Down controls */

    public partial class WBDesignerStateBackgroundDown : UserControl
    {
        public WBDesignerStateBackgroundDown()
        {
            InitializeComponent();
        }
    }
}
