/*
 * Event data naming the window button that was clicked; the value is fixed at construction and can
 * only be read afterwards.
 */
using System;

namespace WBDesignerProto4
{
    public class WBWindowButtonClickedEventArgs : EventArgs
    {
        private WBWindowButtonType _clickedButton;
        public WBWindowButtonType ClickedButton { get { return _clickedButton; } }
        public WBWindowButtonClickedEventArgs(WBWindowButtonType clickedButton)
        {
            _clickedButton = clickedButton;
        }
    }
}
