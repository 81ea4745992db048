/*
 * Zoom control for the designer: a slider thumb whose Canvas.Left runs from 17 to 111 maps onto
 * the designer's ViewZ, from 50 through 100 at the midpoint to 200. The plus and minus buttons
 * step the thumb by 5% of the track. Dragging the thumb switches WBObjectManager.wbEditorMode to
 * DesignerSliderZoom until release, and clicking the bar jumps the thumb to the click. Each path
 * writes ViewZ and then calls the designer's Animate or AnimateWithGrid. While a button stays
 * held, each call to AreButtonPressed repeats one step. wbDesigner must be set before any of this
 * runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace WBDesignerProto4
{
    public partial class WBDesignerPositionControl : UserControl
    {
        public WBDesigner wbDesigner;
        /// <summary>
        /// Limits for the thumb's left edge in Canvas.Left units; the 94-unit track length is the
        /// divisor in every percent conversion.
        /// </summary>
        double sliderMinX = 17;
        double sliderMaxX = 111;
        /// <summary>
        /// Set on button press and cleared on release or when the pointer leaves, so
        /// AreButtonPressed stops repeating once either happens.
        /// </summary>
        private bool _btnPlusIsPressed = false;
        private bool _btnMinusIsPressed = false;
        /// <summary>
        /// Pointer X on cnvMain and thumb Canvas.Left captured when a drag starts; during the drag
        /// the thumb goes to the starting thumb position plus the pointer's offset.
        /// </summary>
        double _startMouseX;
        double _startX;

        public WBDesignerPositionControl(WBDesigner wbDesignerInstance)
        {
            InitializeComponent();
            wbDesigner = wbDesignerInstance;
        }

        /// <summary>
        /// Leaves wbDesigner null, and every zoom step, drag and bar click dereferences it, so it
        /// must be assigned before use.
        /// </summary>
        public WBDesignerPositionControl()
        {
            InitializeComponent();
        }

        private void btnPlus_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _btnPlusIsPressed = true;
            _plus();
        }

        private void btnMinus_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _btnMinusIsPressed = true;
            _minus();
        }
        

        /// <summary>
        /// If a thumb drag is in progress when the pointer is released over this button, the
        /// release finishes the drag here and the event is marked handled.
        /// </summary>
        private void btnMinus_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _btnMinusIsPressed = false;

            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerSliderZoom)
            {
                SliderMouseUp(sender, e);
                e.Handled = true;
            }
        }

        private void btnPlus_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _btnPlusIsPressed = false;

            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerSliderZoom)
            {
                SliderMouseUp(sender, e);
                e.Handled = true;
            }
        }

        private void btnMinus_MouseLeave(object sender, MouseEventArgs e)
        {
            _btnMinusIsPressed = false;
        }

        private void btnPlus_MouseLeave(object sender, MouseEventArgs e)
        {
            _btnPlusIsPressed = false;
        }

        /// <summary>
        /// Acts only in Normal mode, so a press during a drag does nothing; e.g. a thumb at 0.5 (x
        /// 64) moves to 0.55 (x 68.7) and ViewZ becomes 100 + 100 × 0.1 = 110.
        /// </summary>
        private void _plus()
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                double percentJumpValue = 0.05; // 5%

                double percent = _getActualPercent();

                if (percent + percentJumpValue <= 1)
                {
                    percent += percentJumpValue;
                }
                else
                    percent = 1;

                _setSliderPositionByPercent(percent);

                // ViewZ is rounded to an int, and RenderSliderByViewZ then re-places the thumb
                // from that rounded value, so the thumb snaps to the position of the whole zoom
                // level.
                wbDesigner.ViewZ = (int)Math.Round(_getActualViewZ(percent));
                wbDesigner.Animate(0, 0);
                RenderSliderByViewZ();
            }
        }

        /// <summary>
        /// Mirrors _plus but clamps at 0; e.g. a percent of 0.03 drops to 0 and gives ViewZ 50.
        /// </summary>
        private void _minus()
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                double percentJumpValue = 0.05; // 5%

                double percent = _getActualPercent();

                if (percent - percentJumpValue >= 0)
                {
                    percent -= percentJumpValue;
                }
                else
                    percent = 0;

                _setSliderPositionByPercent(percent);

                wbDesigner.ViewZ = (int)Math.Round(_getActualViewZ(percent));
                wbDesigner.Animate(0, 0);

                RenderSliderByViewZ();
            }
        }

        /// <summary>
        /// Same as the parameterless step, but with a caller-chosen jump and no editor-mode check,
        /// so ZoomIn and ZoomOut act in any mode.
        /// </summary>
        private void _plus(double percentJump)
        {
            double percent = _getActualPercent();

            if (percent + percentJump <= 1)
            {
                percent += percentJump;
            }
            else
                percent = 1;

            _setSliderPositionByPercent(percent);

            wbDesigner.ViewZ = (int)Math.Round(_getActualViewZ(percent));
            wbDesigner.Animate(0, 0);
            RenderSliderByViewZ();
        }

        private void _minus(double percentJump)
        {
            double percent = _getActualPercent();

            if (percent - percentJump >= 0)
            {
                percent -= percentJump;
            }
            else
                percent = 0;

            _setSliderPositionByPercent(percent);

            wbDesigner.ViewZ = (int)Math.Round(_getActualViewZ(percent));
            wbDesigner.Animate(0, 0);

            RenderSliderByViewZ();
        }

        public void ZoomIn(double percentJump)
        {
            _plus(percentJump);
        }
        
        public void ZoomOut(double percentJump)
        {
            _minus(percentJump);
        }

        /// <summary>
        /// Takes one 5% step for whichever button is held, with plus checked before minus, and
        /// returns whether a step was taken; outside Normal mode it does nothing and returns false.
        /// </summary>
        public bool AreButtonPressed()
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                if (_btnPlusIsPressed)
                {
                    _plus();
                    return true;
                }
                if (_btnMinusIsPressed)
                {
                    _minus();
                    return true;
                }
                else return false;
            }
            return false;
        }

        /// <summary>
        /// The designer handles the release first and its result becomes Handled; if a thumb drag
        /// is in progress, it is then finished here and Handled is forced to true.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = WBObjectManager.wbDesigner.WhenMouseUpBeyondDesigner(sender, e);
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerSliderZoom)
            {
                SliderMouseUp(sender, e);
                e.Handled = true;
            }
            
        }

        /// <summary>
        /// A drag starts only from Normal mode; it records the starting pointer and thumb positions
        /// and leaves the event unhandled.
        /// </summary>
        private void slider_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.DesignerSliderZoom;
                _startMouseX = e.GetPosition(wbDesigner.cnvMain).X;
                _startX = (double)slider.GetValue(Canvas.LeftProperty);
            }
        }

        public void RenderSliderByViewZ()
        {
            _setSliderPositionByViewZ();
        }

        /// <summary>
        /// Moves only the thumb; ViewZ stays unchanged until SliderMouseUp. E.g. a thumb starting
        /// at 64 with the pointer 60 to the right gives 124, which is clamped to 111.
        /// </summary>
        public void RenderSliderByMouseMove(Object sender, MouseEventArgs e)
        {
            double mousePosX = e.GetPosition(wbDesigner.cnvMain).X;
            double differenceX = mousePosX - _startMouseX;

            double actualX = _startX + differenceX;
            if (actualX < sliderMinX) actualX = sliderMinX;
            if (actualX > sliderMaxX) actualX = sliderMaxX;

            slider.SetValue(Canvas.LeftProperty, actualX);
            
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.DesignerSliderZoom)
            {
                RenderSliderByMouseMove(sender, e);
            }

        }

        /// <summary>
        /// Returns to Normal mode, places the thumb from the final pointer position with the same
        /// clamping as the move, then derives ViewZ from that position and redraws with
        /// AnimateWithGrid. Unlike the button steps, it does not snap the thumb to the rounded
        /// ViewZ.
        /// </summary>
        public void SliderMouseUp(Object sender, MouseButtonEventArgs e)
        {
            WBObjectManager.wbEditorMode = WBEditorMode.Normal;

            double mousePosX = e.GetPosition(wbDesigner.cnvMain).X;
            double differenceX = mousePosX - _startMouseX;

            double actualX = _startX + differenceX;
            if (actualX < sliderMinX) actualX = sliderMinX;
            if (actualX > sliderMaxX) actualX = sliderMaxX;

            slider.SetValue(Canvas.LeftProperty, actualX);

            int newViewZ = (int)Math.Round(_getActualViewZ(_getActualPercent()));
            wbDesigner.ViewZ = newViewZ;
            wbDesigner.AnimateWithGrid(0, 0);
        }

        /// <summary>
        /// Gives 0 at x 17 and 1 at x 111; e.g. x 40.5 gives 23.5 / 94 = 0.25.
        /// </summary>
        private double _getActualPercent()  // percent of slider distance in interval
        {
            double actualPositionX = (double)slider.GetValue(Canvas.LeftProperty);
            double percent;
            percent = (actualPositionX - sliderMinX) / (sliderMaxX - sliderMinX);
            return percent;
        }

        /// <summary>
        /// Piecewise linear: the left half of the track covers 50 to 100 and the right half covers
        /// 100 to 200, so the right half zooms twice as fast per unit; e.g. 0.25 gives 50 + 50 ×
        /// 0.5 = 75, and 0.75 gives 100 + 100 × 0.5 = 150.
        /// </summary>
        private double _getActualViewZ(double percent)
        {
            double minZ = 50;
            double midZ = 100;
            double maxZ = 200;
            double actualViewZ;

            if (percent >= 0.5)    // 100% - 200%
            {
                percent -= 0.5;
                percent *= 2;
                actualViewZ = midZ + (maxZ - midZ) * percent;
            }
            else				// 50% - 100%
            {
                percent *= 2;
                actualViewZ = minZ + (midZ - minZ) * percent;
            }
            return actualViewZ;
        }

        /// <summary>
        /// Inverse of _getActualViewZ; e.g. ViewZ 150 gives (50 / 100) / 2 + 0.5 = 0.75, and ViewZ
        /// 75 gives (25 / 50) / 2 = 0.25. A ViewZ outside 50 to 200 yields a percent outside 0 to
        /// 1, which is passed on unclamped.
        /// </summary>
        private void _setSliderPositionByViewZ()
        {
            double minZ = 50;
            double midZ = 100;
            double maxZ = 200;
            double viewZ = wbDesigner.ViewZ;
            double percent;

            if (viewZ >= midZ) percent = ((viewZ - midZ) / (maxZ - midZ)) / 2 + 0.5;
            else percent = ((viewZ - minZ) / (midZ - minZ)) / 2;

            _setSliderPositionByPercent(percent);
        }

        /// <summary>
        /// Maps 0 to 1 linearly onto 17 to 111 without clamping; the step methods clamp the percent
        /// before calling.
        /// </summary>
        private void _setSliderPositionByPercent(double percent)
        {
            double actualPositionX;

            actualPositionX = sliderMinX + percent * (sliderMaxX - sliderMinX);
            slider.SetValue(Canvas.LeftProperty, actualPositionX);

        }

        /// <summary>
        /// Sets the thumb's left edge to the pointer X relative to magnifier minus 8, clamped to
        /// the track, then sets ViewZ and redraws; the mode stays Normal, so no drag follows. E.g.
        /// a pointer at 80 gives 72, a percent of 55 / 94 ≈ 0.585, and ViewZ 117.
        /// </summary>
        private void bar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (WBObjectManager.wbEditorMode == WBEditorMode.Normal)
            {
                WBObjectManager.wbEditorMode = WBEditorMode.Normal;
                var mousePosX = e.GetPosition(magnifier).X - 8; // bar offset -8
                if (mousePosX < sliderMinX) mousePosX = sliderMinX;
                if (mousePosX > sliderMaxX) mousePosX = sliderMaxX;
                slider.SetValue(Canvas.LeftProperty, mousePosX);

                int newViewZ = (int)Math.Round(_getActualViewZ(_getActualPercent()));
                wbDesigner.ViewZ = newViewZ;
                wbDesigner.AnimateWithGrid(0, 0);
            }

        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
        }

    }
}
