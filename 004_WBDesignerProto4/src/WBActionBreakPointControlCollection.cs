/*
 * A typed list of WBActionBreakPointControl objects that adds no members of its own and only
 * forwards construction to List.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    #region WBActionBreakPointControl
    public class WBActionBreakPointControlCollection : List<WBActionBreakPointControl>
    {
        public WBActionBreakPointControlCollection()
            : base()
        { }
    }
    #endregion
}
