/*
 * A small icon on a state shape that holds an edit, delete or add-action child control, chosen by
 * its type, and acts on its parent state control when left-clicked. Setting DesignerStateIconType
 * builds that child and adds it to LayoutRoot, so InitializeComponent must already have run; the
 * constructor does this. A click is ignored while the parent's icon panel is collapsed or mostly
 * faded. It acts only when the editor is in Normal mode. ParentStateControl must be assigned
 * before any click arrives, since it is read without a null check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBDesignerStateIcon : UserControl
    {
        private WBDesignerStateIconType _designerStateIconType;

        public WBDesignerStateIconType DesignerStateIconType
        {
            get { return _designerStateIconType; }
            set 
            { 
                _designerStateIconType = value;
                // Each assignment runs _setStateIcon, which adds the matching child to LayoutRoot.
                _setStateIcon();
            }
        }

        /// <summary>
        /// Child control created for the current icon type and placed inside LayoutRoot.
        /// </summary>
        private Control _control;
        /// <summary>
        /// Read on every click for its icon panel, its state meta and its action handlers.
        /// </summary>
        public WBStateControl ParentStateControl;

        internal Grid LayoutRoot;
        private bool _contentLoaded;

        public WBDesignerStateIcon()
        {
            InitializeComponent();
            // Its markup, loaded without a class, cannot name the handler.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(UserControl_MouseLeftButtonDown);
        }

        private void _setStateIcon()
        {
            switch (_designerStateIconType)
            {
                case WBDesignerStateIconType.Edit: { _control = new WBDesignerStateIconEdit(); break;}
                case WBDesignerStateIconType.Delete: { _control = new WBDesignerStateIconDelete(); break; }
                case WBDesignerStateIconType.AddNewAction: { _control = new WBDesignerStateIconAddAction(); break; }
                default: break;
            }

            LayoutRoot.Children.Add(_control);
            _control.HorizontalAlignment = HorizontalAlignment.Stretch;
            _control.VerticalAlignment = VerticalAlignment.Stretch;
            _control.Margin = new Thickness(0, 0, 0, 0);
            // Width and Height are copied once here, so a later resize of this icon does not reach
            // the child through this code.
            _control.Width = this.Width;
            _control.Height = this.Height;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ParentStateControl.wbDesignerStateIconPanel.Visibility == Visibility.Collapsed) return;
            // A panel faded below 0.3 opacity, for example 0.25 during a fade, counts as not
            // clickable, while 0.3 lets the click through.
            if (ParentStateControl.wbDesignerStateIconPanel.Opacity < 0.3) return;
                
            switch (_designerStateIconType)
            {
                case WBDesignerStateIconType.Edit:
                    {
                        if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                        {
                            // The edit window opens only if the state is not already being edited;
                            // only then is the click marked handled so it stops bubbling.
                            if (!ParentStateControl.wbStateMeta.IsEdited)
                            {
                                ParentStateControl.OpenEditWindow();
                                e.Handled = true;
                            }
                        }
                        break;
                    }
                case WBDesignerStateIconType.Delete:
                    {
                        if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                        {
                            // No Handled flag is set here, so the click still bubbles to parent
                            // elements after the delete.
                            ParentStateControl.wbStateMeta.Delete();
                        }
                        break;
                    }
                case WBDesignerStateIconType.AddNewAction:
                    {
                        if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                        {
                            // The add starts at the click point measured against the designer's
                            // main canvas, and then the parent shows its action handlers.
                            WBObjectManager.wbDesigner.StartActionAdd(e.GetPosition(WBObjectManager.wbDesigner.cnvMain).X, e.GetPosition(WBObjectManager.wbDesigner.cnvMain).Y);
                            ParentStateControl.ShowActionHandlers();
                        }
                        break;
                    }

                default:
                    break;
            }
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/WBDesignerProto4;component/Interface/Controls/WBDesignerStateIcon/WBDesignerStateIcon.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
        }
    }
}
