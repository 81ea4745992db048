/*
 * A toolbar user control that the user can drag around the designer and whose icons get
 * culture-dependent tooltips. Dragging runs through three mouse handlers that share the captured
 * flag, the last pointer position and the global WBObjectManager.wbEditorMode. MouseDown switches
 * the mode from Normal to MoveWindow. MouseMove shifts the margin by each pointer delta. MouseUp
 * restores Normal.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarControl : UserControl
    {
        public WBDesignerToolbarControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Copies each icon's tooltip from WBInterfaceCultureVariables.WBICVToolTips at call time,
        /// so calling it again picks up changed values.
        /// </summary>
        public void UpdateToolTips()
        {
            ToolTipService.SetToolTip(Icon_AddState,
                WBInterfaceCultureVariables.WBICVToolTips.NewStateIcon);
            ToolTipService.SetToolTip(Icon_AddAction,
                WBInterfaceCultureVariables.WBICVToolTips.NewActionIcon);
            ToolTipService.SetToolTip(Icon_AssociateWorkflow,
                WBInterfaceCultureVariables.WBICVToolTips.AssociateIcon);
            ToolTipService.SetToolTip(Icon_LoadWorkflow,
                WBInterfaceCultureVariables.WBICVToolTips.LoadIcon);
            ToolTipService.SetToolTip(Icon_BackToList,
                WBInterfaceCultureVariables.WBICVToolTips.BackToListIcon);
            ToolTipService.SetToolTip(Icon_Validate,
                WBInterfaceCultureVariables.WBICVToolTips.ValidateIcon);
            ToolTipService.SetToolTip(Icon_Properties,
                WBInterfaceCultureVariables.WBICVToolTips.PropertiesIcon);
            ToolTipService.SetToolTip(Icon_SaveWorkflow,
                WBInterfaceCultureVariables.WBICVToolTips.SaveIcon);
            ToolTipService.SetToolTip(Icon_WorkflowParameters,
                WBInterfaceCultureVariables.WBICVToolTips.WorkflowParametersIcon);
        }
        #region SPECJALNE KOMENDY INTERFEJSU
        /// <summary>
        /// The returned value decides whether the event counts as handled.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // W®¿cz procedurê wychwytuj¹c¹ zwolnienie myszki poza obszarem aplikacji
            e.Handled = WBObjectManager.wbDesigner.WhenMouseUpBeyondDesigner(sender, e);
        }
        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Walks up the Path → Canvas → Grid → UserControl chain. If the item or any parent along
        /// it is not of the expected type, a null appears and the next Parent access throws.
        /// </summary>
        private UserControl GetParentControl(object item)
        {
            Path path = item as Path;
            Canvas canvas = path.Parent as Canvas;
            Grid grid = canvas.Parent as Grid;
            UserControl control = grid.Parent as UserControl;
            return control;
        }

        #region PRZESUNIÊCIE OKNA TOOLBARA
        /// <summary>
        /// Shared drag state between the three handlers below; positions are root-relative and
        /// reset to -1 when no drag is active.
        /// </summary>
        new private bool isMouseCaptured;
        new private double mouseVerticalPosition;
        new private double mouseHorizontalPosition;
        private void Handle_MouseDown(object sender, MouseEventArgs args)
        {
            // Guard against starting a drag while the editor is in another mode.
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.MoveWindow;

                var path = sender as Path;

                mouseVerticalPosition = args.GetPosition(null).Y;
                mouseHorizontalPosition = args.GetPosition(null).X;

                isMouseCaptured = true;
                path.CaptureMouse();
                double posY;
                // A bottom-aligned toolbar is converted to top alignment at its current spot, so
                // later moves only need the top margin. For example, designer height 600, height
                // 40 and bottom margin 10 give a top of 550.
                if (this.VerticalAlignment == VerticalAlignment.Bottom)
                {
                    posY = WBObjectManager.wbDesigner.ActualHeight - this.Height - this.Margin.Bottom;
                    this.VerticalAlignment = VerticalAlignment.Top;
                }
                else
                {
                    posY = this.Margin.Top;
                }
                // Right and bottom margins are zeroed so that only left and top position the
                // toolbar.
                this.Margin = new Thickness(this.Margin.Left, posY, 0, 0);
                
                
            }
        }
        private void Handle_MouseUp(object sender, MouseEventArgs args)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.MoveWindow)
            {
                var path = sender as Path;
                isMouseCaptured = false;
                path.ReleaseMouseCapture();
                // Marks that no drag is in progress.
                mouseVerticalPosition = -1;
                mouseHorizontalPosition = -1;
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
            }
        }
        private void Handle_MouseMove(object sender, MouseEventArgs args)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.MoveWindow && isMouseCaptured)
            {
                double x, y, top, left;

                // Delta since the previous move. If the last Y was 100 and the pointer is now at
                // 105 with a top margin of 550, the new top is 555.
                y = args.GetPosition(null).Y - mouseVerticalPosition;
                x = args.GetPosition(null).X - mouseHorizontalPosition;

                top = y + this.Margin.Top;
                left = x + this.Margin.Left;

                this.Margin = new Thickness(left, top, 0, 0);

                // Storing the current position makes each move apply only its own increment.
                mouseVerticalPosition = args.GetPosition(null).Y;
                mouseHorizontalPosition = args.GetPosition(null).X;
            }
        }
        #endregion


    }
}
