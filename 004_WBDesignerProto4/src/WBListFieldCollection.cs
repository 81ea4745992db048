/*
 * A List of WBListField with no added members or behaviour.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBListFieldCollection : List<WBListField>
    {
        public WBListFieldCollection(){}
    }
}
