/*
 * Empty Canvas subclass that adds no members to the base Canvas.
 */
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBWorkflowParameterCollection : Canvas
    {
    }
}
