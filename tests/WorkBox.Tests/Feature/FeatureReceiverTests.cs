/*
 * Checks that the feature receiver's web.config modifications can be applied twice without
 * duplicates and are partly undone on deactivation. The constructor gives each test a fresh
 * temporary copy of a sample configuration file and an empty modification list on the shared
 * content service. WebConfig rereads that file after the receiver has run. AssertEachEntryOnce
 * then checks that every recorded modification matches exactly one node.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Sysabex.WorkBoxTest.Feature;
using Xunit;

namespace WorkBox.Tests.Feature
{
    public class FeatureReceiverTests
    {
        private const string AssembliesPath = "configuration/system.web/compilation/assemblies/add";
        private readonly WorkBoxTestFeatureReciever receiver = new WorkBoxTestFeatureReciever();
        private readonly SPWebService service = SPWebService.ContentService;

        public FeatureReceiverTests()
        {
            // xUnit creates a new instance for each test, so each test gets its own file. Clearing
            // the modification list on the static content service drops entries left by an earlier
            // test.
            string file = Path.GetTempFileName();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Feature", "SampleWebConfig.xml"), file, true);
            service.WebConfigModifications.Clear();
            service.WebConfigFile = file;
        }

        private XmlDocument WebConfig()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(service.WebConfigFile);
            return doc;
        }

        private void AssertEachEntryOnce(XmlDocument doc)
        {
            foreach (SPWebConfigModification modification in service.WebConfigModifications)
            {
                // Path and Name together form the XPath of the node a modification writes, so two
                // matches would be a duplicate left by repeated activation.
                Assert.Single(doc.SelectNodes(modification.Path + "/" + modification.Name).Cast<XmlNode>());
            }
        }

        [Fact]
        public void ActivationAddsEachEntryOnce()
        {
            receiver.FeatureActivated(new SPFeatureReceiverProperties());
            receiver.FeatureActivated(new SPFeatureReceiverProperties());

            XmlDocument doc = WebConfig();
            // Two activations must still leave 20 distinct modifications, and the single-node
            // check below shows the second run wrote no duplicate nodes.
            Assert.Equal(20, service.WebConfigModifications.Distinct().Count());
            AssertEachEntryOnce(doc);
            Assert.Equal("http://localhost:4973/WBPudelko/WindowsPudelkoService",
                doc.SelectSingleNode("configuration/system.serviceModel/client/endpoint[@contract='IPudelko']/@address").Value);
        }

        [Fact]
        public void DeactivationRemovesTheAssemblyEntriesOnly()
        {
            receiver.FeatureActivated(new SPFeatureReceiverProperties());
            receiver.FeatureDeactivating(new SPFeatureReceiverProperties());

            XmlDocument doc = WebConfig();
            // The assembly entries are gone after deactivation, which leaves 18 of the 20
            // modifications, so 2 entries are removed and the rest stay written once.
            Assert.Empty(doc.SelectNodes(AssembliesPath).Cast<XmlNode>());
            Assert.Equal(18, service.WebConfigModifications.Count);
            AssertEachEntryOnce(doc);
        }

        [Fact]
        public void PageHeadControlRendersItsScriptTagThenItsMarkup()
        {
            StringWriter text = new StringWriter();
            new WBAdditionalPageHeadControl().RenderControl(new HtmlTextWriter(text));
            Assert.Equal("<script language='javascript' type='text/javascript' src='/_layouts/WBScript.js'></script><span></span>", text.ToString());
        }
    }
}
