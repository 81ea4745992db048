/*
 * Half-transparent activity icon that is moved to mouse positions on a canvas. Setting
 * ActivityType rebuilds the single child icon inside LayoutRoot. Render then makes the control
 * visible and sets its Canvas.Left and Canvas.Top to the given point. The child is offset by half
 * its size, so the icon is centred on that point.
 */
using System.Windows;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public partial class WBActivityMouseIcon : UserControl
    {
        private Control _control;
        private WBActivityType _activityType;

        public WBActivityMouseIcon()
        {
            InitializeComponent();
        }

        public WBActivityType ActivityType
        {
            set
            {
                this._activityType = value;
                this._setIcon();
            }

            get
            {
                return this._activityType;
            }
        }

        /// <summary>
        /// Clears LayoutRoot first, so repeated ActivityType assignments keep only one icon. With
        /// an explicit size, the negative offsets centre the icon on the control's origin; for
        /// example, a 40 by 30 icon sits at left -20 and top -15.
        /// </summary>
        private void _setIcon()
        {
            this.LayoutRoot.Children.Clear();

            this._control = new WBActivityIcon(this._activityType);
            
            if (this._control != null)
            {
                this.LayoutRoot.Children.Add(this._control);
                this._control.HorizontalAlignment = HorizontalAlignment.Stretch;
                this._control.VerticalAlignment = VerticalAlignment.Stretch;
                this._control.Margin = new Thickness(0, 0, 0, 0);
                this._control.Opacity = 0.5;
                this._control.SetValue(Canvas.LeftProperty, -this._control.Width / 2);
                this._control.SetValue(Canvas.TopProperty, -this._control.Height / 2);
            }
        }

        /// <summary>
        /// Only shows and positions the control; it keeps the icon built by the last ActivityType
        /// assignment.
        /// </summary>
        public void Render(double positionX, double positionY)
        {
            this.Visibility = Visibility.Visible;
            this.SetValue(Canvas.LeftProperty, positionX);
            this.SetValue(Canvas.TopProperty, positionY);
        }
    }
}
