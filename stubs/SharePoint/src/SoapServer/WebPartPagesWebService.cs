// Stand-in for the SharePoint host (see SPContent.cs): SharePoint's own web service
// _vti_bin/webpartpages.asmx, with the two methods the project calls. Validation checks that the
// workflow markup, rules and configuration are well-formed XML and that the configuration names
// its template; association reads the configuration file it is pointed at and creates or updates
// the list's workflow association.
using System;
using System.Text;
using System.Web.Services;
using System.Xml;
using Microsoft.SharePoint.Workflow;

namespace Microsoft.SharePoint.SoapServer
{
    [WebService(Namespace = "http://microsoft.com/sharepoint/webpartpages")]
    [WebServiceBinding(Name = "WebPartPagesWebServiceSoap", ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class WebPartPagesWebService : WebService
    {
        /// <summary>
        /// The flag argument is never read in this stub; it only checks that the three documents
        /// parse and that the template's BaseID is a Guid, then echoes that BaseID back.
        /// </summary>
        [WebMethod]
        public string ValidateWorkflowMarkupAndCreateSupportObjects(string workflowMarkupText, string rulesText, string configBlob, string flag)
        {
            try
            {
                Parse(workflowMarkupText);
                Parse(rulesText);
                XmlElement template = (XmlElement)Parse(configBlob).SelectSingleNode("WorkflowConfig/Template");
                if (template == null || !template.HasAttribute("BaseID"))
                {
                    return "<Error>The configuration names no template.</Error>";
                }
                new Guid(template.GetAttribute("BaseID"));
                return "<Success>" + template.GetAttribute("BaseID") + "</Success>";
            }
            catch (Exception ex)
            {
                return "<Error>" + System.Web.HttpUtility.HtmlEncode(ex.Message) + "</Error>";
            }
        }

        /// <summary>
        /// configVersion is ignored in this stub: the association is read from the current file at
        /// configUrl.
        /// </summary>
        [WebMethod]
        public string AssociateWorkflowMarkup(string configUrl, string configVersion)
        {
            try
            {
                SPWeb web = SPContext.Current.Web;
                SPFile configFile = web.GetFile(configUrl);
                XmlDocument config = Parse(Encoding.UTF8.GetString(configFile.OpenBinary()));
                XmlElement template = (XmlElement)config.SelectSingleNode("WorkflowConfig/Template");
                XmlElement associationNode = (XmlElement)config.SelectSingleNode("WorkflowConfig/Association");
                Guid baseId = new Guid(template.GetAttribute("BaseID"));
                SPList list = web.Lists[new Guid(associationNode.GetAttribute("ListID"))];

                SPWorkflowAssociation association = list.WorkflowAssociations.GetAssociationByBaseID(baseId)
                    ?? list.AddWorkflowAssociation(new SPWorkflowAssociation(baseId, configFile.ParentFolder.Name));
                association.Enabled = true;
                association.AllowManual = bool.Parse(associationNode.GetAttribute("StartManually"));
                association.AutoStartChange = bool.Parse(associationNode.GetAttribute("StartOnChange"));
                association.AutoStartCreate = bool.Parse(associationNode.GetAttribute("StartOnCreate"));
                list.UpdateWorkflowAssociation(association);
                return "<Success>" + association.Id + "</Success>";
            }
            catch (Exception ex)
            {
                return "<Error>" + System.Web.HttpUtility.HtmlEncode(ex.Message) + "</Error>";
            }
        }

        private static XmlDocument Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }
    }
}
