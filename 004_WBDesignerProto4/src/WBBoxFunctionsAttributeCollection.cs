/*
 * A plain list of WBBoxFunctionsAttribute whose constructor adds nothing.
 */
using System.Collections.Generic;

namespace WBDesignerProto4
{
    public class WBBoxFunctionsAttributeCollection : List<WBBoxFunctionsAttribute>
    {
        public WBBoxFunctionsAttributeCollection()
        {
        }
    }
}
