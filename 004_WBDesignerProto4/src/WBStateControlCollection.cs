/*
 * A list of state controls with an extra indexer that looks up a control by its state's GUID.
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
    public class WBStateControlCollection : List<WBStateControl>
    {
        /// <summary>
        /// A linear search that returns the first control whose state GUID matches, or null when
        /// none does.
        /// </summary>
        public WBStateControl this[Guid guid]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].wbStateMeta.GUID.Equals(guid))
                    {
                        return this[i];
                    }
                }
                return null;
            }
        }
    }
}
