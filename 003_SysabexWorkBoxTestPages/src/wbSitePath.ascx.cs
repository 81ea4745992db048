/*
 * Renders a breadcrumb trail from the entries added with AddPath. The entry added last is shown
 * first, and each entry is a link followed by a ">" separator. Entry 0 ends the trail as plain
 * text for the current page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.WebControls;

namespace Sysabex.WorkBoxTest.Pages
{
    public class WBSitePath : System.Web.UI.UserControl
    {
        public class WBSiteElement
        {
            public string Name;
            public string Address;
            
            public WBSiteElement(string name, string address)
            {
                Name = name;
                Address = address;
            }
        }
        List<WBSiteElement> _pathList;
        public WBSitePath()
        {
            _pathList = new List<WBSiteElement>();
        }
        protected void Page_Load(object sender, EventArgs e)
        {            
        }        
        public void AddPath(string name, string address)
        {            
            _pathList.Add(new WBSiteElement (name,address));
        }
        public void Render()
        {
            // For example, after AddPath("Doc"), AddPath("Site") and AddPath("Root"), the output
            // is Root > Site > Doc, with Doc as plain text.
            for (int i = _pathList.Count - 1; i > 0; i--)
            {
                HyperLink hLink = new HyperLink();
                hLink.Text = _pathList[i].Name;
                hLink.NavigateUrl = _pathList[i].Address;
                hLink.CssClass = "ms-sitemapdirectional";

                this.Controls.Add(hLink);
                this.Controls.Add(new LiteralControl("<span> &gt; </span>"));
            }

            Label lblCurrent = new Label();
            // Index 0 is read without any check, so at least one AddPath call must come before
            // Render.
            lblCurrent.Text = _pathList[0].Name;
            this.Controls.Add(lblCurrent);
        }
    }
}
