using System;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// The value types of workflow fields and lookups.
    /// </summary>
    public enum WBVariableType
    {
        None,
        Text,
        Math,
        DateTime,
        YesNo,
        UserID,
        UserFieldValue
    }

    public class WBVariableTypeHelper
    {
        /// <summary>
        /// Reads a type name as the designer and the state files write it, in any case: the own
        /// names (Text, Math, ...) and the designer's value types (String, Int, Double, Bool,
        /// DateTime, Guid, Object). An unknown name is Text.
        /// </summary>
        public static WBVariableType ParseFromXaml(string type)
        {
            WBVariableType variableType;
            if (Enum.TryParse(type, true, out variableType))
            {
                return variableType;
            }
            switch ((type ?? string.Empty).ToLower())
            {
                case "int":
                case "double":
                    return WBVariableType.Math;
                case "bool":
                    return WBVariableType.YesNo;
                default:
                    return WBVariableType.Text;
            }
        }

        /// <summary>
        /// The .NET type name a workflow data field of this type is declared with.
        /// </summary>
        public static string GetSharePointTypeString(WBVariableType type)
        {
            switch (type)
            {
                case WBVariableType.Math:
                    return "System.Double";
                case WBVariableType.DateTime:
                    return "System.DateTime";
                case WBVariableType.YesNo:
                    return "System.Boolean";
                case WBVariableType.UserID:
                    return "System.Int32";
                default:
                    return "System.String";
            }
        }
    }
}
