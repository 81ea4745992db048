/*
 * User control whose constructor loads its XAML markup and binds the LayoutRoot grid from it.
 */
namespace WBDesignerProto4
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public class WBButtonIconRemove : UserControl
    {
        internal Grid LayoutRoot;
        /// <summary>
        /// Set before loading, so later InitializeComponent calls return early and the markup loads
        /// once.
        /// </summary>
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WBDesignerProto4;component/Forms/WBButton/WBButtonIcon/WBButtonIconRemove.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)base.FindName("LayoutRoot");
        }

        public WBButtonIconRemove()
        {
            this.InitializeComponent();
        }
    }
}
