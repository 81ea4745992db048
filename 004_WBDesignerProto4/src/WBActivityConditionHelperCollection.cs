namespace WBDesignerProto4
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Collections.Generic;

    /// <summary>
    /// Collection containing WBActivityConditionHelper.
    /// </summary>
    public class WBActivityConditionHelperCollection : List<WBActivityConditionHelper>
    {
    }
}
