using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Sysabex.WorkBox.Common;
using Sysabex.WorkBoxTest.Pages;
using Sysabex.WorkBoxTest.Pages.Pages;
using Xunit;
using static WorkBox.Tests.Pages.PageRequest;

namespace WorkBox.Tests.Pages
{
    public class WorkflowPagesTests
    {
        /// <summary>
        /// Ends with "activity=", so each test appends the action name.
        /// </summary>
        const string ChangeStateUrl = "/_layouts/WorkBoxChangeState.aspx?itemID=1&listID=" + ListId + "&workflowID=" + InstanceId + "&activity=";

        public WorkflowPagesTests()
        {
            // A new instance per test reloads the content, so context data and state files written
            // by one test do not carry into the next.
            StandIn.Load();
        }

        static TextBox[] Inputs(Control control)
        {
            // Depth-first, in control order, so an index into the result follows the order the
            // fields were added; the children of a TextBox are not searched.
            return control.Controls.Cast<Control>().SelectMany(c => c is TextBox ? new[] { (TextBox)c } : Inputs(c)).ToArray();
        }

        [Fact]
        public void TheEditPageHostsTheDesignersSilverlightObject()
        {
            WorkBoxTestEditWorkflow page = Open<WorkBoxTestEditWorkflow>("alice", "/_layouts/WorkBoxTestEditWorkflow.aspx?baseID=44444444-4444-4444-4444-444444444444&listID=" + ListId);
            // Load runs before CreateChildControls, in the order ASP.NET uses.
            Call(page, "OnLoad");
            Call(page, "CreateChildControls");
            PlaceHolder designer = Get<PlaceHolder>(page, "phDesigner");
            Assert.Equal("ScriptManager1", designer.Controls[0].ID);
            // Newlines are removed because "." in the pattern does not match a line break.
            Assert.Matches("<object id=\"Xaml1\"[^>]*type=\"application/x-silverlight-2\".*<param name=\"source\" value=\"http://localhost/_layouts/WBDesignerProto4.xap\" />",
                Render(designer.Controls[1]).Replace("\n", ""));
        }

        [Fact]
        public void ChangeStateHandsTheChosenActionItsFieldsAndTheUserToTheWorkflow()
        {
            WorkBoxChangeState page = Open<WorkBoxChangeState>("bob", ChangeStateUrl + "Approve");
            Call(page, "Page_Load");
            TextBox[] inputs = Inputs(Get<Table>(page, "tblFields"));
            // The date input starts out holding the format example rather than being empty.
            Assert.Equal(WBVariableTypeHelper.DateTimeFormatChangeStateExample, inputs[1].Text);
            inputs[0].Text = "Looks fine";
            inputs[1].Text = "2026-12-01 10:30";
            Call(page, "button_Click");

            Assert.Equal("The action has been made.", Get<Label>(page, "Label1").Text);
            var workflow = SPContext.Current.Web.Lists[new Guid(ListId)].GetItemById(1).Workflows[new Guid(InstanceId)];
            // Exactly one context data message is expected; it arrives HTML-encoded.
            string state = WorkBoxXMLParser.WBHtmlDecode(Assert.Single(workflow.ReceivedContextData));
            Assert.Contains("<ChoosenAction>Approve</ChoosenAction><User><UserName>bob</UserName><UserId>8</UserId></User>", state);
            Assert.Contains("<FieldValue>Looks fine</FieldValue>", state);
            // The typed date is written back in DateTime's default string form, built here the
            // same way, so the check holds under any current culture.
            Assert.Contains("<FieldValue>" + new DateTime(2026, 12, 1, 10, 30, 0) + "</FieldValue>", state);
        }

        [Fact]
        public void ChangeStateRefusesABadDateAndHandsNothing()
        {
            WorkBoxChangeState page = Open<WorkBoxChangeState>("bob", ChangeStateUrl + "Approve");
            Call(page, "Page_Load");
            // Index 1 is the date field, and text that is not a date fails validation.
            Inputs(Get<Table>(page, "tblFields"))[1].Text = "tomorrow";
            Call(page, "button_Click");

            Assert.Contains("Type a date and time, for example:", Render(Get<Table>(page, "tblFields")));
            // Failed validation sends nothing to the workflow.
            Assert.Empty(SPContext.Current.Web.Lists[new Guid(ListId)].GetItemById(1).Workflows[new Guid(InstanceId)].ReceivedContextData);
        }

        [Theory]
        [InlineData("carol", "Approve", "You do not have permission to make this action.")]
        [InlineData("bob", "Archive", "The action does not exist or is no longer available for this workflow.")]
        public void ChangeStateRefusesAUserWhoIsNotAllowedOrAnUnknownAction(string user, string action, string message)
        {
            WorkBoxChangeState page = Open<WorkBoxChangeState>(user, ChangeStateUrl + action);
            Call(page, "Page_Load");
            Assert.Equal(message, Get<Label>(page, "Label1").Text);
            // A refused user gets the form hidden, and calling the button handler anyway only
            // repeats the message.
            Assert.False(Get<PlaceHolder>(page, "phMain").Visible);
            Call(page, "button_Click");
            Assert.Equal(message, Get<Label>(page, "Label1").Text);
        }

