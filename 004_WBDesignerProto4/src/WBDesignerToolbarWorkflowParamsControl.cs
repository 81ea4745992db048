/*
 * A user control whose only code loads its XAML once, guarded by _contentLoaded, and binds the
 * named root Grid to LayoutRoot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBDesignerToolbarWorkflowParamsControl : UserControl
    {
        internal Grid LayoutRoot;
        private bool _contentLoaded;

        public WBDesignerToolbarWorkflowParamsControl()
        {
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WBDesignerProto4;component/Interface/Controls/WBDesignerToolbar/WBDesignerToolbarWorkflowParamsControl.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
        }
    }
}
