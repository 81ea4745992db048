/*
 * A list of WBTreeLeafMeta items that adds nothing beyond an empty constructor.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBTreeLeafMetaCollection : List<WBTreeLeafMeta>
    {
        /// <summary>
        /// Constructor for WBTreeLeafMetaCollection
        /// </summary>
        public WBTreeLeafMetaCollection()
            : base()
        { 
        }
    }
}
