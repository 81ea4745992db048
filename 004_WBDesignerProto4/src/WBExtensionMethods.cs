/*
 * An extension on any enum value that returns the StringValue of the first WBEnumStringAttribute
 * on the value's field, or null when that field carries none.
 */
using System;
using System.Reflection;

namespace WBDesignerProto4
{
    public static class WBExtensionMethods
    {
        public static string GetStringValue(this Enum value)
        {
            Type type = value.GetType();

            FieldInfo fieldInfo = type.GetField(value.ToString());

            WBEnumStringAttribute[] attribs = fieldInfo.GetCustomAttributes(
        typeof(WBEnumStringAttribute), false) as WBEnumStringAttribute[];

            if (attribs.Length > 0)
            {
                return attribs[0].StringValue;
            }

            return null;
        }
    }
}
