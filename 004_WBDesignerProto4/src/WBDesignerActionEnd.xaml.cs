/*
 * A handle for the end point of an action, placed at Z-index 115 on its canvas. Pressing it asks
 * the shared designer to start moving the end of ParentActionControl and marks the event handled,
 * so ParentActionControl must be set before the first press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerActionEnd : UserControl
    {
        public WBActionControl ParentActionControl;

        public WBDesignerActionEnd()
        {
            InitializeComponent();
            this.SetValue(Canvas.ZIndexProperty, 115);
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WBObjectManager.wbDesigner.StartActionMove(ParentActionControl, WBActionMoveType.MoveEnd);
            e.Handled = true;
        }
    }
}
