/*
 * Exercises the workflow administration pages as page requests against sample content that is
 * reloaded before each test. A user with list management rights lists, adds and deletes workflows,
 * and a user without it is refused. Handlers run through PageRequest.Call, which returns the
 * redirect location, so a navigation is checked by comparing that string and opening the next page
 * at it. Results are checked in rendered controls and in the files, fields and associations left
 * in the current web.
 */
using System;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Sysabex.WorkBoxTest.Pages;
using Xunit;
using static WorkBox.Tests.Pages.PageRequest;

namespace WorkBox.Tests.Pages
{
    public class AdministrationTests
    {
        const string AdminUrl = "/_layouts/WorkBoxTestAdministration.aspx?list=" + ListId;

        public AdministrationTests()
        {
            StandIn.Load();
        }

        [Fact]
        public void ListsTheWorkflowsOfTheListWithEditLinkDeleteButtonCheckAndBreadcrumb()
        {
            WorkBoxTestAdministration page = Open<WorkBoxTestAdministration>("alice", AdminUrl);
            Call(page, "Page_Load");

            string rows = Render(Get<Table>(page, "tblWorkflows"));
            Assert.Contains("WorkBoxTestEditWorkflow.aspx?baseID=44444444-4444-4444-4444-444444444444", rows);
            // Each delete button's ID is the workflow id prefixed with D, and the delete test
            // passes a sender with this same ID.
            Assert.Contains("D44444444-4444-4444-4444-444444444444", rows);
            Assert.Contains("check.gif", rows);
            Assert.Contains("Approval of requests", rows);
            Assert.Matches("WorkBox Team.*Requests.*Settings.*WorkBox administration", Render(Get<WBSitePath>(page, "wbSitePath")));
        }

        [Fact]
        public void AUserWithoutManageListsIsRefused()
        {
            WorkBoxTestAdministration page = Open<WorkBoxTestAdministration>("bob", AdminUrl);
            Assert.Throws<UnauthorizedAccessException>(() => Call(page, "Page_Load"));
        }

        [Fact]
        public void NewWorkflowLeadsToTheAddPageWhichCreatesTheWorkflow()
        {
            WorkBoxTestAdministration admin = Open<WorkBoxTestAdministration>("alice", AdminUrl);
            Call(admin, "Page_Load");
            // The returned add-page address is opened as the next request, so the add page
            // receives the same list query string.
            string addUrl = Call(admin, "NewWorkflow_Click");
            Assert.StartsWith("/_layouts/WorkBoxTestAddWorkflow.aspx?list=" + ListId, addUrl);

            WorkBoxTestAddWorkflow add = Open<WorkBoxTestAddWorkflow>("alice", addUrl);
            Call(add, "Page_Load");
            Get<TextBox>(add, "tbxName").Text = "Purchase";
            // The angle brackets must come out escaped as entities in the stored WorkBox.data
            // file.
            Get<TextBox>(add, "tbxDescription").Text = "Purchase <orders>";
            // On success the add page redirects back to the administration page of the same list,
            // in the same relative form.
            Assert.Equal(AdminUrl, Call(add, "btnCreate_Click"));

            SPWeb web = SPContext.Current.Web;
            // The list column's internal name is the workflow name prefixed with WB, like
            // WBApproval for the Approval workflow in the delete test.
            Assert.Equal("<WorkBoxData><Description>Purchase &lt;orders&gt;</Description><Column>WBPurchase</Column></WorkBoxData>",
                System.Text.Encoding.UTF8.GetString(web.GetFile("WorkBoxWorkflows/Purchase/WorkBox.data").OpenBinary()));
            Assert.Contains("<Association ListID=\"" + ListId + "\" StartManually=\"True\"",
                System.Text.Encoding.UTF8.GetString(web.GetFile("WorkBoxWorkflows/Purchase/Purchase.xoml.wfconfig.xml").OpenBinary()));
            Assert.Equal("Purchase", web.Lists[new Guid(ListId)].Fields.GetFieldByInternalName("WBPurchase").Title);

            // A new page instance is opened so that the table is built again from the current web
            // after the add.
            admin = Open<WorkBoxTestAdministration>("alice", AdminUrl);
            Call(admin, "Page_Load");
            Assert.Contains(">Purchase</a>", Render(Get<Table>(admin, "tblWorkflows")));
        }

        /// <summary>
        /// Refused are a name that matches an existing workflow in different case ("approval"), one
        /// with a space, and one starting with a digit. In each case the handler makes no redirect,
        /// so Call returns null, and the reason is shown in lblError.
        /// </summary>
        [Theory]
        [InlineData("approval", "A workflow with this name already exists.")]
        [InlineData("Two words", "The name may contain only letters, digits and the underscore.")]
        [InlineData("1st", "The name may contain only letters, digits and the underscore.")]
        public void TheAddPageRefusesAnExistingNameOrBadCharacters(string name, string message)
        {
            WorkBoxTestAddWorkflow add = Open<WorkBoxTestAddWorkflow>("alice", "/_layouts/WorkBoxTestAddWorkflow.aspx?list=" + ListId);
            Call(add, "Page_Load");
            Get<TextBox>(add, "tbxName").Text = name;
            Assert.Null(Call(add, "btnCreate_Click"));
            Assert.Equal(message, Get<Label>(add, "lblError").Text);
        }

        [Fact]
        public void DeleteRemovesTheAssociationsTheColumnAndTheFolder()
        {
            WorkBoxTestAdministration page = Open<WorkBoxTestAdministration>("alice", AdminUrl);
            Call(page, "Page_Load");
            page = Open<WorkBoxTestAdministration>("alice", AdminUrl);
            Call(page, "Page_Load");
            // The sender is a new ImageButton whose ID names the workflow to delete. This redirect
            // is absolute, unlike the relative one from the add page.
            Assert.StartsWith("http://localhost/_layouts/WorkBoxTestAdministration.aspx", Call(page, "imgBtnDelete_Click", new ImageButton { ID = "D44444444-4444-4444-4444-444444444444" }, new System.Web.UI.ImageClickEventArgs(1, 1)));

            SPList list = SPContext.Current.Web.Lists[new Guid(ListId)];
            Assert.Equal(0, list.WorkflowAssociations.Count);
            Assert.False(list.Fields.ContainsField("WBApproval"));
            Assert.Null(SPContext.Current.Web.GetFolder("WorkBoxWorkflows/Approval"));
        }

        [Fact]
        public void ShowMenuAddsTheBackLinkAndTheAdministrationTabs()
        {
            // Opening the page only sets up the current request the menu runs under; the page
            // itself is not used.
            Open<WorkBoxTestAdministration>("alice", AdminUrl);
            PlaceHolder menu = new PlaceHolder();
            new WBAdministrationMenu().ShowMenu("", menu, "?list=" + ListId, new Guid(ListId));
            // Newlines are replaced so that each .* can span rendered lines. The list view,
            // workflows, list forms and permissions links must appear in this order.
            Assert.Matches("href=\"/Lists/Requests/AllItems.aspx\".*WorkBoxTestAdministration.aspx\\?list=" + ListId + ".*WorkBoxAdministrationListForms.aspx.*WorkBoxAdministrationPermissions.aspx",
                Render(menu).Replace("\n", " "));
        }
    }
}
