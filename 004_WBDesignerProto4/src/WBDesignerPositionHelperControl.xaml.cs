/*
 * Places a helper control on a Canvas at a point derived from the window centre and view
 * coordinates, scaled by zoom. Render sets the position at once. Animate builds two 0.4-second
 * animations toward the same point and leaves them in public fields for the caller to run.
 * GetTransX and GetTransY invert the placement: for the same view values, they read back the
 * negated pixel offset that was added on top of the base point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerPositionHelperControl : UserControl
    {
        public DoubleAnimation doubleAnimationPositionX;
        public DoubleAnimation doubleAnimationPositionY;

        public WBDesignerPositionHelperControl()
        {
            InitializeComponent();
        }

        public void Render(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            // For example, viewX=2 and viewZ=100 give (1-2-2)*30*100/100 = -90, so the base point
            // sits 90 pixels left of centre.
            double left = WBObjectManager.windowWidth / 2 + (1.0 - viewX - 2.0) * 30.0 * viewZ / 100.0;
            // For example, (1 - viewY - 1) reduces to -viewY, so viewY=2 and viewZ=100 put the
            // point 60 pixels above centre.
            double top = WBObjectManager.windowHeight / 2 + (1.0 - viewY - 1.0) * 30.0 * viewZ / 100.0;
            left = left + transformX;
            top = top + transformY;
            base.SetValue(Canvas.LeftProperty, left);
            base.SetValue(Canvas.TopProperty, top);
        }

        public void Animate(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            double left = WBObjectManager.windowWidth / 2 + (1.0 - viewX - 2.0) * 30.0 * viewZ / 100.0;
            double top = WBObjectManager.windowHeight / 2 + (1.0 - viewY - 1.0) * 30.0 * viewZ / 100.0;
            left = left + transformX;
            top = top + transformY;
            // The animations have no From value and are not begun here, so they start from the
            // current Canvas position once the caller plays them.
            Duration duration = TimeSpan.FromSeconds(0.4);
            doubleAnimationPositionX = new DoubleAnimation();
            doubleAnimationPositionX.Duration = duration;
            Storyboard.SetTarget(doubleAnimationPositionX, this);
            Storyboard.SetTargetProperty(doubleAnimationPositionX, new PropertyPath("(Canvas.Left)"));
            doubleAnimationPositionX.To = left;
            doubleAnimationPositionY = new DoubleAnimation();
            doubleAnimationPositionY.Duration = duration;
            Storyboard.SetTarget(doubleAnimationPositionY, this);
            Storyboard.SetTargetProperty(doubleAnimationPositionY, new PropertyPath("(Canvas.Top)"));
            doubleAnimationPositionY.To = top;
        }

        public double GetTransX(double viewX, double viewY, double viewZ)
        {
            double left = WBObjectManager.windowWidth / 2 + (1.0 - viewX - 2.0) * 30.0 * viewZ / 100.0;
            // If Render set Left with transformX=10, this difference is 10, and the negation below
            // returns -10.
            double topX = (double)base.GetValue(Canvas.LeftProperty) - left;
            topX = -topX;
            return topX;
        }

        public double GetTransY(double viewX, double viewY, double viewZ)
        {
            double top = WBObjectManager.windowHeight / 2 + (1.0 - viewY - 1.0) * 30.0 * viewZ / 100.0;
            double topY = (double)base.GetValue(Canvas.TopProperty) - top;
            topY = -topY;
            return topY;
        }
    }
}
