/*
 * A UserControl used as a plain property bag holding an identifier, name, description, type and
 * colour-schema strings, plus integer position and size. It has no rendering or logic of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBState : UserControl
    {
        public string GUID { get; set; }
        public string StateName { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string ColorSchema { get; set; }
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int StateHeight { get; set; }
        public int StateWidth { get; set; }
        public WBState() { }
    }
}
