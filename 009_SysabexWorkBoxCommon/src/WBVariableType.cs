using System;
using System.Globalization;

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
        /// <summary>The date format of the change-state page's fields.</summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm";

        /// <summary>The pattern shown in a date field whose value is not a date.</summary>
        public const string DateTimeFormatChangeStateExample = "YYYY-MM-DD HH:MM";

        /// <summary>
        /// Reads a date in DateTimeFormat, or else as the current culture writes dates.
        /// </summary>
        public static bool DateTimeFromString(string text, out DateTime dateTime)
        {
            return DateTime.TryParseExact(text, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime)
                || DateTime.TryParse(text, out dateTime);
        }

        public static string DateTimeToString(DateTime dateTime)
        {
            return dateTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
        }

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
