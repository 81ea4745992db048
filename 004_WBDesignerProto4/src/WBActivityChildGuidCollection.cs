/*
 * A Canvas subclass that adds no members of its own.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBActivityChildGuidCollection : Canvas
    {
        public WBActivityChildGuidCollection()
            : base()
        {
        }
    }
}
