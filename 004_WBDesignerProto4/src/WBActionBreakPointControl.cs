/*
 * Draws a break-point marker belonging to an action control. It places the marker from a grid
 * position in its meta object and from the designer's shared view offset and zoom, in coordinates
 * relative to the action control. Render sets position and size immediately; GetAnimations builds
 * animations to the same targets, and the caller runs them. A double click removes the break point
 * through its parent and re-renders the parent. A single click in Normal mode starts a drag
 * through the designer, and hover visuals depend on the shared editor mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public partial class WBActionBreakPointControl : UserControl
    {
        /// <summary>
        /// Click times stored as TimeSpans of DateTime ticks. _firstClick starts at zero, so the
        /// first click can never pass the double-click test.
        /// </summary>
        TimeSpan _firstClick = TimeSpan.Zero;
        TimeSpan _secondClick = TimeSpan.Zero;

        public WBActionControl ParentActionControl;
        /// <summary>
        /// Supplies PositionX and PositionY; it must be set before any positioning method runs, and
        /// the parameterless constructor leaves it null.
        /// </summary>
        public WBActionBreakPointMeta ParentPositioMeta;

        public WBActionBreakPointControl()
        {
            InitializeComponent();

            this.SetValue(Canvas.ZIndexProperty, 150);
        }
        public WBActionBreakPointControl(WBActionControl parentActionControl, WBActionBreakPointMeta parentPositionMeta)
        {
            InitializeComponent();

            this.ParentActionControl = parentActionControl;
            this.ParentPositioMeta = parentPositionMeta;

            this.SetValue(Canvas.ZIndexProperty, 150);
        }

        /// <summary>
        /// One grid unit is 30 px at zoom 100, and X is offset by two units. For example,
        /// windowWidth 800, PositionX 10, ViewX 4 and ViewZ 100 give 400 + 4 * 30 = 520; with
        /// actionRealX 500 and transformX 0 the result is 20. This is the marker's centre, not its
        /// left edge.
        /// </summary>
        public double GetXPositionOnActionControl(double actionRealX, double transformX)
        {
            double result = 0;

            result = WBObjectManager.windowWidth / 2 + ((ParentPositioMeta.PositionX - WBObjectManager.wbDesigner.ViewX - 2) * 30 * WBObjectManager.wbDesigner.ViewZ / 100);
            result = result - actionRealX + transformX;

            return result;
        }

        public double GetYPositionOnActionControl(double actionRealY, double transformY)
        {
            double result = 0;

            // Same scheme as X, but offset by one grid unit instead of two.
            result = WBObjectManager.windowHeight / 2 + ((ParentPositioMeta.PositionY - WBObjectManager.wbDesigner.ViewY - 1) * 30 * WBObjectManager.wbDesigner.ViewZ / 100);
            result = result - actionRealY + transformY;

            return result;
        }

        public double GetRealXCenterPositionOnActionControl()
        {
            // Reads back the last Canvas.Left set by Render, so the centre is only current after a
            // render and is in the parent canvas's coordinates.
            double result = (double)base.GetValue(Canvas.LeftProperty);
            result += this.Width / 2;
            return result;
        }

        public double GetRealYCenterPositionOnActionControl()
        {
            double result = (double)base.GetValue(Canvas.TopProperty);
            result += this.Height / 2;
            return result;
        }

        public void Render(double transformX, double transformY, double actionRealX, double actionRealY)
        {
            // The marker is 13 px square at zoom 100 and scales with zoom, for example 6.5 px at
            // ViewZ 50.
            double breakWidth = 13f * WBObjectManager.wbDesigner.ViewZ / 100f;
            double breakHeight = 13f * WBObjectManager.wbDesigner.ViewZ / 100f;

            double newBreakX = WBObjectManager.windowWidth / 2 + ((ParentPositioMeta.PositionX - WBObjectManager.wbDesigner.ViewX - 2) * 30 * WBObjectManager.wbDesigner.ViewZ / 100);
            // Half the width is subtracted so the computed point becomes the centre. In the 520
            // example with a 13 px marker, Left is 20 - 6.5 = 13.5.
            newBreakX = newBreakX - actionRealX + transformX - breakWidth / 2;

            double newBreakY = WBObjectManager.windowHeight / 2 + ((ParentPositioMeta.PositionY - WBObjectManager.wbDesigner.ViewY - 1) * 30 * WBObjectManager.wbDesigner.ViewZ / 100);
            newBreakY = newBreakY - actionRealY + transformY - breakHeight / 2;

            this.SetValue(Canvas.LeftProperty, newBreakX);
            this.SetValue(Canvas.TopProperty, newBreakY);

            this.Width = breakWidth;
            this.Height = breakHeight;
        }

        /// <summary>
        /// Uses the same position and size arithmetic as Render. The animations are returned
        /// unstarted, so the caller must add them to a storyboard and begin them, all lasting the
        /// shared WBObjectManager.duration.
        /// </summary>
        public List<DoubleAnimation> GetAnimations(double transformX, double transformY, double actionRealX, double actionRealY)
        {
            List<DoubleAnimation> result = new List<DoubleAnimation>();
            TimeSpan duration = WBObjectManager.duration;

            double breakWidth = 13f * WBObjectManager.wbDesigner.ViewZ / 100f;
            double breakHeight = 13f * WBObjectManager.wbDesigner.ViewZ / 100f;

            double newBreakX = WBObjectManager.windowWidth / 2 + ((ParentPositioMeta.PositionX - WBObjectManager.wbDesigner.ViewX - 2) * 30 * WBObjectManager.wbDesigner.ViewZ / 100);
            newBreakX = newBreakX - actionRealX + transformX - breakWidth / 2;

            double newBreakY = WBObjectManager.windowHeight / 2 + ((ParentPositioMeta.PositionY - WBObjectManager.wbDesigner.ViewY - 1) * 30 * WBObjectManager.wbDesigner.ViewZ / 100);
            newBreakY = newBreakY - actionRealY + transformY - breakHeight / 2;

            DoubleAnimation moveBreakLeft = new DoubleAnimation();
            moveBreakLeft.Duration = duration;
            Storyboard.SetTarget(moveBreakLeft, this);
            Storyboard.SetTargetProperty(moveBreakLeft, new PropertyPath("(Canvas.Left)"));
            moveBreakLeft.To = newBreakX;
            result.Add(moveBreakLeft);

            DoubleAnimation moveBreakTop = new DoubleAnimation();
            moveBreakTop.Duration = duration;
            Storyboard.SetTarget(moveBreakTop, this);
            Storyboard.SetTargetProperty(moveBreakTop, new PropertyPath("(Canvas.Top)"));
            moveBreakTop.To = newBreakY;
            result.Add(moveBreakTop);

            DoubleAnimation sizeBreakWidth = new DoubleAnimation();
            sizeBreakWidth.Duration = duration;
            Storyboard.SetTarget(sizeBreakWidth, this);
            Storyboard.SetTargetProperty(sizeBreakWidth, new PropertyPath("(Width)"));
            sizeBreakWidth.To = breakWidth;
            result.Add(sizeBreakWidth);

            DoubleAnimation sizeBreakHeight = new DoubleAnimation();
            sizeBreakHeight.Duration = duration;
            Storyboard.SetTarget(sizeBreakHeight, this);
            Storyboard.SetTargetProperty(sizeBreakHeight, new PropertyPath("(Height)"));
            sizeBreakHeight.To = breakHeight;
            result.Add(sizeBreakHeight);

            return result;
        }

        private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The hover state shows only in Normal mode or while a break point is being moved, so
            // a blocked designer gives no hover feedback.
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint ||
                WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                VisualStateManager.GoToState(this, "StateMouseOver", true);
            }
        }

        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // While a break point is being dragged, the pointer can leave the small marker, and
            // the hover look is kept.
            if (WBObjectManager.wbEditorMode != WBEditorMode.DesignerMovingActionBreakPoint)
            {
                VisualStateManager.GoToState(this, "StateNormal", true);
            }
        }

        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 7,500,000 ticks of 100 ns is 0.75 s. The current time is stored in _secondClick and
            // compared with the previous single click in the same expression.
            if ((this._secondClick = new TimeSpan(DateTime.Now.Ticks)).Ticks - _firstClick.Ticks <= 7500000)
            {
                // The first click of the pair may have started a move, so that move is cancelled
                // before removal.
                if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerMovingActionBreakPoint)
                {
                    WBObjectManager.wbEditorMode = WBEditorMode.Normal;
                }

                this.ParentActionControl.RemoveBreakPoint(this);
                // The parent is re-rendered at the current view with zero transforms, so the
                // removed marker no longer appears.
                this.ParentActionControl.Render(WBObjectManager.wbDesigner.ViewX, WBObjectManager.wbDesigner.ViewY, WBObjectManager.wbDesigner.ViewZ, 0, 0);
            }
            else
            {
                if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
                {
                    WBObjectManager.wbDesigner.ActionBreakPointStartMove(this, e.GetPosition(WBObjectManager.wbDesigner.cnvMain).X, e.GetPosition(WBObjectManager.wbDesigner.cnvMain).Y, false);
                }

                // Only a single click updates _firstClick; a double click leaves it unchanged.
                this._firstClick = new TimeSpan(DateTime.Now.Ticks);
            }

            // Marks the press as handled, so the designer canvas does not also treat it as a click
            // on empty space.
            e.Handled = true;
        }
    }
}
