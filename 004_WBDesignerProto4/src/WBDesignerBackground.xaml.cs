using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// The designer's grid of 30-px cells, scaled by ViewZ and shifted with the view so its lines
    /// stay on the cell borders of states and actions.
    /// </summary>
    public partial class WBDesignerBackground : UserControl
    {
        private const double cellSize = 30;

        public List<DoubleAnimation> DoubleAnimationList;

        /// <summary>
        /// The zoom the grid was last rendered or animated at.
        /// </summary>
        public int _viewZ = 100;

        /// <summary>
        /// 140 by 90 cells cover a 2100 by 1350 window at the smallest zoom (50).
        /// </summary>
        public WBDesignerBackground()
        {
            InitializeComponent();

            DoubleAnimationList = new List<DoubleAnimation>();

            GeometryGroup lines = new GeometryGroup();
            for (int x = 0; x <= 140; x++)
            {
                lines.Children.Add(new LineGeometry(new Point(x * cellSize, 0), new Point(x * cellSize, 90 * cellSize)));
            }
            for (int y = 0; y <= 90; y++)
            {
                lines.Children.Add(new LineGeometry(new Point(0, y * cellSize), new Point(140 * cellSize, y * cellSize)));
            }
            gridPath.Data = lines;
        }

        public void Render(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            _viewZ = viewZ;
            ScaleTransform scale = (ScaleTransform)this.RenderTransform;
            scale.ScaleX = viewZ / 100.0;
            scale.ScaleY = viewZ / 100.0;
            this.SetValue(Canvas.LeftProperty, _getLeft(viewX, viewZ, transformX));
            this.SetValue(Canvas.TopProperty, _getTop(viewY, viewZ, transformY));
        }

        /// <summary>
        /// Fills DoubleAnimationList with the moves to the same place as Render; the caller puts
        /// them in a storyboard and starts it.
        /// </summary>
        public void Animate(int viewX, int viewY, int viewZ, double transformX, double transformY)
        {
            _viewZ = viewZ;
            DoubleAnimationList.Clear();
            DoubleAnimationList.Add(_animation("(Canvas.Left)", _getLeft(viewX, viewZ, transformX)));
            DoubleAnimationList.Add(_animation("(Canvas.Top)", _getTop(viewY, viewZ, transformY)));
            DoubleAnimationList.Add(_animation("(UIElement.RenderTransform).(ScaleTransform.ScaleX)", viewZ / 100.0));
            DoubleAnimationList.Add(_animation("(UIElement.RenderTransform).(ScaleTransform.ScaleY)", viewZ / 100.0));
        }

        private DoubleAnimation _animation(string path, double to)
        {
            DoubleAnimation animation = new DoubleAnimation();
            animation.Duration = WBObjectManager.duration;
            Storyboard.SetTarget(animation, this);
            Storyboard.SetTargetProperty(animation, new PropertyPath(path));
            animation.To = to;
            return animation;
        }

        /// <summary>
        /// The canvas position of grid cell 0 (as in WBDesignerPositionHelperControl), moved back
        /// by whole cells to just left of the window's edge.
        /// </summary>
        private double _getLeft(int viewX, int viewZ, double transformX)
        {
            double cell = cellSize * viewZ / 100.0;
            double left = WBObjectManager.windowWidth / 2 + (-viewX - 2.0) * cell + transformX;
            return left - Math.Ceiling(left / cell) * cell;
        }

        private double _getTop(int viewY, int viewZ, double transformY)
        {
            double cell = cellSize * viewZ / 100.0;
            double top = WBObjectManager.windowHeight / 2 + (-viewY - 1.0) * cell + transformY;
            return top - Math.Ceiling(top / cell) * cell;
        }
    }
}
