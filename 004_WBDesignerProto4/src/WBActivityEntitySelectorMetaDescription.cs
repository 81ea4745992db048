/*
 * Holds a root path and the selectable and allowed child types as strings. Clone returns a new
 * object with the same three values, and because strings are immutable, later assignments on
 * either object do not affect the other.
 */
using System.Windows.Controls;
using System.Windows;


namespace WBDesignerProto4
{
    public class WBActivityEntitySelectorMetaDescription
    {
        public string RootPath { get; set; }
        public string SelectableTypes { get; set; }
        public string AllowedChildTypes { get; set; }

        public WBActivityEntitySelectorMetaDescription Clone()
        {
            WBActivityEntitySelectorMetaDescription clone = new WBActivityEntitySelectorMetaDescription();
            clone.RootPath = this.RootPath;
            clone.SelectableTypes = this.SelectableTypes;
            clone.AllowedChildTypes = this.AllowedChildTypes;

            return clone;
        }
    }

}
