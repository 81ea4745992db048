/*
 * An arrow control that scrolls a linked ScrollViewer one step in a fixed direction each time its
 * repeat button fires. Setting ActivityScrollControlType adds the matching arrow glyph to
 * gridArrow. Render shows the control only while scrolling in its direction is still possible and
 * collapses it otherwise. ParentScrollViewer has to be assigned by the owner before clicks or
 * Render calls can have any effect. Render must be called again after each offset change to keep
 * visibility current.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace WBDesignerProto4
{
    public partial class WBActivityScrollControl : UserControl
    {
        /// <summary>
        /// The click handler reads this without a null check, so it must be set before the button
        /// can be used. Render simply returns while it is null.
        /// </summary>
        public ScrollViewer ParentScrollViewer = null;

        private WBActivityScrollControlType _activityScrollControlType;
        /// <summary>
        /// Each assignment runs _renderControl, which appends a glyph to gridArrow without removing
        /// earlier ones.
        /// </summary>
        public WBActivityScrollControlType ActivityScrollControlType { get { return _activityScrollControlType; } set { _activityScrollControlType = value; _renderControl(); } }
        public WBActivityDiagram ParentActivityDiagram = null;
        public WBActivityScrollControl()
        {
            InitializeComponent();
        }        
        /// <summary>
        /// A value outside the four handled directions adds no glyph.
        /// </summary>
        private void _renderControl()
        {
            switch (_activityScrollControlType)
            {
                case WBActivityScrollControlType.Down: { gridArrow.Children.Add(new WBActivityScrollDownControl()); break; }
                case WBActivityScrollControlType.Left: { gridArrow.Children.Add(new WBActivityScrollLeftControl()); break; }
                case WBActivityScrollControlType.Right: { gridArrow.Children.Add(new WBActivityScrollRightControl()); break; }
                case WBActivityScrollControlType.Up: { gridArrow.Children.Add(new WBActivityScrollUpControl()); break; }
            }
        }
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {           
        }
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {          
        }
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {   
        }
        /// <summary>
        /// Scroll step per click, in the ScrollViewer's offset units.
        /// </summary>
        private double verticalJump = 10;
        private double horizontalJump = 10;
        /// <summary>
        /// A RepeatButton keeps firing Click while held, and each firing moves one step. For
        /// example, an Up click at vertical offset 35 asks for offset 25.
        /// </summary>
        private void RepeatButton_Click(object sender, RoutedEventArgs e)
        {
            switch (this._activityScrollControlType)
            {
                case WBActivityScrollControlType.Down:
                    this.ParentScrollViewer.ScrollToVerticalOffset(ParentScrollViewer.VerticalOffset + verticalJump);
                    break;
                case WBActivityScrollControlType.Left:
                    this.ParentScrollViewer.ScrollToHorizontalOffset(ParentScrollViewer.HorizontalOffset - horizontalJump);
                    break;
                case WBActivityScrollControlType.Right:
                    this.ParentScrollViewer.ScrollToHorizontalOffset(ParentScrollViewer.HorizontalOffset + horizontalJump);
                    break;
                case WBActivityScrollControlType.Up:
                    this.ParentScrollViewer.ScrollToVerticalOffset(ParentScrollViewer.VerticalOffset - verticalJump);
                    break;
            }
        }
        

        /// <summary>
        /// Visibility follows the remaining scroll room in this control's direction. For example,
        /// with ScrollableHeight 200 and VerticalOffset 200, Down collapses while Up stays visible.
        /// </summary>
        public void Render()
        {
            if (this.ParentScrollViewer == null)
            {
                return;
            }
            switch (_activityScrollControlType)
            {
                case WBActivityScrollControlType.Down: 
                    // Down stays visible while the offset is below the maximum scrollable height.
                    if (ParentScrollViewer.VerticalOffset < this.ParentScrollViewer.ScrollableHeight )
                    {
                        this.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.Visibility = Visibility.Collapsed;
                    }
                    break;
                case WBActivityScrollControlType.Left:
                    // Left only shows when the view has moved away from the left edge.
                    if (ParentScrollViewer.HorizontalOffset > 0)
                    {
                        this.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.Visibility = Visibility.Collapsed;
                    }
                    break;
                case WBActivityScrollControlType.Right: 
                    // Right uses ScrollableWidth as the far limit, mirroring the Down case.
                    if (ParentScrollViewer.HorizontalOffset < this.ParentScrollViewer.ScrollableWidth)
                    {
                        this.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.Visibility = Visibility.Collapsed;
                    }
                    break;
                case WBActivityScrollControlType.Up:
                    // Up only shows when the view has moved away from the top.
                    if (ParentScrollViewer.VerticalOffset > 0)
                    {
                        this.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.Visibility = Visibility.Collapsed;
                    }
                    break;
            }
        }
    }
}
