namespace WBDesignerProto4
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Xml.Linq;
    using System.ServiceModel.Syndication;

    /// <summary>
    /// Class that contains meta information about dialog window for WBDesignerControlDialogWindow.
    /// </summary>
    public class WBDialogWindowMetaDescription
    {
        // [ Constants ]-----------------------------------------------------------------
        /// <summary>
        /// Standard height.
        /// </summary>
        public const int STANDARD_HEIGHT = 120;

        /// <summary>
        /// Standard width.
        /// </summary>
        public const int STANDARD_WIDTH = 300;

        // [ Variables ]-----------------------------------------------------------------
        /// <summary>
        /// Whether to display OK Button.
        /// </summary>
        private bool _displayOkButton = true;

        /// <summary>
        /// Whether to display Cancel Button.
        /// </summary>
        private bool _displayCancelButton = true;

        /// <summary>
        /// Whether to block designer while the window is displayed.
        /// </summary>
        private bool _blockDesigner = false;
        
        // [ Properties ]----------------------------------------------------------------
        /// <summary>
        /// Position X.
        /// </summary>
        public double PositionX { get; set; }

        /// <summary>
        /// Position Y.
        /// </summary>
        public double PositionY { get; set; }

        /// <summary>
        /// Width.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Height.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Window message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Window type.
        /// </summary>
        public WBDialogWindowType WindowType { get; set; }

        /// <summary>
        /// Whether to display OK Button.
        /// </summary>
        public bool DisplayOkButton
        {
            // The backing field starts as true, so a new description shows the OK button until
            // this is set to false.
            get
            {
                return _displayOkButton;
            }
            set
            {
                _displayOkButton = value;
            }
        }

        /// <summary>
        /// Whether to display Cancel Button.
        /// </summary>
        public bool DisplayCancelButton
        {
            // The backing field starts as true, so the Cancel button is shown by default as well.
            get
            {
                return _displayCancelButton;
            }
            // Setting both button flags to false is allowed here; nothing in this class requires
            // at least one button.
            set
            {
                _displayCancelButton = value;
            }
        }

        /// <summary>
        /// Whether to block designer while the window is displayed.
        /// </summary>
        public bool BlockDesigner
        {
            // The backing field starts as false, so the designer stays usable while the window is
            // shown unless this is set.
            get
            {
                return _blockDesigner;
            }
            set
            {
                _blockDesigner = value;
            }
        }
    }
}
