/*
 * A user control that only loads its markup-defined content and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBNewLookupConditionControl : UserControl
    {
        public WBNewLookupConditionControl()
        {
            InitializeComponent();
        }
    }
}
