/*
 * Draws one small round handle on the edge or centre of a state box in the designer canvas, and
 * passes mouse presses on it to the designer while an action is being added or moved. The handle's
 * meta supplies its position slot and parent state GUID, and the constructor uses that GUID to
 * look up the owning state control. Render and RenderResize size the handle by zoom and place it
 * relative to the state's top-left corner, caching its centre in _thisRealX and _thisRealY. The
 * Real* properties add that cached centre to either the state's canvas position or a position
 * recomputed from the state's grid coordinates, so they only give useful values after one of the
 * render calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace WBDesignerProto4
{
    public partial class WBActionHandlerControl : UserControl
    {
        public WBStateControl ParentStateControl;
        /// <summary>
        /// Unscaled handle size: at viewZ 100 the handle is 13x13, and at viewZ 50 it is 6.5x6.5.
        /// </summary>
        private const double baseWidth = 13;
        private const double baseHeight = 13;
        private WBActionHandlerMeta _actionHandlerMeta;

        public WBActionHandlerMeta ActionHandlerMeta
        {
            get
            {
                return _actionHandlerMeta;
            }
        }

        public Guid ParentStateGUID { get; set; }

        /// <summary>
        /// Centre of the handle relative to the parent state's top-left corner, set by Render and
        /// RenderResize; it stays 0 until one of them runs.
        /// </summary>
        private double _thisRealX = 0;
        private double _thisRealY = 0;

        /// <summary>
        /// Canvas X of the handle centre, found by adding the cached offset to the parent's current
        /// Canvas.Left.
        /// </summary>
        public double RealPositionX
        {
            get
            {
                return (double)ParentStateControl.GetValue(Canvas.LeftProperty) + _thisRealX;
            }
        }

        public double RealPositionY
        {
            get
            {
                return (double)ParentStateControl.GetValue(Canvas.TopProperty) + _thisRealY;
            }
        }

        /// <summary>
        /// Handle centre computed from the parent's stored grid position rather than its current
        /// Canvas.Left. Each cell is 30 units scaled by ViewZ percent around the window centre. For
        /// example, PositionX 5, ViewX 3 and ViewZ 100 give windowWidth/2 + (5-3-2)*30 =
        /// windowWidth/2, and then _thisRealX is added.
        /// </summary>
        public double RealFinalPositionX
        {
            get
            {
                double finalDisplayX = WBObjectManager.windowWidth / 2 + (((double)ParentStateControl.wbStateMeta.PositionX - (double)WBObjectManager.wbDesigner.ViewX - 2) * 30) * WBObjectManager.wbDesigner.ViewZ / 100;
                return finalDisplayX + _thisRealX;
            }
        }

        /// <summary>
        /// Same formula as RealFinalPositionX on the Y axis, but with an offset of 1 cell instead
        /// of 2.
        /// </summary>
        public double RealFinalPositionY
        {
            get
            {
                double finalDisplayY = WBObjectManager.windowHeight / 2 + (((double)ParentStateControl.wbStateMeta.PositionY - (double)WBObjectManager.wbDesigner.ViewY - 1) * 30) * WBObjectManager.wbDesigner.ViewZ / 100;
                return finalDisplayY + _thisRealY;
            }
        }

        

        /// <summary>
        /// The parent state control must already be in wbStateControlCollection under the meta's
        /// ParentStateGUID, because it is looked up by that GUID here. The handle starts collapsed,
        /// at the normal action-handler Z order.
        /// </summary>
        public WBActionHandlerControl(WBActionHandlerMeta baseActionHandlerMeta)
        {
            InitializeComponent();
            _actionHandlerMeta = baseActionHandlerMeta;
            ParentStateGUID = baseActionHandlerMeta.ParentStateGUID;
            ParentStateControl = WBObjectManager.wbStateControlCollection[ParentStateGUID];
            Visibility = Visibility.Collapsed;
            this.SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexActionHandlerNormal);

            MouseEnter += new MouseEventHandler(WBActionHandlerControl_MouseEnter);
        }
        
        /// <summary>
        /// Acts only while the designer is adding an action. Marking the event handled stops the
        /// press from routing any further.
        /// </summary>
        void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
            {
                WBObjectManager.wbDesigner.ActionAddHandlerMouseDown(ParentStateControl, this, sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Both mode checks run in turn. Ending a move does not mark the event handled, but the
        /// adding-mode branch does.
        /// </summary>
        void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingAction)
            {
                WBObjectManager.wbDesigner.FinalizeActionMove(ParentStateControl, this);
            }
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerAddingAction)
            {
                WBObjectManager.wbDesigner.ActionAddHandlerMouseUp(ParentStateControl, this, sender, e);
                e.Handled = true;
            }
        }

        void WBActionHandlerControl_MouseEnter(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// The handle is first shifted up and left by half its size, so the point the switch
        /// computes becomes its centre. The switch then adds half or all of the state's width and
        /// height, which are StateWidth and StateHeight cells of 30 units scaled by viewZ percent.
        /// For example, viewZ 100 and StateWidth 4 give stateMidWidth 60; TopRight then gives left
        /// = -6.5 + 120 = 113.5 and _thisRealX = 120. Slots with no case, such as TopLeft, stay at
        /// the corner.
        /// </summary>
        public void Render(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            double width = baseWidth * viewZ / 100;
            double height = baseHeight * viewZ / 100;
            double left = (double)ParentStateControl.GetValue(Canvas.LeftProperty);
            double top = (double)ParentStateControl.GetValue(Canvas.TopProperty);

            // Coordinates are relative to the parent state's top-left corner, starting from 0.
            left = 0;
            top = 0;

            left -= width / 2;
            top -= height / 2;

            double stateMidWidth = (double)ParentStateControl.wbStateMeta.StateWidth * 30 * viewZ / 100 / 2;
            double stateMidHeight = (double)ParentStateControl.wbStateMeta.StateHeight * 30 * viewZ / 100 / 2;

            switch (_actionHandlerMeta.Position)
            {
                case WBActionHandlerPosition.TopCenter:
                    left += stateMidWidth;
                    break;
                case WBActionHandlerPosition.TopRight:
                    left += stateMidWidth*2;
                    break;
                case WBActionHandlerPosition.MiddleRight:
                    left += stateMidWidth*2;
                    top += stateMidHeight;
                    break;
                case WBActionHandlerPosition.BottomRight:
                    left += stateMidWidth * 2;
                    top += stateMidHeight * 2;
                    break;
                case WBActionHandlerPosition.BottomCenter:
                    left += stateMidWidth;
                    top += stateMidHeight * 2;
                    break;
                case WBActionHandlerPosition.BottomLeft:
                    top += stateMidHeight * 2;
                    break;
                case WBActionHandlerPosition.MiddleLeft:
                    top += stateMidHeight;
                    break;
                case WBActionHandlerPosition.Center:
                    left += stateMidWidth;
                    top += stateMidHeight;
                    break;
            }
            SetValue(Canvas.LeftProperty, left);
            SetValue(Canvas.TopProperty, top);
            this.Width = width;
            this.Height = height;
            _thisRealX = left + width / 2;
            _thisRealY = top + height / 2;
        }

        /// <summary>
        /// Places the handle the same way as Render, except that the vertical half-size comes from
        /// the parent control's current Height instead of StateHeight. Vertical placement therefore
        /// follows whatever height the control has now, while horizontal placement still uses
        /// StateWidth.
        /// </summary>
        internal void RenderResize(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            double width = baseWidth * viewZ / 100;
            double height = baseHeight * viewZ / 100;
            double left = (double)ParentStateControl.GetValue(Canvas.LeftProperty);
            double top = (double)ParentStateControl.GetValue(Canvas.TopProperty);

            left = 0;
            top = 0;

            left -= width / 2;
            top -= height / 2;

            double stateMidWidth = (double)ParentStateControl.wbStateMeta.StateWidth * 30 * viewZ / 100 / 2;
            double stateMidHeight = (double)ParentStateControl.Height / 2;

            switch (_actionHandlerMeta.Position)
            {
                case WBActionHandlerPosition.TopCenter:
                    left += stateMidWidth;
                    break;
                case WBActionHandlerPosition.TopRight:
                    left += stateMidWidth * 2;
                    break;
                case WBActionHandlerPosition.MiddleRight:
                    left += stateMidWidth * 2;
                    top += stateMidHeight;
                    break;
                case WBActionHandlerPosition.BottomRight:
                    left += stateMidWidth * 2;
                    top += stateMidHeight * 2;
                    break;
                case WBActionHandlerPosition.BottomCenter:
                    left += stateMidWidth;
                    top += stateMidHeight * 2;
                    break;
                case WBActionHandlerPosition.BottomLeft:
                    top += stateMidHeight * 2;
                    break;
                case WBActionHandlerPosition.MiddleLeft:
                    top += stateMidHeight;
                    break;
                case WBActionHandlerPosition.TopLeft:
                    break;
                case WBActionHandlerPosition.Center:
                    break;
            }
            SetValue(Canvas.LeftProperty, left);
            SetValue(Canvas.TopProperty, top);
            this.Width = width;
            this.Height = height;
            _thisRealX = left + width / 2;
            _thisRealY = top + height / 2;
        }

        /// <summary>
        /// Sets every margin of the ellipse to minus half the control's Width; at width 13, each
        /// margin is -6.5.
        /// </summary>
        void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double tempMargin = -this.Width / 2;
            ellipse.Margin = new Thickness(tempMargin,tempMargin,tempMargin,tempMargin);
        }
    }
}
