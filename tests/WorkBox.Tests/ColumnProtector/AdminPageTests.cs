/*
 * Drives the column protector's admin page for the sample Orders list. Open starts a request as a
 * given user on admin.aspx and loads the page. The tests check the content-type grid, the redirect
 * for a user without manage rights, switching one content type on and off, the disabled switch-all
 * button, and reset.
 */
using System;
using Microsoft.SharePoint;
using Sysabex.SharePointColumnProtector.Business;
using Xunit;

namespace WorkBox.Tests.ColumnProtector
{
    public class AdminPageTests
    {
        /// <summary>
        /// Later asserts read SPContext.Current and HttpContext.Current, so they expect these to
        /// reflect the request started here.
        /// </summary>
        private static AdminPage Open(string user)
        {
            Sample.Start(user, Sample.Layouts + "admin.aspx", "List=" + Sample.Orders);
            AdminPage page = new AdminPage();
            page.Load();
            return page;
        }

        [Fact]
        public void ListsTheContentTypesWithStatusAndSwitch()
        {
            AdminPage page = Open("alice");
            // Rows come in the order Purchase, then Training. Row 0 shows the description of a
            // default ContentType, which is the unavailable state that the next test switches
            // from.
            Assert.Equal(2, page.Grid.Rows.Count);
            Assert.Equal("Purchase", page.Grid.Rows[0].Cells[0].Text);
            Assert.Equal("Training", page.Grid.Rows[1].Cells[0].Text);
            Assert.Equal(new ContentType().AvailableDesc, page.Grid.Rows[0].Cells[1].Text);
        }

        [Fact]
        public void UserWithoutManagePermissionsIsSentToAccessDenied()
        {
            // Only the redirect is checked here; the page that Open returns is not used.
            Open("bob");
            Assert.Equal("/_layouts/AccessDenied.aspx", System.Web.HttpContext.Current.Response.RedirectLocation);
        }

        [Fact]
        public void SwitchingOneContentTypeWritesTheFileAndThePropertyBag()
        {
            AdminPage page = Open("alice");
            // off and on only supply the action text and description of each state. For example,
            // switching with off's action text turns Purchase on, so the file gets
            // Available="true", the bag reads "True" and row 0 shows on's description. Switching
            // back with on's text restores "false" and "False".
            ContentType off = new ContentType(), on = new ContentType { Available = true };
            page.Switch(Sample.Purchase, off.AvailableActionText);
            SPWeb web = SPContext.Current.Web;
            Assert.Contains("Id=\"" + Sample.Purchase + "\" Available=\"true\"", Sample.ConfigurationFile(web.Lists[new Guid(Sample.Orders)]));
            Assert.Equal("True", web.Properties["SCPEnabledKey"]);
            Assert.Equal(on.AvailableDesc, page.Grid.Rows[0].Cells[1].Text);

            page.Switch(Sample.Purchase, on.AvailableActionText);
            Assert.Contains("Id=\"" + Sample.Purchase + "\" Available=\"false\"", Sample.ConfigurationFile(web.Lists[new Guid(Sample.Orders)]));
            Assert.Equal("False", web.Properties["SCPEnabledKey"]);
        }

        [Fact]
        public void SwitchAllIsDisabledAsTheTrialIsExpired()
        {
            AdminPage page = Open("alice");
            // The button's state is checked only after PreRender, so that step must run before the
            // assert.
            page.PreRender();
            Assert.False(page.TurnOnAll.Enabled);
        }

        [Fact]
        public void ResetRebuildsTheConfigurationFromTheList()
        {
            AdminPage page = Open("alice");
            // Purchase is first switched on and then has every column permission rewritten for
            // carol, so the reset below has both the flag and the permissions to undo.
            page.Switch(Sample.Purchase, new ContentType().AvailableActionText);
            SPList list = SPContext.Current.Web.Lists[new Guid(Sample.Orders)];
            ContentTypeManager manager = new ContentTypeManager(list.ParentWeb, list.ID);
            manager.LoadConfiguration();
            // Each permission keeps its column's title and id but gets carol as its login.
            manager.Update(manager.Get(Sample.Purchase).ConvertAll(c => new ColumnPermission(c.Title, c.Id, "carol", "", "", false, 0)), Sample.Purchase);

            // After reset, no content type may stay available, carol's entries must be gone, and
            // Members must appear as a login, rebuilt from the list.
            page.Reset();
            Assert.Equal("False", list.ParentWeb.Properties["SCPEnabledKey"]);
            string file = Sample.ConfigurationFile(list);
            Assert.DoesNotContain("Available=\"true\"", file);
            Assert.DoesNotContain("LoginName=\"carol\"", file);
            Assert.Contains("LoginName=\"Members\"", file);
        }
    }
}
