/*
 * Calls Service1's web methods directly and compares their string answers: XML documents for
 * reads, and Ok: or Error: texts for saves and associations. Before each test the sample content
 * is reloaded and a request from the default user is set. Tests that need another user replace the
 * request before calling. The last test hands converted markup to WebPartPagesWebService, to cover
 * validation and association without AssociateWorkflow.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.SoapServer;
using WorkboxWebServiceTest;
using Xunit;

namespace WorkBox.Tests.WebService
{
    /// <summary>Each WebMethod of Service1, called as the designer calls it, on the sample content.</summary>
    [Collection("Box service")]
    public class Service1Tests
    {
        public const string WorkflowId = "44444444-4444-4444-4444-444444444444";
        public const string ListId = "33333333-3333-3333-3333-333333333333";
        /// <summary>
        /// The designer document is read from the data folder three levels above the output folder.
        /// ConverterTests uses the same document.
        /// </summary>
        public static readonly string DesignerDocument = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../data/Approval.xaml"));

        private readonly Service1 service;

        public Service1Tests()
        {
            StandIn.Load();
            StandIn.Request("http://127.0.0.1:8080/_layouts/Service1.asmx");
            service = new Service1();
        }

        /// <summary>
        /// Parses an answer so that tests can query it by XPath. LoadXml throws if the answer is an
        /// Error: text rather than XML.
        /// </summary>
        internal static XmlDocument Xml(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }

        [Fact]
        public void HelloWorldAnswersTheWebTitle()
        {
            Assert.Equal("WorkBox Team", service.HelloWorld());
        }

        [Fact]
        public void GetWorkflowParametersDescribesTheWorkflow()
        {
            XmlDocument doc = Xml(service.GetWorkflowParameters(WorkflowId));
            Assert.Equal("Approval", doc.SelectSingleNode("Workflow/Name").InnerText);
            Assert.Equal("Approval of requests", doc.SelectSingleNode("Workflow/Description").InnerText);
            Assert.Equal(ListId, doc.SelectSingleNode("Workflow/ListID").InnerText);
            // The administration link is absolute, follows the request's host and port, and has
            // the list id in braces.
            Assert.Equal("http://127.0.0.1:8080/_layouts/WorkBoxTestAdministration.aspx?List={" + ListId + "}", doc.SelectSingleNode("Workflow/LinkToListWorkBoxAdministration").InnerText);
        }

        [Fact]
        public void SavedDesignerDocumentLoadsBack()
        {
            Assert.Equal("Ok: Workflow saved.", service.SaveWorkflow(WorkflowId, DesignerDocument));
            Assert.Equal(DesignerDocument, service.LoadWorkflow(WorkflowId));
        }

        [Fact]
        public void SaveAndAssociateRefuseAUserWithoutManageLists()
        {
            StandIn.Request("http://127.0.0.1:8080/_layouts/Service1.asmx", "bob");
            // The stored document is read first so the test can show that the refused save left it
            // unchanged. Loading is still answered for this user.
            string saved = service.LoadWorkflow(WorkflowId);
            Assert.Equal("Error: Access denied.", service.SaveWorkflow(WorkflowId, DesignerDocument));
            Assert.Equal("Error: Access denied.", service.AssociateWorkflow(WorkflowId));
            Assert.Equal(saved, service.LoadWorkflow(WorkflowId));
        }

        [Fact]
        public void UnknownWorkflowIdAnswersTheCodesErrors()
        {
            string unknown = Guid.NewGuid().ToString();
            Assert.Equal("Error: Can't find workflow!", service.SaveWorkflow(unknown, DesignerDocument));
            Assert.Equal("Error: Can't find workflow!", service.LoadWorkflow(unknown));
            Assert.Equal("Error: There is no such workflow on this site", service.AssociateWorkflow(unknown));
            // Each method answers an unknown id with its own error text. GetWorkflowParameters is
            // checked only for the Error: prefix.
            Assert.StartsWith("Error: ", service.GetWorkflowParameters(unknown));
        }

        [Fact]
        public void GetActivitiesListsTheGeneratedActivityTypes()
        {
            XmlNodeList activities = Xml(service.GetActivities("")).SelectNodes("/Activities/Activity/@Name");
            // Only the first three activities are compared, in order; more may follow them.
            Assert.Equal(new[] { "WBActivity_SendMail", "WBActivity_SaveParameterToItem", "WBActivity_SaveParameterToItemEL" },
                new[] { activities[0].Value, activities[1].Value, activities[2].Value });
        }

        [Fact]
        public void GetListFieldsLeavesOutHiddenReadOnlyAndAttachments()
        {
            // Only Title, Amount and DueDate remain, and a field's internal name can differ from
            // its title, as DueDate shows.
            Assert.Equal("<Fields><Field Name=\"Title\" Title=\"Title\"/><Field Name=\"Amount\" Title=\"Amount\"/><Field Name=\"DueDate\" Title=\"Due Date\"/></Fields>",
                service.GetListFields(WorkflowId));
        }

        [Fact]
        public void GetSharePointUsersAndGroupsFilters()
        {
            // The filter matches by containment in either case: one user and the Members group
            // contain a b. An empty filter returns all four users.
            Assert.Equal("<UsersAndGroups><Users><User>bob</User></Users><Groups><Group>Members</Group></Groups></UsersAndGroups>",
                service.GetSharePointUsersAndGroups("B"));
            Assert.Equal(4, Xml(service.GetSharePointUsersAndGroups("")).SelectNodes("//User").Count);
        }

        [Fact]
        public void GetExternalLookupFunctionsInXmlAsksTheBoxService()
        {
            XmlDocument functions = Xml(service.GetExternalLookupFunctionsInXml(""));
            // The functions come from the box service, which must be running; three are expected.
            Assert.Equal(3, functions.SelectNodes("/Functions/Function").Count);
        }

        [Fact]
        public void GetLookupNodeChildrenWalksTheTree()
        {
            // Lookup paths start at a root such as /SharePoint, /CurrentItem or /BoxFunctions.
            // Under /SharePoint, the web, list and items levels are appended as id segments. An
            // unknown root gives an "Error: GetLookupError: " text.
            string web = "/SharePoint/22222222-2222-2222-2222-222222222222";
            Assert.Equal("Web", Xml(service.GetLookupNodeChildren("/SharePoint", ListId)).SelectSingleNode("//TreeNode/@Type").Value);
            Assert.Equal(ListId, Xml(service.GetLookupNodeChildren(web + "/Lists", ListId)).SelectSingleNode("//TreeNode/@Name").Value);
            XmlNodeList items = Xml(service.GetLookupNodeChildren(web + "/Lists/" + ListId + "/Items", ListId)).SelectNodes("//TreeNode[@SearchType='Child']/@Title");
            Assert.Equal("New laptop", items[0].Value);
            // The current item's fields carry their value type: Double for Amount.
            Assert.Equal("Double", Xml(service.GetLookupNodeChildren("/CurrentItem", ListId)).SelectSingleNode("//TreeNode[@Name='Amount']/@ValueType").Value);
            Assert.Equal(3, Xml(service.GetLookupNodeChildren("/BoxFunctions", ListId)).SelectNodes("/Functions/Function").Count);
            Assert.StartsWith("Error: GetLookupError: ", service.GetLookupNodeChildren("/Nothing", ListId));
        }

        /// <summary>
        /// AssociateWorkflow's licence check refuses every association, so the association is tried
        /// behind it: the designer document converted, validated and associated by the host's service.
        /// </summary>
        [Fact]
        public void ConvertedWorkflowIsValidatedAndAssociatedBehindTheLicenceCheck()
        {
            SPList list = SPContext.Current.Web.Lists[new Guid(ListId)];
            RulesConverter converter = new RulesConverter("WBApproval", "Approval", list);
            string xoml = converter.convert(DesignerDocument);
            string rules = converter.getRulesFile();
            SPFolder folder = SPContext.Current.Web.GetFolder("WorkBoxWorkflows/Approval");
            // The association settings come from the configuration file already stored in the
            // sample content's Approval folder.
            string config = Encoding.UTF8.GetString(folder.Files["Approval.xoml.wfconfig.xml"].OpenBinary());

            WebPartPagesWebService host = new WebPartPagesWebService();
            // Valid markup yields the workflow id inside a Success element. The same markup with a
            // stray "<" appended yields an Error element instead.
            Assert.Equal("<Success>" + WorkflowId + "</Success>", host.ValidateWorkflowMarkupAndCreateSupportObjects(xoml, rules, config, "2"));
            Assert.StartsWith("<Error>", host.ValidateWorkflowMarkupAndCreateSupportObjects(xoml + "<", rules, config, "2"));
            // Association reads the configuration by its web-relative path. Afterwards, the
            // association found by the workflow id allows manual start.
            Assert.StartsWith("<Success>", host.AssociateWorkflowMarkup("WorkBoxWorkflows/Approval/Approval.xoml.wfconfig.xml", "V1.0"));
            Assert.True(list.WorkflowAssociations.GetAssociationByBaseID(new Guid(WorkflowId)).AllowManual);
        }
    }
}
