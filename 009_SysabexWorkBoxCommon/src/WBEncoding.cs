using System;
using System.Web;

namespace Sysabex.WorkBox.Common
{
    public abstract class WBGlobals
    {
        /// <summary>The line break as it stands inside an XML attribute value.</summary>
        public const string HtmlEnterChar = "&#xD;";
    }

    public static class WBEncoding
    {
        /// <summary>
        /// HTML-encodes a text for an XML attribute value, with each line break as HtmlEnterChar.
        /// </summary>
        public static string EncodeHtmlWithEnter(string text)
        {
            return HttpUtility.HtmlEncode(text ?? string.Empty).Replace("\r\n", WBGlobals.HtmlEnterChar).Replace("\n", WBGlobals.HtmlEnterChar).Replace("\r", WBGlobals.HtmlEnterChar);
        }

        /// <summary>
        /// As EncodeHtmlWithEnter, with each backslash doubled first, as the markup's values escape it.
        /// </summary>
        public static string EncodeHtmlWithEnterAndBackslash(string text)
        {
            return EncodeHtmlWithEnter((text ?? string.Empty).Replace("\\", "\\\\"));
        }
    }
}
