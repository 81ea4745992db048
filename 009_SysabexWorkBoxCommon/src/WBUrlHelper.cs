using System;
using Microsoft.SharePoint;

namespace Sysabex.WorkBox.Common
{
    public static class WBUrlHelper
    {
        /// <summary>
        /// The request's scheme and host with a server-relative url, e.g.
        /// ("http://host:8080/_layouts/x.aspx", "/sub/_layouts/y.aspx") gives http://host:8080/sub/_layouts/y.aspx.
        /// </summary>
        public static string GetFullUrl(SPSite site, string requestUrl, string serverRelativeUrl)
        {
            return new Uri(requestUrl).GetLeftPart(UriPartial.Authority) + "/" + serverRelativeUrl.TrimStart('/');
        }

        /// <summary>The url of the web's SharePoint web service webpartpages.asmx.</summary>
        public static string GetWebServiceSiteUrl(SPWeb web, string requestUrl)
        {
            return GetFullUrl(web.Site, requestUrl, web.ServerRelativeUrl.TrimEnd('/') + "/_vti_bin/webpartpages.asmx");
        }
    }
}
