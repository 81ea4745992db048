/*
 * Shows a state or action glyph, chosen by DesignerToolbarButtonType, inside cnvIconPlace. Render
 * makes the whole control visible and places it relative to a point given by the caller. The
 * button type must be set before rendering for any glyph to appear.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBDesignerToolbarMouseIcon : UserControl
    {
        WBDesignerToolbarButtonType _wbDesignerToolbarButtonType;
        Control _control;

        /// <summary>
        /// Each set replaces the control in cnvIconPlace; a button type other than State or
        /// Action leaves no control.
        /// </summary>
        public WBDesignerToolbarButtonType DesignerToolbarButtonType
        {
            get
            {
                return _wbDesignerToolbarButtonType;
            }
            set
            {
                _wbDesignerToolbarButtonType = value;

                // Removing the previous glyph first keeps at most one child of this kind in
                // cnvIconPlace, however often the type is set.
                if (_control != null)
                {
                    this.cnvIconPlace.Children.Remove(_control);
                    this._control = null;
                }

                if (_wbDesignerToolbarButtonType == WBDesignerToolbarButtonType.State)
                {
                    this._control = new WBDesignerToolbarStateMouseControl();
                }

                if (_wbDesignerToolbarButtonType == WBDesignerToolbarButtonType.Action)
                {
                    this._control = new WBDesignerToolbarActionMouseControl();
                }

                if (_control != null)
                {
                    this.cnvIconPlace.Children.Add(_control);
                    _control.HorizontalAlignment = HorizontalAlignment.Left;
                    _control.VerticalAlignment = VerticalAlignment.Top;
                    _control.Margin = new Thickness(0, 0, 0, 0);
                }
            }
        }
        public WBDesignerToolbarMouseIcon()
        {
            InitializeComponent();
        }

        public void Render(double x, double y)
        {
            this.Visibility = Visibility.Visible;
            // Offsets the control by 20 on each axis, so Render(100, 50) puts its top-left corner
            // at (120, 70). Canvas.Left and Canvas.Top take effect only when the parent is a
            // Canvas.
            this.SetValue(Canvas.LeftProperty, (double)(x + 20));
            this.SetValue(Canvas.TopProperty, (double)(y + 20));
        }
    }
}
