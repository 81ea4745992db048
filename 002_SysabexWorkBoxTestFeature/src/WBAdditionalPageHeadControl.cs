/*
 * Web control that writes a script tag loading /_layouts/WBScript.js into the page, then lets the
 * base WebControl render its own markup after it.
 */
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;

namespace Sysabex.WorkBoxTest.Feature
{
    public class WBAdditionalPageHeadControl : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(string.Format(@"<script language='javascript' type='text/javascript' src='/_layouts/WBScript.js'></script>"));
            base.Render(writer);
        }
    }
}
