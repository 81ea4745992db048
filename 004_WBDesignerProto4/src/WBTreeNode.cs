/*
 * A plain data holder for one tree node: internal name, title and path, node and value types,
 * search type and box function attributes, all freely settable.
 */
using System;

namespace WBDesignerProto4
{
	public class WBTreeNode
	{
		public string InternalName
		{
			get;
			set;
		}

		public string Title
		{
			get;
			set;
		}

		public WBTreeNodeType Type
		{
			get;
			set;
		}

		public WBValueType ValueType
		{
			get;
			set;
		}

		public WBSearchType SearchType
		{
			get;
			set;
		}

		public string Path
		{
			get;
			set;
		}

		public WBBoxFunctionsAttributeCollection BoxFunctionsAttributes
		{
			get;
			set;
		}
	}
}
