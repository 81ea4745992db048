/*
 * Shows an activity's icon inside gridIcon and turns left-button presses on it into either a move
 * of the activity within its diagram or the opening of its edit window. The constructor stores the
 * WBActivityMeta and builds the icon from its ActivityType. The press handler reaches the diagram
 * through ActivityMeta.ActivityControl.ActivityDiagram, so those links must be set before the
 * first press. Double-press detection compares each press with the time kept in start from the
 * previous one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public partial class WBActivityControlIcon : UserControl
    {
        public WBActivityMeta ActivityMeta;
        private Control _control;
        /// <summary>
        /// Tick timestamps of the last recorded press and the current press; start begins at zero,
        /// so the first press always measures a huge gap and never counts as a double press.
        /// </summary>
        private TimeSpan start = TimeSpan.Zero;
        private TimeSpan end = TimeSpan.Zero;
        private bool _wasClicked = false;

        public WBActivityControlIcon(WBActivityMeta activityMeta)
        {
            InitializeComponent();
            ActivityMeta = activityMeta;
            _setIcon();
        }

        private void _setIcon()
        {
            _control = new WBActivityIcon(ActivityMeta.ActivityType);

            if (_control != null)
            {
                this.gridIcon.Children.Add(_control);
                
                _control.HorizontalAlignment = HorizontalAlignment.Center;
                _control.VerticalAlignment = VerticalAlignment.Center;
                _control.Margin = new Thickness(0, 0, 0, 0);
                // The icon is sized from this control's Width and Height as they stand when the
                // constructor runs.
                _control.Width = this.Width;
                _control.Height = this.Height;
            }
            
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Acts only in the diagram's Normal mode. A second press within the double-click window opens the edit
        /// window; any other press records its time and starts a move.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
             if ((ActivityMeta.ActivityControl.ActivityDiagram.ActivityDiagramMode == WBActivityDiagramModes.Normal))
            {
                end = new TimeSpan(DateTime.Now.Ticks);
                // 7500000 ticks is 0.75 seconds at 100 ns per tick; presses 0.5 s apart differ by
                // 5000000 ticks and open the editor instead of starting a move, and start is not
                // updated on that path.
                if (end.Ticks - start.Ticks <= 7500000)
                {
                    OpenEditWindow();
                    e.Handled = true;
                    return;
                }
                start = new TimeSpan(DateTime.Now.Ticks);

                double startX = 0, startY = 0;
                {
                    // The press point is taken relative to the diagram's cnvIcon, and the move
                    // start is reported to the diagram in those coordinates.
                    Point pt = e.GetPosition(ActivityMeta.ActivityControl.ActivityDiagram.cnvIcon);
                    startX = pt.X; startY = e.GetPosition(ActivityMeta.ActivityControl.ActivityDiagram.cnvIcon).Y;
                    ActivityMeta.ActivityControl.ActivityDiagram.ActivityMoveStart(ActivityMeta, startX, startY);
                    e.Handled = true;

                }
            }
        }

        public void OpenEditWindow()
        {
            // A press on an activity that is already being edited opens no second window.
            if (ActivityMeta.IsEdited) return;
            WBWindowMetaDescription meta = new WBWindowMetaDescription()
            {
                ContentType = WBWindowContentType.EditActivityForm,
                Title = ActivityMeta.ActivityType.Title + " - " + WBInterfaceCultureVariables.WBICVActivityDiagramForm.WindowName,
                PositionX = 120,
                PositionY = 200,
                Width = -1,
                Height = -1,
                DisplayCancelButton = true,
                DisplayCloseButton = true,
                DisplayMinimizeButton = true,
                DisplayOkButton = true,
                DependencyObject = ActivityMeta
            };

            // The window is added to the root Page's WindowsPlane, so
            // Application.Current.RootVisual must be a Page or the cast throws
            // InvalidCastException.
            WBWindow window = new WBWindow(meta, true, ActivityMeta.ActivityControl.ActivityDiagram.HostWindow);
            ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(window);
            window.Opacity = 0.0;
            window.ShowWindow();
        }
    }
}
