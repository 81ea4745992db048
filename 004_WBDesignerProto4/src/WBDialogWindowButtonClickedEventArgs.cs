/*
 * Event data that carries which dialog window button was clicked; the value is fixed at
 * construction and exposed read-only through ClickedButton.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBDialogWindowButtonClickedEventArgs : EventArgs
    {
        private WBWindowButtonType _clickedButton;

        public WBWindowButtonType ClickedButton { get { return _clickedButton; } }

        public WBDialogWindowButtonClickedEventArgs(WBWindowButtonType clickedButton)
        {
            _clickedButton = clickedButton;
        }
    }
}
