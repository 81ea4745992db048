/*
 * A List of WBTreeLeafControl with no added members or behaviour.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBTreeLeafControlCollection : List<WBTreeLeafControl>
    {
        public WBTreeLeafControlCollection()
        {
        }
    }
}
