/*
 * Holds one diagram's activity metadata as a list, with FirstActivity as the entry point of its
 * next/child graph. Lookups by GUID scan the list. The graph is walked through NextActivityGuid
 * and ChildListGuids to rewire links or to decide where an activity may be moved. The remaining
 * calls act on each item in turn: building or removing controls, copying items, and concatenating
 * their XAML.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;


namespace WBDesignerProto4
{
	public class WBActivityMetaCollection : List<WBActivityMeta>
	{
		/// <summary>
		/// Root of the graph walked by IsPossibleToMoveThere; while it is null, no move target is
		/// allowed.
		/// </summary>
		public WBActivityMeta FirstActivity;

		/// <summary>
		/// Linear scan that returns the first meta whose GUID equals the key, or null when none
		/// does; that null is what ends the graph walk below.
		/// </summary>
		public WBActivityMeta this[Guid guid]
		{
			get
			{
				foreach (WBActivityMeta wbActivityMeta in this)
				{
					if (wbActivityMeta.GUID.Equals(guid))
					{
						return wbActivityMeta;
					}
					else
					{
						continue;
					}
				}
				return null;
			}
		}

		public void CreateActivityControls(WBActivityDiagram activityDiagram)
		{
			foreach (WBActivityMeta wbActivityMeta in this)
			{
				wbActivityMeta.CreateActivityControl(activityDiagram);
			}
		}

		public void RemoveActivityControls()
		{
			foreach (WBActivityMeta wbActivityMeta in this)
			{
				wbActivityMeta.RemoveActivityControl();
			}
		}

		/// <summary>
		/// Items are copied with CopyWithOutRefs, and FirstActivity is looked up by GUID in the new
		/// list rather than carried over as a reference; it stays null when no copy has that GUID.
		/// </summary>
		public WBActivityMetaCollection Clone()
		{
			WBActivityMetaCollection wbActivityMetaCollection = new WBActivityMetaCollection();
			foreach (WBActivityMeta wbActivityMeta in this)
			{
				wbActivityMetaCollection.Add(wbActivityMeta.CopyWithOutRefs());
			}
			if (this.FirstActivity != null)
			{
				wbActivityMetaCollection.FirstActivity = wbActivityMetaCollection[this.FirstActivity.GUID];
			}
			return wbActivityMetaCollection;
		}

		/// <summary>
		/// Every NextActivityGuid or child slot equal to oldGuid becomes newGuid in every item; the
		/// GUID of the item itself is left unchanged.
		/// </summary>
		public void ReplaceNextsAndChilds(Guid oldGuid, Guid newGuid)
		{
			foreach (WBActivityMeta wbActivityMeta in this)
			{
				if (wbActivityMeta.NextActivityGuid.Equals(oldGuid))
				{
					wbActivityMeta.NextActivityGuid = newGuid;
				}
				for (int i = 0; i < wbActivityMeta.ChildListGuids.Count; i++)
				{
					if (wbActivityMeta.ChildListGuids[i].Equals(oldGuid))
					{
						wbActivityMeta.ChildListGuids[i] = newGuid;
					}
				}
			}
		}

		/// <summary>
		/// Example: if A's next is B and B has child C, moving B onto C or onto B gives false,
		/// while moving it onto A, or onto an activity later in B's next chain, gives true.
		/// </summary>
		public bool IsPossibleToMoveThere(Guid guidToMove, Guid guidWhereMoving)
		{
			List<Guid> allowedGuidsToMoveOn = this._getAllowedGuidsToMoveOn(guidToMove, this.FirstActivity, guidWhereMoving);
			for (int i = 0; i < allowedGuidsToMoveOn.Count; i++)
			{
				if (allowedGuidsToMoveOn[i].Equals(guidWhereMoving))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Collects every GUID reachable from activityMeta through child and next links, leaving
		/// out the moved activity and the subtrees of its children. The moved activity's own next
		/// chain is still followed. The recursion stops at any link the indexer cannot resolve.
		/// </summary>
		private List<Guid> _getAllowedGuidsToMoveOn(Guid guidToMove, WBActivityMeta activityMeta, Guid guidWhereMoving)
		{
			List<Guid> list = new List<Guid>();
			if (activityMeta == null)
			{
				return list;
			}
			if (!activityMeta.GUID.Equals(guidToMove))
			{
				list.Add(activityMeta.GUID);
				for (int i = 0; i < activityMeta.ChildListGuids.Count; i++)
				{
					list.AddRange(this._getAllowedGuidsToMoveOn(guidToMove, this[activityMeta.ChildListGuids[i]], guidWhereMoving));
				}
			}
			list.AddRange(this._getAllowedGuidsToMoveOn(guidToMove, this[activityMeta.NextActivityGuid], guidWhereMoving));
			return list;
		}

		/// <summary>
		/// Joins each item's XAML in list order; an empty list yields an empty string.
		/// </summary>
		public string GetXAML()
		{
			string resultXAML = "";
			foreach (WBActivityMeta wbActivityMeta in this)
			{
				resultXAML += wbActivityMeta.GetXAML();
			}
			return resultXAML;
		}
	}
}
