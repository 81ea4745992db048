/*
 * A user control that only stores a whiteboard position as integer X and Y values, with no
 * behaviour of its own.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBActionBreakPoint : UserControl
    {
        // whiteboard coordinates
        public int PositionX { get; set; }
        public int PositionY { get; set; }

        public WBActionBreakPoint()
        {
        }
    }
}
