/*
 * Converts the sample designer document into workflow markup and a rules file for the Approval
 * workflow of the sample list, once per test, and checks the generated text. States are named by
 * position, WorkBoxState_0 to WorkBoxState_2. Each state's saved template, its rule condition and
 * its lookup activities are found by searching the markup string. The constructor reloads the
 * content and sets a request first, because the list is taken from the current web.
 */
using System;
using System.Xml;
using Microsoft.SharePoint;
using Sysabex.WorkBox.Common;
using WorkboxWebServiceTest;
using Xunit;

namespace WorkBox.Tests.WebService
{
    /// <summary>The rules of the designer document's conversion to a state machine (.xoml) and rules.</summary>
    public class ConverterTests
    {
        private readonly string xoml;
        private readonly string rules;

        public ConverterTests()
        {
            StandIn.Load();
            StandIn.Request("http://127.0.0.1:8080/_layouts/Service1.asmx");
            RulesConverter converter = new RulesConverter("WBApproval", "Approval", SPContext.Current.Web.Lists[new Guid(Service1Tests.ListId)]);
            xoml = converter.convert(Service1Tests.DesignerDocument);
            rules = converter.getRulesFile();
        }

        [Fact]
        public void StatesAndActionsAreNamedByPosition()
        {
            Assert.Contains("InitialStateName=\"WorkBoxState_0\"", xoml);
            Assert.Contains("CompletedStateName=\"WorkBoxState_2\"", xoml);
            Assert.Contains("<StateActivity x:Name=\"WorkBoxState_1\">", xoml);
            Assert.Contains("TargetStateName=\"WorkBoxState_2\"", xoml);
            // WB_field_1 becomes a workflow data field of type System.DateTime, matching the
            // DateTime field type in the state template below.
            Assert.Contains("<ns1:WorkflowDataField Name=\"WB_field_1\" Type=\"System.DateTime\" />", xoml);
        }

        [Fact]
        public void NormalStateSavesItsStateTemplate()
        {
            string marker = "WorkBoxState_1_workBoxSaveDataToFile\"";
            // The state template sits HTML-encoded in the ContextData attribute of that state's
            // save activity, after the WorkBox: prefix. The next lines cut it out up to the
            // closing quote, decode it and parse it as XML.
            string rest = xoml.Substring(xoml.IndexOf(marker));
            rest = rest.Substring(rest.IndexOf("ContextData=\"WorkBox:") + "ContextData=\"WorkBox:".Length);
            XmlDocument state = Service1Tests.Xml(WorkBoxXMLParser.WBHtmlDecode(rest.Substring(0, rest.IndexOf('"'))));

            Assert.Equal("WorkBoxState_1", state.SelectSingleNode("State/StateName").InnerText);
            XmlElement action = (XmlElement)state.SelectSingleNode("State/Actions/Action");
            Assert.Equal("WB_action_1", action.GetAttribute("Name"));
            Assert.Equal("Approval: Approve", action.GetAttribute("Title"));
            // Allow and Disallow hold the accepted and refused accounts or groups. The same pair
            // is kept for each list field and form.
            Assert.Equal("Approvers", action.SelectSingleNode("Allow").InnerText);
            Assert.Equal("carol", action.SelectSingleNode("Disallow").InnerText);
            Assert.Equal("DateTime", action.SelectSingleNode("Fields/Field[@Name='WB_field_1']/FieldType").InnerText);
            Assert.Equal("Approvers", state.SelectSingleNode("State/ListFields/ListField[@Name='Amount']/EditForm/Allow").InnerText);
            Assert.Equal("carol", state.SelectSingleNode("State/ListFields/ListField[@Name='Amount']/DispForm/Disallow").InnerText);
        }

        [Fact]
        public void EachActionBranchHasARuleOnTheChosenAction()
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
            ns.AddNamespace("r", "http://schemas.microsoft.com/winfx/2006/xaml/workflow");
            XmlDocument doc = Service1Tests.Xml(rules);
            XmlNodeList conditions = doc.SelectNodes("//r:RuleExpressionCondition", ns);
            // The one action branch gives exactly one condition, named after its state plus rule0,
            // whose text holds the action name. The markup refers to it by that name.
            Assert.Equal(1, conditions.Count);
            Assert.Equal("WorkBoxState_1_rule0", ((XmlElement)conditions[0]).GetAttribute("Name"));
            Assert.Equal("WB_action_1", conditions[0].InnerText);
            Assert.Contains("<RuleConditionReference ConditionName=\"WorkBoxState_1_rule0\" />", xoml);
        }

        [Fact]
        public void LookupInATextIsCopiedAndMergedBeforeTheTextIsSaved()
        {
            // The three positions must rise in order: the lookup is copied into its parameter, the
            // parameter is merged into the comment text, and only then is the merged text bound
            // for saving. IndexOf gives -1 for a missing piece, which fails the copy > 0 check or
            // the order checks.
            int copy = xoml.IndexOf("<ns0:WBLookupCopyFieldActivity x:Name=\"Lookup_0\"  FieldFrom=\"{ActivityBind ROOT,Path=WB_field_0}\"");
            int merge = xoml.IndexOf("<ns0:WBMergeParams Params=\"Comment: [%LookupParameter_Lookup_0%]\"");
            int save = xoml.IndexOf("<ActivityBind Name=\"ROOT\" Path=\"WB_action_1_activity_Text_Merge\" />");
            Assert.True(copy > 0 && merge > copy && save > merge);
        }
    }
}
