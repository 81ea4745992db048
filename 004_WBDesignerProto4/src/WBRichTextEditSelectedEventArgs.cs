/*
 * Event data carrying the RichTextEdit that was selected, assignable only through the constructor.
 */
using System;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBRichTextEditSelectedEventArgs : EventArgs
    {
        public RichTextEdit SelectedRichTextEdit { get; private set; }

        public WBRichTextEditSelectedEventArgs(RichTextEdit selectedRichTextEdit)
        {
            SelectedRichTextEdit = selectedRichTextEdit;
        }
    }
}
