using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// This class contains a icon with related text that is added to the activity toolbox
    /// </summary>
    public partial class WBActivityToolboxIcon : UserControl
    {
        #region Public Variables
        /// <summary>
        /// Activity diagram that the toolbox is part of
        /// </summary>
        public WBActivityDiagram ActivityDiagram;
        #endregion

        #region Private Variables
        private WBActivityType                              _activityType;
        private WBActivityToolboxIconBase                   _control;
        #endregion

        #region Properties
        /// <summary>
        /// Property for the type of this toolboc icon
        /// </summary>
        public WBActivityType ActivityType
        {
            get { return _activityType; }
            set { _activityType = value;  _setIcon(); }
        }
        #endregion

        #region Methods

        #region Set Icon
        /// <summary>
        /// Sets what icon is used to display this toolbox activity
        /// </summary>
        private void _setIcon()
        {
            switch (_activityType.ChildNumber)
            {
                // Types with two children use the if/else icon; every other child count falls
                // through to the blue icon.
                case WBActivityChildNumbers.Two:
                    _control = new WBActivityToolboxIconIfElse();
                    break;
                case WBActivityChildNumbers.None:
                default:
                    _control = new WBActivityToolboxIconBlue();
                    break;
            }
            if (_control != null)
            {
                gridIconBack.Children.Add(_control);
                _control.HorizontalAlignment = HorizontalAlignment.Stretch;
                _control.VerticalAlignment = VerticalAlignment.Stretch;
                _control.Margin = new Thickness(0, 0, 0, 0);
                // The icon takes this control's size, and the size is then written back so both
                // agree.
                _control.Width = base.Width;
                _control.Height = base.Height;
                _control.Title = _activityType.Title;
                base.Height = _control.Height;
                base.Width = _control.Width;
                // The tooltip shows the activity type's description.
                ToolTipService.SetToolTip(this, _activityType.Description);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for WBActivityToolboxIcon
        /// </summary>
        /// <param name="activityDiagram">Activity that the icon is part of</param>
        public WBActivityToolboxIcon(WBActivityDiagram activityDiagram)
        {
            InitializeComponent();
            ActivityDiagram = activityDiagram;
        }
        #endregion

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging from the toolbox is only started while the diagram is in Normal mode; in
            // any other mode the click is ignored.
            if (ActivityDiagram.ActivityDiagramMode == WBActivityDiagramModes.Normal)
            {
                ActivityDiagram.ActivityAddStart(
                _activityType,
                e.GetPosition(ActivityDiagram.cnvIcon).X,
                e.GetPosition(ActivityDiagram.cnvIcon).Y);
            }
        }

        #endregion
    }
}
