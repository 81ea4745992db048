/*
 * Metadata for one node of a tree control. It holds a leaf type, a title, a collection of child
 * leaf metadata, the leaf's control, the owning tree control and a tree node object. Each instance
 * gets a new GUID when it is constructed, and the root flag is derived from the type at that
 * point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;

namespace WBDesignerProto4
{
    public class WBTreeLeafMeta : WBMetaBaseObject
    {
        private bool _isRootNode = false;

        private WBTreeLeafMetaCollection _childLeafs = new WBTreeLeafMetaCollection();

        private WBTreeControl _parentTreeControl;

        public WBTreeLeafType Type { get; set; }

        public bool IsRootNode { get { return _isRootNode; } }

        /// <summary>
        /// The setter replaces the whole collection, and HasChildNodes then reports on the new one;
        /// assigning null makes HasChildNodes throw when it reads Count.
        /// </summary>
        public WBTreeLeafMetaCollection ChildLeafs { get { return _childLeafs; } set { _childLeafs = value; } }

        public WBTreeLeafControl TreeLeafControl { get; set; }

        public WBTreeControl ParentTreeControl { get { return _parentTreeControl; } }

        public string Title { get; set; }

        public WBTreeNode treeNode { get { return _treeNode; } set { _treeNode = value; } }

        private WBTreeNode _treeNode = new WBTreeNode();

        public WBTreeLeafMeta(WBTreeLeafType type, WBTreeControl parentTreeControl)
        {
            GUID = Guid.NewGuid();

            // Only the Root type sets the flag; IsRootNode has no setter, so the flag keeps this
            // value even if Type is changed later.
            if (type == WBTreeLeafType.Root)
            {
                _isRootNode = true;
            }

            _parentTreeControl = parentTreeControl;
            Type = type;
        }

        public bool HasChildNodes()
        {
            if (_childLeafs.Count == 0)
            {
                return false;
            }

            return true;
        }
    }
}
