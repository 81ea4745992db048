/*
 * Holds one lookup condition: a field's internal name, a condition type and a value.
 */
namespace WBDesignerProto4
{
    public class WBLookupConditionHelper
    {
        public string FieldInternalName { get; set; }
        public WBLookupConditionType ConditionType { get; set; }
        public string Value { get; set; }
    }
}
