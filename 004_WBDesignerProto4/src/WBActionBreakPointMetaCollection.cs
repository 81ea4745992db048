/*
 * A list type that holds an action's breakpoint metadata.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBActionBreakPointMetaCollection: List<WBActionBreakPointMeta>
    {
    }
}
