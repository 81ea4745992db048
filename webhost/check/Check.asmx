<%@ WebService Language="C#" Class="Check" %>
// The web host's smoke service (laid into _layouts/ by start-web.sh): Hello() answers the HTTP Basic
// user name of the request, or "anonymous".
using System;
using System.Text;
using System.Web;
using System.Web.Services;

public class Check : WebService
{
    [WebMethod]
    public string Hello()
    {
        string auth = HttpContext.Current.Request.Headers["Authorization"];
        if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            return "anonymous";
        string pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim()));
        string user = pair.Split(':')[0];
        return user.Length > 0 ? user : "anonymous";
    }
}
