/*
 * Holds the name, title and value type of one attribute as settable properties with no logic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace WBDesignerProto4
{
    public class WBBoxFunctionsAttribute
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public WBValueType Type { get; set; }
    }
}
