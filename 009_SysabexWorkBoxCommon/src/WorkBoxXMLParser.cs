using System;
using System.Text;
using System.Web;

namespace Sysabex.WorkBox.Common
{
    /// <summary>
    /// Reads and writes the workflow state held in a state file ("WorkBox:" + the encoded State XML).
    /// </summary>
    public class WorkBoxXMLParser
    {
        /// <summary>Encodes the state XML as the state files hold it: UTF-8, then UrlToken.</summary>
        public static string WBHtmlEncode(string text)
        {
            return HttpServerUtility.UrlTokenEncode(Encoding.UTF8.GetBytes(text));
        }

        public static string WBHtmlDecode(string text)
        {
            return Encoding.UTF8.GetString(HttpServerUtility.UrlTokenDecode(text));
        }
    }
}
