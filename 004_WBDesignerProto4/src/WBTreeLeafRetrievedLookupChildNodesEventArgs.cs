/*
 * Event data carrying a tree leaf control together with a tree control, both passed to the
 * constructor. They are exposed through getter-only properties, so neither reference can change
 * after the arguments are built.
 */
using System;

namespace WBDesignerProto4
{
    public class WBTreeLeafRetrievedLookupChildNodesEventArgs:EventArgs
    {
        private WBTreeLeafControl _treeLeafControl;
        private WBTreeControl _treeControl;
        public WBTreeLeafControl TreeLeafControl
        {
            get
            {
                return _treeLeafControl;
            }
        }

        public WBTreeControl TreeControl
        {
            get
            {
                return _treeControl;
            }
        }
        /// <summary>
        /// Stores both references as given, without checking either for null.
        /// </summary>
        public WBTreeLeafRetrievedLookupChildNodesEventArgs(WBTreeLeafControl treeLeafControl, WBTreeControl treeControl)
        {
            _treeLeafControl = treeLeafControl;
            _treeControl = treeControl;
        }
    }
}
