/*
 * Code-behind for a XAML-defined user control that adds no behaviour beyond building its markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarValidateControl : UserControl
    {
        /// <summary>
        /// Elements named in the XAML stay null until InitializeComponent runs.
        /// </summary>
        public WBDesignerToolbarValidateControl()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
