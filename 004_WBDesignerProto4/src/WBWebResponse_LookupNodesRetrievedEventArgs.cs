/*
 * Carries the tree-node collection from a lookup-children request to RetrievedLookupChildNodes
 * handlers; the collection may be null, and the filter form checks for that.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ServiceModel;

namespace WBDesignerProto4
{
	public class WBWebResponse_LookupNodesRetrievedEventArgs : EventArgs
	{
		private WBTreeNodeCollection _childTreeNodes;
		public WBTreeNodeCollection ChildTreeNodes { get { return _childTreeNodes; } }

		public WBWebResponse_LookupNodesRetrievedEventArgs(WBTreeNodeCollection childTreeNodes)
		{
			_childTreeNodes = childTreeNodes;
		}
	}
}
