/*
 * Event data pairing a tree leaf control with a tree control. Both are set once in the constructor
 * and exposed read-only, with the same shape as the lookup-child-nodes event arguments.
 */
using System;


namespace WBDesignerProto4
{
    public class WBTreeSelectionChangedEventArgs : EventArgs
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
        /// Takes both references as given, with no null checks.
        /// </summary>
        public WBTreeSelectionChangedEventArgs(WBTreeLeafControl treeLeafControl, WBTreeControl treeControl)
        {
            _treeLeafControl = treeLeafControl;
            _treeControl = treeControl;
        }
    }
}
