/*
 * Drives the column protector's rule classes the way its form and view controls do. Each check
 * first issues a request as one user, to the Orders display form or the admin page, so that
 * SPContext.Current carries that user. It then builds a ContentTypeManager or WBFieldPermissions
 * on that context and asks it about fields and views. Rules are written through Sample.Protect,
 * which reloads the sample content, so each test starts from the same stored configuration.
 * Anything read from SPContext belongs to the latest request and must be read again after the next
 * one.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using Microsoft.SharePoint;
using Sysabex.SharePointColumnProtector.Business;
using Sysabex.SharePointColumnProtector.WebControls;
using Sysabex.WorkBox.Common;
using Xunit;

namespace WorkBox.Tests.ColumnProtector
{
    /// <summary>The rules the form and view controls rest on, called as the controls call them.</summary>
    public class RulesTests
    {
        /// <summary>
        /// Item requests go here with the query List=Orders&amp;ID=1, so each user's checks run
        /// against item 1 of the Orders list.
        /// </summary>
        private const string ItemForm = "http://localhost/Lists/Orders/DispForm.aspx";

        /// <summary>A workflow state where Approvers is a part of a name on both Allow lists of
        /// Amount and both Disallow lists of Title, but not the name.</summary>
        internal const string StateNamingPartsOfApprovers = "<State><ListFields><ListField Name=\"Amount\"><EditForm><Allow>Senior Approvers</Allow><Disallow></Disallow></EditForm>"
            + "<DispForm><Allow>Senior Approvers</Allow><Disallow></Disallow></DispForm></ListField>"
            + "<ListField Name=\"Title\"><EditForm><Allow></Allow><Disallow>Approvers Board</Disallow></EditForm>"
            + "<DispForm><Allow></Allow><Disallow>Approvers Board</Disallow></DispForm></ListField></ListFields></State>";

        /// <summary>
        /// Issues a new request as the user, so the returned manager and any SPContext read
        /// afterwards see that user; the manager is scoped to the Orders list and the Purchase
        /// content type.
        /// </summary>
        private static ContentTypeManager ManagerFor(string user)
        {
            Sample.As(user, ItemForm, "List=" + Sample.Orders + "&ID=1");
            SPContext context = SPContext.Current;
            return new ContentTypeManager(context.Web, context.ListId, Sample.Purchase);
        }

        /// <summary>
        /// Resolves against the list of the current request, so it must be called after ManagerFor
        /// or Sample.As.
        /// </summary>
        private static SPField Field(string internalName)
        {
            return SPContext.Current.List.Fields.GetFieldByInternalName(internalName);
        }

        [Fact]
        public void ManagerGrantsByLoginAndGroupAndBlocksViews()
        {
            // Arguments come in fours: title, then Edit, Display and Deny accounts. Amount is
            // editable by carol by login and shown to the Approvers group; Supplier is editable by
            // three groups and denied to Members.
            Sample.Protect("Amount", "carol", "Approvers", "", "Supplier", "Owners,Members,Approvers", "", "Members");
            ContentTypeManager carol = ManagerFor("carol");
            // Read only after ManagerFor, since the request it makes replaces the signed-in user.
            SPUser user = SPContext.Current.Web.CurrentUser;
            Assert.True(carol.Edit(Field("Amount"), user));
            // Carol may edit Amount by login, yet Display answers false: the two rights are
            // answered separately, and holding Edit does not imply Display.
            Assert.False(carol.Display(Field("Amount"), user));
            Assert.True(carol.Deny(Field("Supplier"), user));
            // ViewDisallowed is asked with false here and with true for bob below; the test fixes
            // only these two combinations.
            Assert.False(carol.ViewDisallowed(SPContext.Current.List.Views[0], user, false));

            ContentTypeManager bob = ManagerFor("bob");
            user = SPContext.Current.Web.CurrentUser;
            // Bob is covered by Display through the Approvers group, but not by Edit.
            Assert.True(bob.Display(Field("Amount"), user));
            Assert.False(bob.Edit(Field("Amount"), user));
            Assert.True(bob.ViewDisallowed(SPContext.Current.List.Views[0], user, true));

            ContentTypeManager alice = ManagerFor("alice");
            // Alice is not covered by Supplier's Deny list, so Deny answers false for her.
            Assert.False(alice.Deny(Field("Supplier"), SPContext.Current.Web.CurrentUser));
        }

        [Fact]
        public void FieldMissingFromTheConfigurationIsNeitherShownNorEditableNorBlocksAGridView()
        {
            // No arguments: protection is on and Purchase is available, but no rule is edited.
            Sample.Protect();
            ContentTypeManager carol = ManagerFor("carol");
            SPUser user = SPContext.Current.Web.CurrentUser;
            // Course has no rule in the configuration, so every check answers false rather than
            // falling back to allowing it.
            Assert.False(carol.Display(Field("Course"), user));
            Assert.False(carol.Edit(Field("Course"), user));
            Assert.False(carol.Deny(Field("Course"), user));

            // Training, now available too, has no Amount, which the view shows.
            ManagerFor("alice").UpdateAvailablity(Sample.Training, true);
            // Rebuilt from a new request as carol after alice's change, so this manager sees
            // Training as available too.
            carol = ManagerFor("carol");
            Assert.False(carol.ViewDisallowed(SPContext.Current.List.Views[0], SPContext.Current.Web.CurrentUser, true));
        }

        [Fact]
        public void ListsWithOneTitleInTwoWebsKeepTheirOwnRules()
        {
            // In the root Orders list, Amount becomes editable by carol only.
            Sample.Protect("Amount", "carol", "", "");
            // The same sample with a second web, /sales, holding its own Orders list.
            XmlDocument content = new XmlDocument();
            content.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleContent.xml"));
            // The Orders list element is cloned with all its children under a new Web element and
            // given a new list ID; the new web is appended to the Orders element's grandparent,
            // next to the web holding the original.
            XmlElement orders = (XmlElement)content.SelectSingleNode("//List[@Title='Orders']");
            XmlElement sales = content.CreateElement("Web");
            sales.SetAttribute("ID", "99999999-9999-9999-9999-999999999999");
            sales.SetAttribute("ServerRelativeUrl", "/sales");
            XmlElement salesOrders = (XmlElement)sales.AppendChild(orders.CloneNode(true));
            salesOrders.SetAttribute("ID", "99999999-6666-6666-6666-666666666666");
            orders.ParentNode.ParentNode.AppendChild(sales);
            // SPContent.Load reads from a path, so the altered content goes through a temporary
            // file; loading it replaces the sample content with the two-web version.
            string file = Path.GetTempFileName();
            content.Save(file);
            SPContent.Load(file);

            // Same steps as Sample.Protect, on the copy, without editing any rule.
            StandIn.Request("http://localhost/sales/_layouts/Sysabex.SharePointColumnProtector/admin.aspx?List=" + salesOrders.GetAttribute("ID"), "alice");
            ContentTypeManager manager = new ContentTypeManager(SPContext.Current.Web, SPContext.Current.ListId);
            manager.LoadConfiguration();
            manager.UpdateAvailablity(Sample.Purchase, true);
            manager.Enabled = true;

            StandIn.Request("http://localhost/sales/Lists/Orders/DispForm.aspx?List=" + salesOrders.GetAttribute("ID") + "&ID=1", "bob");
            SPContext context = SPContext.Current;
            ContentTypeManager bob = new ContentTypeManager(context.Web, context.ListId, Sample.Purchase);
            // Bob can edit Amount in the copy, although the root list limits editing to carol:
            // rules are kept per list, not per list title.
            Assert.True(bob.Edit(context.List.Fields.GetFieldByInternalName("Amount"), context.Web.CurrentUser));
        }

        [Fact]
        public void SynchronizeRemovesStaleContentTypesThenAddsNewOnes()
        {
            SPList list = Sample.Protect();
            // Training's content type ID in the stored file is replaced with another ID, which the
            // test expects Synchronize to drop.
            string stale = Sample.ConfigurationFile(list).Replace(Sample.Training, "0x0100DEAD");
            list.RootFolder.Files.Add("ContentTypeCollection.xml", Encoding.UTF8.GetBytes(stale), true);
            // Drops this list's cached configuration, so LoadConfiguration reads the altered file
            // instead of the cache.
            HttpRuntime.Cache.Remove("ContentTypeConfigurationCacheKey" + list.ID);
            ContentTypeManager manager = new ContentTypeManager(list.ParentWeb, list.ID);
            manager.LoadConfiguration();

            // The first call only removes entries; Training, whose entry was replaced, comes back
            // only on the second call.
            manager.Synchronize();
            Assert.DoesNotContain("0x0100DEAD", Sample.ConfigurationFile(list));
            Assert.DoesNotContain(Sample.Training, Sample.ConfigurationFile(list));
            manager.Synchronize();
            Assert.Contains(Sample.Training, Sample.ConfigurationFile(list));
        }

        [Fact]
        public void WorkflowStateAllowsAndDisallowsFields()
        {
            // Start reloads the content, so the workflow state files are the sample's.
            SPList list = Sample.Start("carol", ItemForm, "List=" + Sample.Orders + "&ID=1");
            // The rights come from the workflow state of item 1.
            WBFieldPermissions carol = new WBFieldPermissions(list.GetItemById(1));
            Assert.False(carol.IsListFieldDisplayAllowed("Amount"));
            Assert.False(carol.IsListFieldEditAllowed("Amount"));
            Assert.True(carol.IsListFieldEditAllowed("Title"));

            list = Sample.As("bob", ItemForm, "List=" + Sample.Orders + "&ID=1");
            WBFieldPermissions bob = new WBFieldPermissions(list.GetItemById(1));
            Assert.True(bob.IsListFieldDisplayAllowed("Amount"));
            Assert.True(bob.IsListFieldEditAllowed("Amount"));
            // Item 2 carries no WorkBox workflow state.
            Assert.False(new WBFieldPermissions(list.GetItemById(2)).IsWorkBox);

            // Overwrites the workflow state file, stored as "WorkBox:" followed by the
            // HTML-encoded XML; permissions built after this read the new state.
            list.ParentWeb.Folders["WorkBoxWorkflows"].Files.Add("77777777-7777-7777-7777-777777777777", Encoding.UTF8.GetBytes("WorkBox:" + WorkBoxXMLParser.WBHtmlEncode(StateNamingPartsOfApprovers)), true);
            bob = new WBFieldPermissions(list.GetItemById(1));
            // Names match only whole: bob's Approvers group equals neither "Senior Approvers" nor
            // "Approvers Board". Amount's nonempty Allow lists therefore shut him out, and Title's
            // Disallow lists leave him untouched.
            Assert.False(bob.IsListFieldDisplayAllowed("Amount"));
            Assert.False(bob.IsListFieldEditAllowed("Amount"));
            Assert.True(bob.IsListFieldDisplayAllowed("Title"));
            Assert.True(bob.IsListFieldEditAllowed("Title"));
        }

        [Fact]
        public void CreatedModifiedInfoIsHiddenWithoutDisplayRightsOnCreated()
        {
            // Only the Display list is set, and it names Owners.
            Sample.Protect("Created / Modified information", "", "Owners", "");
            Assert.DoesNotContain("Created at", Render("carol"));
            Assert.Contains("Created at", Render("alice"));
        }

        /// <summary>
        /// Runs a full page with the control as its only child, under a request as the user, and
        /// returns the markup as a string.
        /// </summary>
        private static string Render(string user)
        {
            Sample.As(user, ItemForm, "List=" + Sample.Orders + "&ID=1");
            Page page = new Page();
            page.Controls.Add(new DPCreatedModifiedInfo());
            // ProcessRequest runs the page lifecycle on the current request; the markup is then
            // taken with RenderControl into a local writer rather than read from the response.
            page.ProcessRequest(HttpContext.Current);
            StringWriter output = new StringWriter();
            page.RenderControl(new HtmlTextWriter(output));
            return output.ToString();
        }
    }
}
