/*
 * Adds a Guid indexer to a list of action controls. A linear scan returns the first control whose
 * GUID equals the key, or null when none does.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
	public class WBActionControlCollection : List<WBActionControl>
	{
		public WBActionControl this[Guid guid]
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i].GUID.Equals(guid))
					{
						return this[i];
					}
				}
				return null;
			}
		}
	}
}