        [Fact]
        public void CancelReturnsToALocalSourceOnly()
        {
            // The source parameter is URL-encoded and decodes to a path on the same site.
            WorkBoxChangeState page = Open<WorkBoxChangeState>("bob", ChangeStateUrl + "Approve&source=/Lists/Requests/DispForm.aspx%3FID%3D1");
            Call(page, "Page_Load");
            Assert.Equal("/Lists/Requests/DispForm.aspx?ID=1", Call(page, "btnCancel_Click"));
            page = Open<WorkBoxChangeState>("bob", ChangeStateUrl + "Approve&source=http://elsewhere.example/");
            Call(page, "Page_Load");
            // A source on another host is ignored in favour of the list's AllItems page.
            Assert.Equal("/Lists/Requests/AllItems.aspx", Call(page, "btnCancel_Click"));
        }

        [Fact]
        public void HistoryShowsTheStatesAndActionsOfTheInstanceInOrder()
        {
            WrkStatDP page = Open<WrkStatDP>("alice", "/_layouts/Pages/WrkHist.aspx?List=" + ListId + "&WorkflowInstanceID=" + InstanceId);
            Call(page, "Page_Load");
            // States and actions appear in order, with the acting user's display name between
            // them.
            Assert.Matches("Start.*Carol Clerk.*Review.*Send to approval.*Alice Admin.*Approval", Render(Get<Table>(page, "tblHistory")).Replace("\n", " "));
            Assert.Matches("Inicjalizacja.*Send to approval", Render(Get<System.Web.UI.HtmlControls.HtmlGenericControl>(page, "divHistory")).Replace("\n", " "));
            Assert.Equal("Approval", Get<Label>(page, "lblWorkflowStateName").Text);
            Assert.NotEmpty(Get<Table>(page, "tblItem").Rows);
        }

        [Fact]
        public void FieldPermissionsShowEachFieldsRightsUnderTheWorkflowState()
        {
            // Reads the list and item IDs from its text boxes, then lists each field's flags and
            // value in a table.
            __WBPermissionsTEST page = Open<__WBPermissionsTEST>("carol", "/_layouts/Pages/__LayoutWorkBox.aspx");
            Get<TextBox>(page, "tbxListID").Text = ListId;
            Get<TextBox>(page, "tbxItemID").Text = "1";
            Call(page, "Button1_Click");
            string table = Render(page.Controls.OfType<Table>().Single()).Replace("\n", "").Replace("\t", "");
            // Each row holds the title and internal name, then two flags, then the value; under
            // the sample state carol sees True and False for Amount.
            Assert.Contains("Amount Amount</span></td><td><span>True</span></td><td><span>False</span></td><td><span>1200", table);
            Assert.Contains("Due Date DueDate</span></td><td><span>False</span></td><td><span>False", table);

            // bob is in Approvers, a part of names on Amount's Allow and Title's Disallow lists.
            SPContext.Current.Web.Folders["WorkBoxWorkflows"].Files.Add(InstanceId, Encoding.UTF8.GetBytes("WorkBox:" + WorkBoxXMLParser.WBHtmlEncode(ColumnProtector.RulesTests.StateNamingPartsOfApprovers)), true);
            // The state file carries the instance's name, so this request as bob reads
            // StateNamingPartsOfApprovers.
            page = Open<__WBPermissionsTEST>("bob", "/_layouts/Pages/__LayoutWorkBox.aspx");
            Get<TextBox>(page, "tbxListID").Text = ListId;
            Get<TextBox>(page, "tbxItemID").Text = "1";
            Call(page, "Button1_Click");
            table = Render(page.Controls.OfType<Table>().Single()).Replace("\n", "").Replace("\t", "");
            // Neither of Amount's Allow lists holds the whole name Approvers, so both flags are
            // False; nothing on Title's Disallow lists matches, so both are True.
            Assert.Contains("Amount Amount</span></td><td><span>False</span></td><td><span>False", table);
            Assert.Contains("Title Title</span></td><td><span>True</span></td><td><span>True", table);
        }

        [Fact]
        public void TheBreadcrumbShowsTheRootFirstAndTheCurrentPageAsText()
        {
            // Parts are added from the current page up to the root.
            WBSitePath path = new WBSitePath();
            path.AddPath("Page", "");
            path.AddPath("List", "/Lists/Requests/AllItems.aspx");
            path.AddPath("Web", "/");
            // Links come out in reverse order of adding; the first part added, the current page,
            // ends up as plain text in a span, with " &gt; " spans between the parts.
            path.Render();
            Assert.Equal("<a class=\"ms-sitemapdirectional\" href=\"/\">Web</a><span> &gt; </span><a class=\"ms-sitemapdirectional\" href=\"/Lists/Requests/AllItems.aspx\">List</a><span> &gt; </span><span>Page</span>",
                Render(path));
        }
    }
}
