/*
 * Named list type for WBTreeNode items, adding no members of its own.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBTreeNodeCollection : List<WBTreeNode>
    {
    } 
}
