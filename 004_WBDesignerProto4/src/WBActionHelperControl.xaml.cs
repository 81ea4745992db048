using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// This class is a helper class for action drawing.
    /// </summary>
    public partial class WBActionHelperControl : UserControl
    {
        RotateTransform rt;

        /// <summary>
        /// This class is a helper class for action drawing.
        /// </summary>
        public WBActionHelperControl()
        {
            InitializeComponent();
            _init();
        }

        private void _init()
        {
            // Disabled so the helper overlay does not take mouse input meant for the states
            // underneath.
            this.IsEnabled = false; //the helper should not be able to catch fire events
            this.SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexActionHelper); //it's onTop of everything
        }

        /// <summary>
        /// This method creates a connection between Action points. 
        /// </summary>
        public void Render(int viewX, int viewY, int viewZ, double mouseX, double mouseY, WBStateControl firstState, WBActionHandlerControl firstStateActionHandlerControl)
        {
            //get the start-grid position from the source state
            WBActionHandlerPosition firstStatePoint = WBHelper.TranslateIndexToPosition(firstStateActionHandlerControl.ActionHandlerMeta.ID);

            //transform to the actual positions, since we are working with a different coordinate system
            double destX = mouseX - firstStateActionHandlerControl.RealPositionX;
            // Line end is relative to the handler, as the control itself is placed at the
            // handler's position.
            double destY = mouseY - firstStateActionHandlerControl.RealPositionY;
            double sourceX = firstStateActionHandlerControl.RealPositionX;
            double sourceY = firstStateActionHandlerControl.RealPositionY;
            double midX = destX / 2;
            double midY = destY / 2;

            //render
            designerActionLine.Render(0, 0, destX, destY);
            // The control moves to the source, so the line is drawn from its local origin (0,0) to
            // the relative mouse offset.
            this.SetValue(Canvas.LeftProperty, sourceX);
            this.SetValue(Canvas.TopProperty, sourceY);

            //positions the start and end bullets on the line (half width/height so they are centered to the position)
            double w = 13d * WBObjectManager.wbDesigner.ViewZ / 100d;
            double h = 13d * WBObjectManager.wbDesigner.ViewZ / 100d;

            // Half sizes shift each bullet so its centre lands on the line end rather than its
            // top-left corner.
            double ow = w / 2;
            double oh = h / 2;

            actionStart.SetValue(Canvas.LeftProperty, 0 - ow);
            actionStart.SetValue(Canvas.TopProperty, 0 - oh);
            actionStart.Width = w;
            actionStart.Height = h;

            actionEnd.SetValue(Canvas.LeftProperty, destX - ow);
            actionEnd.SetValue(Canvas.TopProperty, destY - oh);
            actionEnd.Width = w;
            actionEnd.Height = h;
        }
    }
}
