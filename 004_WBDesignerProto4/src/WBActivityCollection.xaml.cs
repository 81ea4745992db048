/*
 * A Canvas subclass that adds nothing to Canvas beyond an empty constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBActivityCollection : Canvas
    {
        public WBActivityCollection()
        {

        }
    }
}
