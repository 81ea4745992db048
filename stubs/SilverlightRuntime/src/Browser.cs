// Stand-in for Silverlight's browser bridge (System.Windows.Browser), which only the Silverlight
// plug-in has: the hosting page is the edit page of 003 that embeds the designer. Its address is
// the setting SILVERLIGHT_DOCUMENT_URI (by default the web host's edit page of the sample workflow);
// the window's Eval writes the script to standard error, Navigate moves the document to the address.
using System.Collections.Generic;
using System.Net;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlDocument Document { get; } = new HtmlDocument(new Uri(Environment.GetEnvironmentVariable("SILVERLIGHT_DOCUMENT_URI")
            ?? "http://127.0.0.1:8080/_layouts/WorkBoxTestEditWorkflow.aspx?baseID=44444444-4444-4444-4444-444444444444&listID=33333333-3333-3333-3333-333333333333"));

        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlDocument
    {
        public HtmlDocument(Uri documentUri)
        {
            DocumentUri = documentUri;
        }

        public Uri DocumentUri { get; internal set; }

        public IDictionary<string, string> QueryString
        {
            get
            {
                Dictionary<string, string> query = new Dictionary<string, string>();
                foreach (string pair in DocumentUri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = pair.IndexOf('=');
                    query[Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals))] = equals < 0 ? "" : Uri.UnescapeDataString(pair.Substring(equals + 1));
                }
                return query;
            }
        }
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }

        public void Navigate(Uri navigateToUri)
        {
            HtmlPage.Document.DocumentUri = navigateToUri;
        }
    }

    public static class HttpUtility
    {
        public static string HtmlEncode(string html) => WebUtility.HtmlEncode(html);

        public static string HtmlDecode(string html) => WebUtility.HtmlDecode(html);
    }
}
