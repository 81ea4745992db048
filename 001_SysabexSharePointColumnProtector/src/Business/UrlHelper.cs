using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Microsoft.SharePoint;

namespace Sysabex.SharePointColumnProtector.Business
{
	/// <summary>
	/// Builds and reads the URLs the settings pages pass to each other.
	/// </summary>
	public static class UrlHelper
	{
		/// <summary>
		/// The list id from the request's List query value; a missing or malformed value throws.
		/// </summary>
		public static Guid GetListID(HttpRequest request)
		{
			return new Guid(request.QueryString[GlobalConstants.queryParameter_List]);
		}

		/// <summary>
		/// The absolute URL of the current request on the web's host, with or without its query.
		/// </summary>
		public static string GetAbsoluteUrl(SPWeb web, HttpContext context, bool withQuery)
		{
			string url = new Uri(new Uri(web.Url), context.Request.RawUrl).AbsoluteUri;
			return withQuery ? url : url.Split('?')[0];
		}

		/// <summary>
		/// The web's server-relative URL, always ending in "/".
		/// </summary>
		public static string GetServerRelativeUrl(SPWeb web)
		{
			return web.ServerRelativeUrl.TrimEnd('/') + "/";
		}

		/// <summary>
		/// Appends the parameters as a URL-encoded query, in the given order.
		/// </summary>
		public static string CreateQueryUrl(string url, List<KeyValuePair<string, string>> parameters)
		{
			StringBuilder sb = new StringBuilder(url);
			char separator = url.IndexOf('?') < 0 ? '?' : '&';
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				sb.Append(separator).Append(HttpUtility.UrlEncode(parameter.Key)).Append('=').Append(HttpUtility.UrlEncode(parameter.Value));
				separator = '&';
			}
			return sb.ToString();
		}
	}
}
