/*
 * Runs one load-and-save cycle of the column rules page. The request carries the list, the content
 * type and a URL-encoded return address. The page builds one repeater row per column, and the
 * edited account list is read back through a fresh ContentTypeManager. The response then redirects
 * to the decoded return address.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Sysabex.SharePointColumnProtector.Business;
using Xunit;

namespace WorkBox.Tests.ColumnProtector
{
    public class ContentTypePageTests
    {
        [Fact]
        public void ShowsAndSavesTheColumnRules()
        {
            string source = Sample.Layouts + "admin.aspx?List=" + Sample.Orders;
            SPList list = Sample.Start("alice", Sample.Layouts + "ContentType.aspx",
                "List=" + Sample.Orders + "&ctId=" + Sample.Purchase + "&Source=" + HttpUtility.UrlEncode(source));
            ColumnsPage page = new ColumnsPage();
            page.Load();
            Assert.Equal(4, page.Columns.Items.Count);
            // Row index 1 is the content type's second column. Its edit rule is a comma-separated
            // list of accounts and groups, and the same index 1 reads it back from the manager.
            RepeaterItem amount = page.Columns.Items[1];
            TextBox edit = (TextBox)amount.FindControl("tbEdit");
            Assert.Equal("Owners,Members,Approvers", edit.Text);

            edit.Text = "carol,Approvers";
            page.Save();
            ContentTypeManager manager = new ContentTypeManager(list.ParentWeb, list.ID);
            manager.LoadConfiguration();
            Assert.Equal("carol,Approvers", manager.Get(Sample.Purchase)[1].EditCommaSeparatedAccounts);
            Assert.Equal(source, HttpContext.Current.Response.RedirectLocation);
        }
    }
}
