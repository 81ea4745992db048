/*
 * User control whose constructor loads its XAML markup once, then casts the element named
 * LayoutRoot to a Grid and stores it.
 */
namespace WBDesignerProto4
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public class WBTreeLeafIcon_Item : UserControl
    {
        internal Grid LayoutRoot;
        private bool _contentLoaded;

        public WBTreeLeafIcon_Item()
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
            Application.LoadComponent(this, new Uri("/WBDesignerProto4;component/Tree%20Control/Tree%20Leaf%20Icons/WBTreeLeafIcon_I" +
                        "tem.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)base.FindName("LayoutRoot");
        }
    }
}
