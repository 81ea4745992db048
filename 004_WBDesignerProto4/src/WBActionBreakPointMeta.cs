/*
 * Stores an X and Y integer position, both set by the constructor and writable afterwards.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBActionBreakPointMeta
    {
        public int PositionX;
        public int PositionY;
        public WBActionBreakPointMeta(int x, int y)
        {
            PositionX = x;
            PositionY = y;
        }
    }
}
