/*
 * A UserControl holding three settable strings and no behaviour; each starts null, because the
 * empty constructor assigns nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    public class WBActivityParameter : UserControl
    {
        public String ParameterName { get; set; }
        public String ParameterValue { get; set; }
        public String FilterGUID { get; set; }

        public WBActivityParameter()
        {
        }
    }
}
