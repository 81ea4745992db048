/*
 * Checks WorkBoxXMLParser and WBFieldControl against one fixed workflow state. It covers reading
 * actions with their fields, and deciding from Allow and Disallow lists whether the signed-in user
 * may take an action. It also writes the chosen action, field values and user, round-trips them
 * through WBHtmlEncode, and validates field input by type. Checks that depend on the user first
 * open a page request as that user through PageRequest.Open.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Sysabex.WorkBox.Common;
using Sysabex.WorkBoxTest.Pages;
using Xunit;
using static WorkBox.Tests.Pages.PageRequest;

namespace WorkBox.Tests.Pages
{
    public class WorkBoxRulesTests
    {
        /// <summary>
        /// Three actions. Open has empty lists and one Note field. Approve allows the Approvers
        /// group and alice and disallows carol. Close allows Members and "Owners Team" and
        /// disallows bob and "Members Board". Entries are separated by semicolons.
        /// </summary>
        const string State = "<State><StateName>S</StateName><Actions>"
            + "<Action Name=\"Open\" Title=\"W: Open\" Description=\"\"><Fields><Field Name=\"Note\" Title=\"Note:\"><FieldValue>old</FieldValue><FieldType>Text</FieldType></Field></Fields><Allow></Allow><Disallow></Disallow></Action>"
            + "<Action Name=\"Approve\" Title=\"W: Approve\" Description=\"\"><Fields></Fields><Allow>Approvers;alice</Allow><Disallow>carol</Disallow></Action>"
            + "<Action Name=\"Close\" Title=\"W: Close\" Description=\"\"><Fields></Fields><Allow>Members;Owners Team</Allow><Disallow>bob;Members Board</Disallow></Action>"
            + "</Actions><ChoosenAction></ChoosenAction><User><UserName></UserName><UserId></UserId></User><ListFields></ListFields></State>";

        public WorkBoxRulesTests()
        {
            // xUnit builds a new instance for each test, so the sample content is reloaded before
            // every test.
            StandIn.Load();
        }

        [Fact]
        public void ActionsComeWithTheirFields()
        {
            var actions = new WorkBoxXMLParser().GetActions(State);
            // Actions keep the order they have in the XML.
            Assert.Equal(new[] { "Open", "Approve", "Close" }, actions.Select(a => a.Name));
            var field = Assert.Single(actions[0].Fields);
            Assert.Equal(new[] { "Note", "Note:", "old", "Text" }, new[] { field.FieldName, field.FieldTitle, field.FieldValue, field.FieldType });
        }

        [Theory]
        [InlineData("alice", "Open", true)]      // empty Allow: everyone
        [InlineData("alice", "Approve", true)]   // by login
        [InlineData("bob", "Approve", true)]     // by group (Approvers)
        [InlineData("carol", "Approve", false)]  // not in Allow
        [InlineData("carol", "Close", true)]     // by group (Members), only a part of a name in Disallow
        [InlineData("bob", "Close", false)]      // Disallow wins over the group
        [InlineData("alice", "Close", false)]    // Owners is only a part of a name in Allow
        [InlineData("bob", "Missing", false)]
        public void AnActionIsAllowedByTheUsersLoginAndGroups(string user, string action, bool allowed)
        {
            // IsAllowed takes the user from the current request, so the request must come first.
            Open<Page>(user, "/_layouts/WorkBoxChangeState.aspx");
            Assert.Equal(allowed, new WorkBoxXMLParser().IsAllowed(State, action));
        }

        [Fact]
        public void TheChosenActionFieldValuesAndUserAreWrittenAndSurviveEncoding()
        {
            WorkBoxXMLParser parser = new WorkBoxXMLParser();
            string state = parser.SetChoosenActionName(State, "Open");
            // "a < b" is stored XML-escaped in FieldValue and read back unescaped by GetActions.
            state = parser.ChangeFieldInAction(state, "Open", "Note", "a < b");
            // For example, bob with ID 8 ends up as UserName and UserId under User, right after
            // ChoosenAction.
            state = parser.SetUser(state, "bob", 8);
            string encoded = WorkBoxXMLParser.WBHtmlEncode(state);
            // The encoded form has no "<" left, and decoding gives back exactly the input.
            Assert.DoesNotContain("<", encoded);
            Assert.Equal(state, WorkBoxXMLParser.WBHtmlDecode(encoded));
            Assert.Contains("<FieldValue>a &lt; b</FieldValue>", state);
            Assert.Contains("<ChoosenAction>Open</ChoosenAction><User><UserName>bob</UserName><UserId>8</UserId></User>", state);
            Assert.Equal("a < b", parser.GetActions(state)[0].Fields[0].FieldValue);
        }

        [Theory]
        [InlineData(WBVariableType.DateTime, "2026-12-01 10:30", true, "")]
        [InlineData(WBVariableType.DateTime, "tomorrow", false, "Type a date and time")]
        [InlineData(WBVariableType.Math, "12.5", true, "")]
        [InlineData(WBVariableType.Math, "twelve", false, "Type a number, for example: 123,456.798")]
        [InlineData(WBVariableType.UserFieldValue, "not a guid", false, "Type an identifier")]
        [InlineData(WBVariableType.UserID, "7x", false, "Type a whole number, for example: 123")]
        [InlineData(WBVariableType.Text, "", true, "")]
        public void AFieldIsValidatedByItsType(WBVariableType type, string input, bool valid, string message)
        {
            Open<Page>("bob", "/_layouts/WorkBoxChangeState.aspx");
            WBFieldControl control = new WBFieldControl();
            // Builds the label and input for the type; the text box sits at a fixed depth, and the
            // index path below follows that layout.
            control.RenderValue("Field:", "", type);
            TextBox box = (TextBox)control.Controls[0].Controls[0].Controls[1].Controls[0];
            box.Text = input;
            Assert.Equal(valid, control.Validate());
            // An empty expected message is contained in any output, so the valid cases only check
            // what Validate returns.
            Assert.Contains(message, Render(control));
        }
    }
}
