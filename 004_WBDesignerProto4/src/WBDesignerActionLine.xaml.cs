/*
 * Draws one segment of an action connector as a thin rectangle rotated about the midpoint of two
 * canvas points, with a square marker at that midpoint, all scaled by the designer's ViewZ
 * percentage. Render applies this geometry at once. GetAnimations computes the same end state as
 * animations for a caller to run, and sets only the rotation directly. Clicking the segment in
 * Normal editor mode splits it: a new breakpoint and a new segment are inserted into the owning
 * WBActionControl's lists, and the designer starts moving the new breakpoint.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Input;

using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerActionLine : UserControl
    {
        /// <summary>
        /// Owning action whose line and breakpoint lists hold this segment; only the one-argument
        /// constructor sets it, and the click handler reads it.
        /// </summary>
        public WBActionControl ParentActionControl;
        /// <summary>
        /// Rotation about the control's own origin, which Render and GetAnimations place at the
        /// segment midpoint; recLine is centered on that origin, so the line turns about its
        /// center.
        /// </summary>
        public RotateTransform rt;

        /// <summary>
        /// Line thickness at ViewZ 100; it is multiplied by ViewZ/100, so at ViewZ 50 the rectangle
        /// is 0.2 wide.
        /// </summary>
        const double baseActionStartEndShort = 0.4d;

        public double LineWidth
        {
            get
            {
                return recLine.Width;
            }
            set
            {
                recLine.Width = value;
                // Shifting left by half the width keeps the rectangle centered horizontally on the
                // control origin, which is the rotation pivot.
                recLine.SetValue(Canvas.LeftProperty,-(value / 2));
            }
        }

        public double LineHeight
        {
            get
            {
                return recLine.Height;
            }
            set
            {
                // The drawn length is shortened by 5.2 times ViewZ/100 and clamped at zero, so a
                // segment of length 4 at ViewZ 100 gets height 0 rather than -1.2; the getter
                // returns this shortened height, not the value that was set.
                double baseLineHeight = value - 5.2d * WBObjectManager.wbDesigner.ViewZ / 100;
                if (baseLineHeight < 0)
                {
                    baseLineHeight = 0;
                }
                recLine.Height = baseLineHeight;
                // Centering vertically on the origin splits the shortening evenly, 2.6 at each end
                // at ViewZ 100.
                recLine.SetValue(Canvas.TopProperty, -(recLine.Height / 2));
            }
        }

        /// <summary>
        /// Puts the rotation inside a TransformGroup used as the RenderTransform and places the
        /// segment on the normal action Z layer.
        /// </summary>
        public WBDesignerActionLine(WBActionControl parentActionControl)
        {
            InitializeComponent();

            TransformGroup tg = new TransformGroup();
            this.RenderTransform = tg;

            rt = new RotateTransform();
            tg.Children.Add(rt);

            ParentActionControl = parentActionControl;

            this.SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexActionNormal);
        }

        /// <summary>
        /// Same setup without an owner, so ParentActionControl stays null.
        /// </summary>
        public WBDesignerActionLine()
        {
            InitializeComponent();

            TransformGroup tg = new TransformGroup();
            this.RenderTransform = tg;

            rt = new RotateTransform();
            tg.Children.Add(rt);

            this.SetValue(Canvas.ZIndexProperty, WBObjectManager.designerZIndexActionNormal);
        }

        /// <summary>
        /// Places the control at the midpoint and stretches recLine, which is vertical before
        /// rotation, to the full distance; from (0,0) to (3,4) the control sits at (1.5,2) and
        /// LineHeight receives 5.
        /// </summary>
        public void Render(double fromX, double fromY, double toX, double toY)
        {
            double width = toX - fromX;
            double height = toY - fromY;

            double middleX = (width / 2) + fromX;
            double middleY = (height / 2) + fromY;

            double lineWidth = baseActionStartEndShort * WBObjectManager.wbDesigner.ViewZ / 100;

            double lineHeight = Math.Sqrt(width * width + height * height);

            double angleDegrees, slope, slopeRadians;

            // Atan yields -90 to 90 degrees; subtracting 90 turns the vertical rectangle onto the
            // slope, and the extra 180 for negative width picks the opposite half-turn. For width
            // 3 and height 4: 53.13 - 90 + 180 = 143.13; for width 4 and height 0: -90 + 180 = 90,
            // a horizontal line.
            if (width != 0)
            {
                slope = height / width;
                slopeRadians = Math.Atan(slope);
                angleDegrees = slopeRadians * (180 / Math.PI);
                angleDegrees -= 90;

                if (width < 0)
                {
                    angleDegrees += 180;
                }

                angleDegrees += 180;

                rt.Angle = angleDegrees;
            }
            else
            {
                // The vertical case avoids dividing by zero; a zero-length segment also lands here
                // and gets angle 0.
                if (height > 0)
                    angleDegrees = 180;
                else
                    angleDegrees = 0;
                rt.Angle = angleDegrees;
            }

            LineWidth = lineWidth;
            LineHeight = lineHeight;
            this.SetValue(Canvas.LeftProperty, middleX);
            this.SetValue(Canvas.TopProperty, middleY);

            // The middle marker is a square of side 13 at ViewZ 100, centered on the origin by
            // offsetting it by half its size; at ViewZ 200 it is 26 wide and starts at -13.
            double actionMiddleMaxWidth = 13 * WBObjectManager.wbDesigner.ViewZ / 100;
            double actionMiddleMaxHeight = 13 * WBObjectManager.wbDesigner.ViewZ / 100;

            double actionMiddleHalfMaxWidth = actionMiddleMaxWidth/2;
            double actionMiddleHalfMaxHeight = actionMiddleMaxHeight / 2;

            double actionMiddleMaxWidthStart = -actionMiddleMaxWidth / 2;
            double actionMiddleMaxHeightStart = -actionMiddleMaxHeight / 2;
            actionMiddle.SetValue(Canvas.LeftProperty, actionMiddleMaxWidthStart);
            actionMiddle.SetValue(Canvas.TopProperty, actionMiddleMaxHeightStart);
            actionMiddle.Width = actionMiddleMaxWidth;
            actionMiddle.Height = actionMiddleMaxHeight;

        }

        /// <summary>
        /// Returns ten animations toward the same end state Render sets. None has a From value, so
        /// each starts from the current value, and the caller must add them to a Storyboard and
        /// begin it. Only the rotation is applied immediately, so the line snaps to its new angle
        /// while its length and position animate.
        /// </summary>
        public List<DoubleAnimation> GetAnimations(double fromX, double fromY, double toX, double toY)
        {

            List<DoubleAnimation> daList = new List<DoubleAnimation>();
            //Render line !

            double width = toX - fromX;
            double height = toY - fromY;

            double middleX = (width / 2) + fromX;
            double middleY = (height / 2) + fromY;

            double lineWidth = baseActionStartEndShort * WBObjectManager.wbDesigner.ViewZ / 100;

            double lineHeight = Math.Sqrt(width * width + height * height);

            double angleDegrees, slope, slopeRadians;

            if (width != 0)
            {
                slope = height / width;
                slopeRadians = Math.Atan(slope);
                angleDegrees = slopeRadians * (180 / Math.PI);
                angleDegrees -= 90;

                if (width < 0)
                {
                    angleDegrees += 180;
                }

                angleDegrees += 180;

                rt.Angle = angleDegrees;
            }
            else
            {
                if (height > 0)
                    angleDegrees = 180;
                else
                    angleDegrees = 0;
                rt.Angle = angleDegrees;
            }
            
            // Repeats the LineHeight setter's shortening and clamp, because the animations write
            // recLine.Height directly rather than going through that property.
            double baseLineHeight = lineHeight - 5.2d * WBObjectManager.wbDesigner.ViewZ / 100;
            if (baseLineHeight < 0)
            {
                baseLineHeight = 0;
            }

            lineHeight = baseLineHeight;

            //Animations !
            TimeSpan duration = WBObjectManager.duration;

            DoubleAnimation dLineWidth = new DoubleAnimation();
            dLineWidth.Duration = duration;
            Storyboard.SetTarget(dLineWidth, recLine);
            Storyboard.SetTargetProperty(dLineWidth, new PropertyPath("(Width)"));
            dLineWidth.To = lineWidth;
            daList.Add(dLineWidth);

            DoubleAnimation dLineHeight = new DoubleAnimation();
            dLineHeight.Duration = duration;
            Storyboard.SetTarget(dLineHeight, recLine);
            Storyboard.SetTargetProperty(dLineHeight, new PropertyPath("(Height)"));
            dLineHeight.To = lineHeight;
            daList.Add(dLineHeight);

            // Left and Top of recLine are animated together with its size, so it stays centered on
            // the rotation pivot during the transition.
            DoubleAnimation dLineLeft = new DoubleAnimation();
            dLineLeft.Duration = duration;
            Storyboard.SetTarget(dLineLeft, recLine);
            Storyboard.SetTargetProperty(dLineLeft, new PropertyPath("(Canvas.Left)"));
            dLineLeft.To = -lineWidth / 2;
            daList.Add(dLineLeft);

            DoubleAnimation dLineTop = new DoubleAnimation();
            dLineTop.Duration = duration;
            Storyboard.SetTarget(dLineTop, recLine);
            Storyboard.SetTargetProperty(dLineTop, new PropertyPath("(Canvas.Top)"));
            dLineTop.To = -lineHeight / 2;
            daList.Add(dLineTop);

            // These move the control itself, so the pivot travels to the new midpoint.
            DoubleAnimation dLeft = new DoubleAnimation();
            dLeft.Duration = duration;
            Storyboard.SetTarget(dLeft, this);
            Storyboard.SetTargetProperty(dLeft, new PropertyPath("(Canvas.Left)"));
            dLeft.To = middleX;
            daList.Add(dLeft);

            DoubleAnimation dTop = new DoubleAnimation();
            dTop.Duration = duration;
            Storyboard.SetTarget(dTop, this);
            Storyboard.SetTargetProperty(dTop, new PropertyPath("(Canvas.Top)"));
            dTop.To = middleY;
            daList.Add(dTop);

            //actionMiddle !

            double actionMiddleMaxWidth = 13 * WBObjectManager.wbDesigner.ViewZ / 100;
            double actionMiddleMaxHeight = 13 * WBObjectManager.wbDesigner.ViewZ / 100;

            double actionMiddleHalfMaxWidth = actionMiddleMaxWidth / 2;
            double actionMiddleHalfMaxHeight = actionMiddleMaxHeight / 2;

            double actionMiddleMaxWidthStart = -actionMiddleMaxWidth / 2;
            double actionMiddleMaxHeightStart = -actionMiddleMaxHeight / 2;

            // The marker targets use the current ViewZ, so a zoom change resizes the marker along
            // with the line.
            DoubleAnimation dAmMiddleLeft = new DoubleAnimation();
            dAmMiddleLeft.Duration = duration;
            Storyboard.SetTarget(dAmMiddleLeft, actionMiddle);
            Storyboard.SetTargetProperty(dAmMiddleLeft, new PropertyPath("(Canvas.Left)"));
            dAmMiddleLeft.To = actionMiddleMaxWidthStart;
            daList.Add(dAmMiddleLeft);

            DoubleAnimation dAmMiddleTop = new DoubleAnimation();
            dAmMiddleTop.Duration = duration;
            Storyboard.SetTarget(dAmMiddleTop, actionMiddle);
            Storyboard.SetTargetProperty(dAmMiddleTop, new PropertyPath("(Canvas.Top)"));
            dAmMiddleTop.To = actionMiddleMaxHeightStart;
            daList.Add(dAmMiddleTop);

            DoubleAnimation dAmMiddleWidth = new DoubleAnimation();
            dAmMiddleWidth.Duration = duration;
            Storyboard.SetTarget(dAmMiddleWidth, actionMiddle);
            Storyboard.SetTargetProperty(dAmMiddleWidth, new PropertyPath("(Width)"));
            dAmMiddleWidth.To = actionMiddleMaxWidth;
            daList.Add(dAmMiddleWidth);

            DoubleAnimation dAmMiddleHeight = new DoubleAnimation();
            dAmMiddleHeight.Duration = duration;
            Storyboard.SetTarget(dAmMiddleHeight, actionMiddle);
            Storyboard.SetTargetProperty(dAmMiddleHeight, new PropertyPath("(Height)"));
            dAmMiddleHeight.To = actionMiddleMaxHeight;
            daList.Add(dAmMiddleHeight);

            return daList;

        }

        /// <summary>
        /// Gives cnvLineBack recLine's height and top but makes it 3 wider on each side; with a
        /// line width of 0.4 it becomes 6.4 wide and starts 3 left of the line.
        /// </summary>
        private void _renderCnvLineBack()
        {
            double diff = 3;
            cnvLineBack.Width = recLine.Width + diff*2;
            cnvLineBack.Height = recLine.Height;
            cnvLineBack.SetValue(Canvas.LeftProperty,((double)recLine.GetValue(Canvas.LeftProperty) - diff));
            cnvLineBack.SetValue(Canvas.TopProperty, ((double)recLine.GetValue(Canvas.TopProperty)));
        }

        /// <summary>
        /// Runs on each layout update, so cnvLineBack follows recLine both during animations and
        /// after direct updates.
        /// </summary>
        private void recLine_LayoutUpdated(object sender, EventArgs e)
        {
            _renderCnvLineBack();
        }

        private void recLine_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void UserControl_LayoutUpdated(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// In Normal editor mode, a click splits this segment at the pointer by inserting a
        /// breakpoint and starting its move; the click is ignored in other modes.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.MakeZIndexTop(ParentActionControl);
                Point canvasPoint = e.GetPosition(WBObjectManager.wbDesigner.cnvMain);

                double leftDiff = canvasPoint.X - ((double)ParentActionControl.GetValue(Canvas.LeftProperty));
                double topDiff = e.GetPosition(WBObjectManager.wbDesigner.cnvMain).Y - ((double)ParentActionControl.GetValue(Canvas.TopProperty));

                //SETUP break point !

                int lastIndex = 0;
                // Finds this segment's position in the owner's list; if it is absent, lastIndex
                // stays 0 and the split happens at the front.
                for (int i = 0; i < ParentActionControl.LineControlList.Count; i++)
                {
                    if (ParentActionControl.LineControlList[i] == this)
                    {
                        lastIndex = i;
                        break;
                    }
                }

                // The new breakpoint goes at the segment's index and the new segment right after
                // it, which keeps BreakPointList, BreakPointControlList and LineControlList
                // aligned so the clicked and new segments lie on either side of the new
                // breakpoint.
                WBActionBreakPointMeta newBreakPointMeta = new WBActionBreakPointMeta(0, 0);
                ParentActionControl.wbActionMeta.BreakPointList.Insert(lastIndex, newBreakPointMeta);

                WBActionBreakPointControl newBreakPointControl = new WBActionBreakPointControl(ParentActionControl, newBreakPointMeta);
                // The breakpoint is collapsed here, and below it and the new segment are sized to
                // zero, so the new pieces start hidden and with no size.
                newBreakPointControl.Visibility = System.Windows.Visibility.Collapsed;
                ParentActionControl.BreakPointControlList.Insert(lastIndex, newBreakPointControl);
                ParentActionControl.LayoutRoot.Children.Add(newBreakPointControl);

                WBDesignerActionLine newLineControl = new WBDesignerActionLine(ParentActionControl);
                ParentActionControl.LineControlList.Insert(lastIndex + 1, newLineControl);
                ParentActionControl.LayoutRoot.Children.Add(newLineControl);

                double middleOptionX, middleOptionY;


                // Screen position derived from the window center, the view offset in steps of 30
                // and the zoom; at ViewX 0, ViewZ 100 and windowWidth 800 it is 400 + (-2 * 30) =
                // 340.
                middleOptionX = (WBObjectManager.windowWidth / 2) + ((0 - WBObjectManager.wbDesigner.ViewX + (-2)) * 30) * WBObjectManager.wbDesigner.ViewZ / 100;
                middleOptionY = (WBObjectManager.windowHeight / 2) + ((0 - WBObjectManager.wbDesigner.ViewY + (-1)) * 30) * WBObjectManager.wbDesigner.ViewZ / 100;


                newBreakPointControl.Width = 0;
                newBreakPointControl.Height = 0;

                newLineControl.LineHeight = 0;
                newLineControl.LineWidth = 0;
                newLineControl.actionMiddle.Width = 0;
                newLineControl.actionMiddle.Height = 0;

                // The breakpoint is drawn from the click point, taken relative to middleOptionX
                // and middleOptionY, to the owner's canvas position.
                newBreakPointControl.Render(
                    ((double)e.GetPosition(WBObjectManager.wbDesigner.cnvMain).X - middleOptionX), ((double)e.GetPosition(WBObjectManager.wbDesigner.cnvMain).Y - middleOptionY),
                    (double)ParentActionControl.GetValue(Canvas.LeftProperty), (double)ParentActionControl.GetValue(Canvas.TopProperty));

                // Passes the new breakpoint and the same reference point to the designer to begin
                // moving it.
                WBObjectManager.wbDesigner.ActionBreakPointStartMove(newBreakPointControl, middleOptionX, middleOptionY, true);
            }
        }
    }
}
