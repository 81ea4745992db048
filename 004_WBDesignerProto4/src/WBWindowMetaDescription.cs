#region Using Directives


#endregion

namespace WBDesignerProto4
{
    /// <summary>
    /// Display settings for a window: title, position, size, which buttons show and what content it
    /// holds.
    /// </summary>
    public class WBWindowMetaDescription
    {
        /// <summary>
        /// Ok, cancel, minimize and close are shown by default; the resize handle is hidden by
        /// default.
        /// </summary>
        private bool _displayOkButton = true;
        private bool _displayCancelButton = true;
        private bool _displayMinimizeButton = true;
        private bool _displayCloseButton = true;
        private bool _displayResizeHandle;

        public string Title { get; set; }
        public double PositionX { get; set; }
        public double PositionY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        // эти переменные должны устанавливаться либо контентом, либо программно, 
        // но не из конструктора окна, в противном случае на надо будет поддерживать
        // режимы редактора
        public bool DisplayOkButton
        {
            get { return _displayOkButton; }
            set { _displayOkButton = value; }
        }
        public bool DisplayCancelButton
        {
            get { return _displayCancelButton; }
            set { _displayCancelButton = value; }
        }
        public bool DisplayMinimizeButton
        {
            get { return _displayMinimizeButton; }
            set { _displayMinimizeButton = value; }
        }
        public bool DisplayCloseButton
        {
            get { return _displayCloseButton; }
            set { _displayCloseButton = value; }
        }
        public bool DisplayResizeHandle
        {
            get { return _displayResizeHandle; }
            set { _displayResizeHandle = value; }
        }

        /// <summary>
        /// Null means no minimum size is set.
        /// </summary>
        public double? MinimalWidth { get; set; }
        public double? MinimalHeight { get; set; }
        public WBWindowContentType ContentType { get; set; }
        public object DependencyObject { get; set; } 
        // объект, который передается в содержащийся в окне контент; может использоваться для представления 
        // реального объекта в памяти, такого как, например, WBProcMeta, WBActionMeta и тд
    }
}
