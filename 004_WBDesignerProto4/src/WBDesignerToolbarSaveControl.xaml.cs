/*
 * User control that loads its XAML markup in the constructor and then fetches the LayoutRoot grid
 * by name.
 */
namespace WBDesignerProto4
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public class WBDesignerToolbarSaveControl : UserControl
    {
        /// <summary>
        /// Null until InitializeComponent has loaded the markup.
        /// </summary>
        internal Grid LayoutRoot;
        private bool _contentLoaded;

        public WBDesignerToolbarSaveControl()
        {
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WBDesignerProto4;component/Interface/Controls/WBDesignerToolbar/WBDesignerToolbarSaveControl.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)base.FindName("LayoutRoot");
        }
    }
}
