/*
 * A typed list of action handler controls that adds no members, so ordering and duplicates follow
 * List behaviour.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// Collection of action handler controls.
    /// </summary>
    public class WBActionHandlerControlCollection : List<WBActionHandlerControl>
    {
        public WBActionHandlerControlCollection() { }
    }
}
