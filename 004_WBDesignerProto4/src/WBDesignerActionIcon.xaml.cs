/*
 * Shows one of two glyphs, edit or delete, for a parent action control and turns a left click into
 * the matching action. Setting DesignerActionIconType builds the glyph control and adds it to
 * LayoutRoot. The click handler then switches on the same type to call the parent's OpenEditWindow
 * or its meta's Delete. Clicks do nothing outside Normal editor mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerActionIcon : UserControl
    {
        public WBActionControl ParentActionControl;
        Control _control;
        WBDesignerActionIconType _designerActionIconType;
        public WBDesignerActionIcon()
        {
            InitializeComponent();
        }

        public WBDesignerActionIconType DesignerActionIconType
        {
            get 
            {
                return _designerActionIconType; 
            }
            set 
            {
                _designerActionIconType = value;
                _setActionIcon();
            }
        }

        void _setActionIcon()
        {
            if (_designerActionIconType == WBDesignerActionIconType.Edit)
            {
                this._control = new WBDesignerActionIconEdit();
            }
            if (_designerActionIconType == WBDesignerActionIconType.Delete)
            {
                this._control = new WBDesignerActionIconDelete();
            }
            this.LayoutRoot.Children.Add(_control);
            _control.HorizontalAlignment = HorizontalAlignment.Stretch;
            _control.VerticalAlignment = VerticalAlignment.Stretch;
            _control.Margin = new Thickness(0, 0, 0, 0);
            // The glyph takes this control's Width and Height once, when the type is set, so later
            // resizes don't reach it. If either is unset (NaN), the glyph stays auto-sized and the
            // Stretch alignment fills the space.
            _control.Width = this.Width;
            _control.Height = this.Height;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {   // **** editor - ONLY
            // ParentActionControl must already be assigned when a click arrives here, because both
            // cases call through it.
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                switch (this._designerActionIconType)
                {
                    case WBDesignerActionIconType.Edit:
                        ParentActionControl.OpenEditWindow();
                        break;
                    case WBDesignerActionIconType.Delete:
                        ParentActionControl.wbActionMeta.Delete(true);
                        break;
                }
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
