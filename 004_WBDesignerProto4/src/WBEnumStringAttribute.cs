using System;

namespace WBDesignerProto4
{
    /// <summary>
    /// The text of an enum member (e.g. a condition operator), read by GetStringValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class WBEnumStringAttribute : Attribute
    {
        private string _stringValue;
        public string StringValue { get { return _stringValue; } }
        public WBEnumStringAttribute(string stringValue)
        {
            _stringValue = stringValue;
        }
    }
}
