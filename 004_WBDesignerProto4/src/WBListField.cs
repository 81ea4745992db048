/*
 * Pairs a field's internal and display names with its GUID, with no logic of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WBDesignerProto4
{
    public class WBListField
    {
        public string FieldInternalName { get; set; }
        public string FieldDisplayName { get; set; }
        public Guid FieldGUID { get; set; }
    }
}
