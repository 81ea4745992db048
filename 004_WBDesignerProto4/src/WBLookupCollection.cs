/*
 * Another Canvas subclass with no members, so it behaves as a plain Canvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Serialization;

namespace WBDesignerProto4
{
    public class WBLookupCollection : Canvas
    {
    }
}
