/*
 * Exposes SOAP web methods that read and write workflow files kept in a "WorkBoxWorkflows" folder
 * of a SharePoint web. Most methods first read the site and web IDs from the caller's context,
 * check permissions where needed, then reopen site and web under elevated privileges with
 * AllowUnsafeUpdates turned on for the work. GetWorkflowFolder finds a workflow by scanning
 * subfolders for a config file whose Template BaseID equals the given guid, and ConvertToString
 * decodes stored files as UTF-8. AssociateWorkflow chains conversion, config update, remote
 * validation, license check, version stamping and remote association, stopping at the first
 * failure. Results are plain strings, either XML or text prefixed "Ok:" or "Error:", and a
 * generated resource class below supplies localized strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Sysabex.WorkBox.Common;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Workflow;
using WorkboxWebServiceTest.WebPartPages;
using WWSC = WorkboxWebServiceTest.WebPartPages.WebPartPagesWebService;
using System.Net;
using WBS;
using WBWorkflowConverter = WorkboxWebServiceTest.RulesConverter;


namespace WorkboxWebServiceTest
{
    /// <summary>
    /// Summary description for Service1
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public sealed class Service1 : System.Web.Services.WebService
    {
        /// <summary>
        /// Timeout in milliseconds for both WebPartPages proxy calls in AssociateWorkflow: 270000
        /// ms is 270 seconds, four and a half minutes.
        /// </summary>
        private const int _timeout = 270000;

        /// <summary>
        /// Root folder name under the web; GetWorkflowFolder looks it up in the web's Folders, and
        /// paths such as "WorkBoxWorkflows/Name/Name.xoml" are built from it for web-relative
        /// GetFile calls.
        /// </summary>
        private const string WORKBOX_WORKFLOWS_FOLDERNAME = "WorkBoxWorkflows";

        [WebMethod]
        public string HelloWorld()
        {
            // Runs with the caller's own identity; no elevation is involved.
            SPWeb web = SPContext.Current.Web;
            return web.Title;
        }

        /// <summary>
        /// Returns an XML fragment describing one workflow (name, description, admin page link, web
        /// locale, list ID), or "Error: " plus the exception message.
        /// </summary>
        [WebMethod]
        public string GetWorkflowParameters(string workflowGuid)
        {
            string ret = string.Empty;

            try
            {
                // The IDs are read before elevating so the delegate can open new SPSite and SPWeb
                // objects that carry the elevated identity; objects taken from SPContext keep the
                // caller's rights.
                Guid siteID = SPContext.Current.Web.Site.ID;
                Guid webID = SPContext.Current.Web.ID;

                SPSecurity.RunWithElevatedPrivileges(delegate ()
                {
                    using (SPSite site = new SPSite(siteID))
                    {
                        // Lets writes go through for this request; the flag is set back to false
                        // at the end of each using block.
                        site.AllowUnsafeUpdates = true;
                        using (SPWeb web = site.AllWebs[webID])
                        {
                            web.AllowUnsafeUpdates = true;

                            // A malformed guid throws FormatException here, which the outer catch
                            // turns into an "Error: " string.
                            Guid wbWorkflowGuid = new Guid(workflowGuid);

                            // GetWorkflowFolder returns null when no folder matches; the next line
                            // then throws and the outer catch reports it as "Error: ".
                            SPFolder wbWorkflowFolder = GetWorkflowFolder(wbWorkflowGuid, web);
                            SPFile wbWorkflowDataFile = wbWorkflowFolder.Files["WorkBox.data"];
                            WorkBoxData wbData = new WorkBoxData(wbWorkflowDataFile);

                            // Config file name is the folder name plus a fixed suffix, e.g. folder
                            // "Approval" gives "Approval.xoml.wfconfig.xml".
                            SPFile wbWorkflowWbConfigFile = wbWorkflowFolder.Files[wbWorkflowFolder.Name + ".xoml.wfconfig.xml"];
                            string wbWorkflowConfig = ConvertToString(wbWorkflowWbConfigFile);

                            // Two-argument overload: the list comes from the Association element's
                            // ListID attribute and is resolved in the elevated web.
                            SPList wbTestList = GetListForWorkflows(wbWorkflowConfig, web);

                            // Link to WorkBox Administration Site              
                            String AdminLink = WBUrlHelper.GetFullUrl(wbTestList.ParentWeb.Site, Context.Request.Url.ToString(), wbTestList.ParentWeb.ServerRelativeUrl + "/_layouts/WorkBoxTestAdministration.aspx?List={" + wbTestList.ID.ToString() + "}");

                            // Text values go through SecurityElement.Escape so characters such as
                            // & and < cannot break the XML; locale and list ID are inserted as
                            // they are, and WBVersion is a fixed literal.
                            ret = @"<Workflow>
    <Name>" + System.Security.SecurityElement.Escape(wbWorkflowFolder.Name) + @"</Name>
    <Description>" + System.Security.SecurityElement.Escape(wbData.Description) + @"</Description>
    <LinkToListWorkBoxAdministration>" + System.Security.SecurityElement.Escape(AdminLink) + @"</LinkToListWorkBoxAdministration>
    <CultureInfo>" + web.Locale.ToString() + @"</CultureInfo>
    <WBVersion>1.0.0.10</WBVersion>
    <ListID>" + wbTestList.ID.ToString() + @"</ListID>
            </Workflow>";

                            web.AllowUnsafeUpdates = false;
                        }
                        site.AllowUnsafeUpdates = false;
                    }
                });
            }
            catch (Exception ex)
            {
                // Catches failures thrown inside the elevated delegate too, so the client gets a
                // string instead of a SOAP fault.
                return "Error: " + ex.Message;
            }



            return ret;



        }

        /// <summary>
        /// Overwrites the workflow's "&lt;folder name&gt;.xaml" file with workflowStates;
        /// workflowParams must hold the workflow's BaseID guid.
        /// </summary>
        [WebMethod]
        public string SaveWorkflow(string workflowParams, string workflowStates)
        {
            string ret = string.Empty;

            // The permission check uses the caller's identity, before elevation; without
            // ManageLists nothing is written.
            if (!SPContext.Current.Web.DoesUserHavePermissions(SPBasePermissions.ManageLists))
            {
                return "Error: Access denied.";
            }

            Guid siteID = SPContext.Current.Web.Site.ID;
            Guid webID = SPContext.Current.Web.ID;

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                using (SPSite site = new SPSite(siteID))
                {
                    site.AllowUnsafeUpdates = true;
                    using (SPWeb web = site.AllWebs[webID])
                    {
                        web.AllowUnsafeUpdates = true;

                        // There is no try/catch in this method, so a malformed guid or a failed
                        // write reaches the client as an exception rather than an "Error: "
                        // string.
                        Guid wbWorkflowGuid = new Guid(workflowParams);

                        SPFolder wbWorkflowFolder = GetWorkflowFolder(wbWorkflowGuid, web);
                        if (wbWorkflowFolder != null)
                        {

                            // Stored as UTF-8 bytes; the true argument replaces any existing file
                            // of that name.
                            wbWorkflowFolder.Files.Add(wbWorkflowFolder.Name + ".xaml", System.Text.UTF8Encoding.UTF8.GetBytes(workflowStates), true);

                            ret = "Ok: Workflow saved.";
                        }
                        else
                        {
                            ret = "Error: Can't find workflow!";
                        }

                        web.AllowUnsafeUpdates = false;
                    }
                    site.AllowUnsafeUpdates = false;
                }
            });

            return ret;

        }

        /// <summary>
        /// Returns the raw text of the .xaml file that SaveWorkflow writes, or an "Error: " string
        /// when the workflow folder is not found or anything throws.
        /// </summary>
        [WebMethod]
        public string LoadWorkflow(string workflowParams)
        {
            string ret = string.Empty;

            try
            {

                Guid siteID = SPContext.Current.Web.Site.ID;
                Guid webID = SPContext.Current.Web.ID;

                SPSecurity.RunWithElevatedPrivileges(delegate ()
                {
                    using (SPSite site = new SPSite(siteID))
                    {
                        site.AllowUnsafeUpdates = true;
                        using (SPWeb web = site.AllWebs[webID])
                        {
                            Guid wbWorkflowGuid = new Guid(workflowParams);

                            SPFolder wbWorkflowFolder = GetWorkflowFolder(wbWorkflowGuid, web);

                            String Test = String.Empty;

                            if (wbWorkflowFolder != null)
                            {
                                Test = ConvertToString(wbWorkflowFolder.Files[wbWorkflowFolder.Name + ".xaml"]);
                                ret = Test;

                            }
                            else
                            {
                                ret = "Error: Can't find workflow!";
                            }


                            web.AllowUnsafeUpdates = false;
                        }
                        site.AllowUnsafeUpdates = false;
                    }
                });
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }

            return ret;

        }

        /// <summary>
        /// Returns the XML text produced by WBActivitiesXMLParser.ActivitiesXmlContent; failures
        /// come back as "Error: " plus the message.
        /// </summary>
        [WebMethod]
        public string GetActivities(string workflowParams)
        {
            string returnStr = string.Empty;

            try
            {
                Guid siteID = SPContext.Current.Web.Site.ID;
                Guid webID = SPContext.Current.Web.ID;

                SPSecurity.RunWithElevatedPrivileges(delegate ()
                {
                    using (SPSite site = new SPSite(siteID))
                    {
                        site.AllowUnsafeUpdates = true;
                        using (SPWeb web = site.AllWebs[webID])
                        {
                            web.AllowUnsafeUpdates = true;

                            WBActivitiesXMLParser activitiesParser = new WBActivitiesXMLParser();
                            returnStr = activitiesParser.ActivitiesXmlContent;

                            web.AllowUnsafeUpdates = false;
                        }
                        site.AllowUnsafeUpdates = false;
                    }
                });
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }

            return returnStr;
        }

        /// <summary>
        /// Reads the TaskListID attribute of WorkflowConfig/Association and resolves it against the
        /// current context web, unlike the overload below, which reads ListID from a given web.
        /// </summary>
        private SPList GetListForWorkflows(string workflowConfig)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml fetches no external DTDs or entities referenced by the
            // config text.
            doc.XmlResolver = null;
            doc.LoadXml(workflowConfig);
            // SelectSingleNode returns null when the element is absent, so a config without
            // Association or the attribute throws NullReferenceException here.
            string ListID = doc.SelectSingleNode("WorkflowConfig/Association").Attributes["TaskListID"].Value;

            Guid _ListID = new Guid(ListID);
            SPList _List = SPContext.Current.Web.Lists[_ListID];

            return _List;
        }

        /// <summary>
        /// Returns SPList object that workflow with provided config is bound to
        /// </summary>
        /// <param name="workflowConfig">String containing worflow config content</param>
        /// <param name="web">SPWeb object of the site the workflow is located (as SPContext.Current.Web might not be available eg. when calling from Admin/Process)</param>
        /// <returns></returns>
        private SPList GetListForWorkflows(string workflowConfig, SPWeb web)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(workflowConfig);
            // Reads ListID, not TaskListID; a missing attribute throws, and Lists[guid] throws for
            // an ID not in this web.
            string ListID = doc.SelectSingleNode("WorkflowConfig/Association").Attributes["ListID"].Value;

            Guid _ListID = new Guid(ListID);
            SPList _List = web.Lists[_ListID];

            return _List;
        }

        /// <summary>
        /// Turns the saved .xaml of a workflow into .xoml markup and rules, updates its config,
        /// validates and associates it through the WebPartPages service, and returns "Ok: " plus
        /// the association reply or the first "Error: " met.
        /// </summary>
        [WebMethod]
        public string AssociateWorkflow(string workflowParams)
        {
            // Set by the first failing step; every later step checks it, so ret keeps that first
            // error message.
            bool doStop = false;
            string ret = string.Empty;

            // Checked with the caller's identity before elevating; later steps run elevated.
            if (!SPContext.Current.Web.DoesUserHavePermissions(SPBasePermissions.ManageLists))
            {
                return "Error: Access denied.";
            }

            Guid siteID = SPContext.Current.Web.Site.ID;
            Guid webID = SPContext.Current.Web.ID;

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                using (SPSite site = new SPSite(siteID))
                {
                    site.AllowUnsafeUpdates = true;
                    using (SPWeb web = site.AllWebs[webID])
                    {
                        web.AllowUnsafeUpdates = true;

                        Guid wbWorkflowGuid = new Guid(workflowParams);

                        SPFolder wbWorkflowFolder = GetWorkflowFolder(wbWorkflowGuid, web);

                        if (wbWorkflowFolder == null)
                        {
                            ret = "Error: There is no such workflow on this site";
                            doStop = true;
                        }

                        if (!doStop)
                        {
                            string wbName = wbWorkflowFolder.Name;

                            SPFile wbWorkflowDataFile = wbWorkflowFolder.Files["WorkBox.data"];
                            WorkBoxData wbData = new WorkBoxData(wbWorkflowDataFile);

                            // The converter receives this internal column name from WorkBox.data
                            // along with the folder name and the target list.
                            string workboxInternalname = wbData.GetColumnInternalname();

                            string xamlContent = ConvertToString(wbWorkflowFolder.Files[wbWorkflowFolder.Name + ".xaml"]);

                            string wbWorkflowConfig = ConvertToString(wbWorkflowFolder.Files[wbWorkflowFolder.Name + ".xoml.wfconfig.xml"]);

                            SPList wbTestList = GetListForWorkflows(wbWorkflowConfig, web);

                            WBWorkflowConverter rulesConverter = new WBWorkflowConverter(workboxInternalname, wbWorkflowFolder.Name, wbTestList);
                            string xomlContent = string.Empty;

                            // Replaces each escaped carriage-return entity "&amp;#xD;" in the
                            // stored markup with WBGlobals.HtmlEnterChar before conversion.
                            xamlContent = xamlContent.Replace("&amp;#xD;", WBGlobals.HtmlEnterChar);

                            string wbRulesString = string.Empty;

                            try
                            {
                                /* Conversion = Generate xoml markup */
                                /* Rules file */
                                xomlContent = rulesConverter.convert(xamlContent);
                                // getRulesFile is called after convert on the same converter,
                                // which returns the rules text as a separate string.
                                wbRulesString = rulesConverter.getRulesFile();
                            }
                            catch (Exception ex)
                            {
                                // Only conversion failures are caught here; nothing has been
                                // written yet, so the folder is left unchanged.
                                ret = "Error: Conversion exception: " + ex.Message;
                                doStop = true;
                            }

                            if (!doStop)
                            {
                                // Both generated files overwrite earlier ones, so re-associating
                                // replaces the previous markup and rules.
                                wbWorkflowFolder.Files.Add(wbWorkflowFolder.Name + ".xoml", System.Text.UTF8Encoding.UTF8.GetBytes(xomlContent), true);

                                wbWorkflowFolder.Files.Add(wbWorkflowFolder.Name + ".xoml.rules", System.Text.UTF8Encoding.UTF8.GetBytes(wbRulesString), true);

                                SPFile wbWorkflowWbConfigFile = wbWorkflowFolder.Files[wbWorkflowFolder.Name + ".xoml.wfconfig.xml"];
                                // Config is read again so the Start* flags are written onto its
                                // current content.
                                string wbWorkflowWbConfig = ConvertToString(wbWorkflowWbConfigFile);

                                //Write current selected options to the config
                                XmlDocument doc = new XmlDocument();
                                doc.XmlResolver = null;
                                doc.LoadXml(wbWorkflowWbConfig);
                                // Copies the trigger flags found by the converter into the config;
                                // bool.ToString writes "True" or "False", and a missing attribute
                                // throws out of the method, since this block has no catch.
                                doc.SelectSingleNode("WorkflowConfig/Association").Attributes["StartManually"].Value = rulesConverter.StartManually.ToString();
                                doc.SelectSingleNode("WorkflowConfig/Association").Attributes["StartOnChange"].Value = rulesConverter.StartOnChange.ToString();
                                doc.SelectSingleNode("WorkflowConfig/Association").Attributes["StartOnCreate"].Value = rulesConverter.StartOnCreate.ToString();
                                byte[] byteArr = System.Text.UTF8Encoding.UTF8.GetBytes(doc.InnerXml);
                                // SaveBinary writes the edited XML back over the same config file.
                                wbWorkflowWbConfigFile.SaveBinary(byteArr);

                                string workflowMarkupText = string.Empty;
                                string workflowRulesText = string.Empty;
                                string workflowConfigText = string.Empty;
                                // Picks files by suffix, and the order of tests matters:
                                // "Approval.xoml.rules" ends with "rules", "Approval.xoml" with
                                // "xoml", and "Approval.xoml.wfconfig.xml" with "xml" but not
                                // "xoml"; ".xaml" and "WorkBox.data" match none. If two files
                                // match one suffix, the last one seen wins.
                                foreach (SPFile f in wbWorkflowFolder.Files)
                                {
                                    if (f.Name.EndsWith("rules"))
                                    {
                                        workflowRulesText = ConvertToString(f);

                                    }
                                    else if (f.Name.EndsWith("xoml"))
                                    {
                                        workflowMarkupText = ConvertToString(f);
                                    }
                                    else if (f.Name.EndsWith("xml"))
                                    {
                                        workflowConfigText = ConvertToString(f);
                                    }
                                }

                                WWSC wwsc = new WWSC();
                                // The proxy sends the default credentials of the running thread;
                                // its URL comes from WBUrlHelper for this web and the current
                                // request URL.
                                wwsc.Credentials = CredentialCache.DefaultCredentials;
                                wwsc.Url = WBUrlHelper.GetWebServiceSiteUrl(web, Context.Request.Url.ToString());
                                wwsc.Timeout = _timeout;

                                string retStr = string.Empty;

                                try
                                {
                                    // Sends the three texts for server-side validation; the
                                    // literal "2" is passed through as it is.
                                    retStr = wwsc.ValidateWorkflowMarkupAndCreateSupportObjects(workflowMarkupText, workflowRulesText, workflowConfigText, "2");
                                }
                                catch (Exception exLb)
                                {
                                    ret = "Error: Validation exception: " + exLb.Message;
                                    doStop = true;
                                }

                                // Only a reply that starts with "<Success>" counts: IndexOf is -1
                                // when the tag is missing and greater than 0 when it appears
                                // later, and both are treated as errors.
                                if (!doStop && retStr.IndexOf("<Success>") != 0)
                                {
                                    doStop = true;
                                    ret = "Error: Validation error: " + retStr;
                                }

                                if (!doStop)
                                {

                                    try
                                    {
                                        // Short-circuit: AddWorkflow is only called when
                                        // CheckLicense returns false, and the step fails only when
                                        // both return false.
                                        if (!WBLicense.CheckLicense() && !WBLicense.AddWorkflow(wbTestList.ParentWeb.Site.ID, wbTestList.ParentWeb.ID, wbTestList.ID, wbWorkflowGuid))
                                        {
                                            ret = "Error: You have associated to many workflows. Check license.";
                                            doStop = true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        ret = "Error: License exception: " + ex.Message;
                                        doStop = true;
                                    }

                                    if (!doStop)
                                    {

                                        // A new proxy is built for the association call, this time
                                        // with PreAuthenticate set.
                                        wwsc = new WWSC();
                                        wwsc.PreAuthenticate = true;
                                        wwsc.Credentials = CredentialCache.DefaultCredentials;
                                        wwsc.Url = WBUrlHelper.GetWebServiceSiteUrl(web, Context.Request.Url.ToString());
                                        wwsc.Timeout = _timeout;

                                        // Runs before the config version is read, because it saves
                                        // the config file again with the new xoml and rules
                                        // versions.
                                        this.UpdateWorkflowVersionInfo(wbName, web);

                                        string wfConfigVersion = GetFileVersion(WORKBOX_WORKFLOWS_FOLDERNAME + "/" + wbName + "/" + wbName + ".xoml.wfconfig.xml", web);
                                        // Web-relative path to the config, passed together with
                                        // its version label to AssociateWorkflowMarkup.
                                        string wfConfigLink = WORKBOX_WORKFLOWS_FOLDERNAME + "/" + wbName + "/" + wbName + ".xoml.wfconfig.xml";

                                        try
                                        {
                                            retStr = wwsc.AssociateWorkflowMarkup(wfConfigLink, wfConfigVersion);
                                        }
                                        catch (Exception exLb2)
                                        {
                                            ret = "Error: Association exception: " + exLb2.Message;
                                            doStop = true;
                                        }

                                        // Same "<Success>" prefix rule as for validation.
                                        if (!doStop && retStr.IndexOf("<Success>") != 0)
                                        {
                                            doStop = true;
                                            ret = "Error: Association error: " + retStr;
                                        }

                                        if (!doStop)
                                        {
                                            ret = "Ok: " + retStr;
                                        }

                                    }


                                }
                            }
                        }
                        // Reached on every path inside the delegate that does not throw, including
                        // the early "no such workflow" case.
                        web.AllowUnsafeUpdates = false;
                    }
                    site.AllowUnsafeUpdates = false;
                }
            });

            return ret;
        }

        /// <summary>
        /// Looks up the association by name using the web's locale; a missing association leaves a
        /// null whose BaseId access throws, and the empty catch swallows that and every other
        /// failure.
        /// </summary>
        private void RemoveOldWorkflowAssociation(String wfName, SPList list)
        {
            // Disables every other association that shares the base id of the association with the given name.
            try
            {
                SPWorkflowAssociation firstWorkflowAssociationByName = list.WorkflowAssociations.GetAssociationByName(wfName, list.ParentWeb.Locale);
                Guid baseId = firstWorkflowAssociationByName.BaseId;

                foreach (SPWorkflowAssociation wfAssoc in list.WorkflowAssociations)
                {
                    Guid assocBaseId = wfAssoc.BaseId;

                    if (assocBaseId.Equals(baseId)) // Found it!
                    {
                        // The association returned by GetAssociationByName stays enabled; all
                        // others with the same base ID are disabled and saved one by one.
                        if (!wfAssoc.Id.Equals(firstWorkflowAssociationByName.Id))  // the guy we wont have to keep around
                        {
                            wfAssoc.Enabled = false;
                            list.UpdateWorkflowAssociation(wfAssoc);
                        }
                    }
                }
                // Called once after the loop; if anything above threw, this is skipped as well.
                list.Update();
            }
            catch { } //Ignore removal of old assocasion
        }

        /// <summary>
        /// Stamps the config's Template element with the current version labels of the .xoml and
        /// .xoml.rules files and saves it.
        /// </summary>
        private void UpdateWorkflowVersionInfo(string wbName, SPWeb web)
        {
            SPFile wbWorkflowWbConfigFile = web.GetFile(WORKBOX_WORKFLOWS_FOLDERNAME + "/" + wbName + "/" + wbName + ".xoml.wfconfig.xml");
            string wbWorkflowWbConfig = ConvertToString(wbWorkflowWbConfigFile);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(wbWorkflowWbConfig);

            // Get the xoml version
            string xomlVersion = GetFileVersion(WORKBOX_WORKFLOWS_FOLDERNAME + "/" + wbName + "/" + wbName + ".xoml", web);
            /* Get the rules version (might not be there since added later...so try/catch block) */
            string rulesVersion = "V1.0";
            try
            {
                rulesVersion = GetFileVersion(WORKBOX_WORKFLOWS_FOLDERNAME + "/" + wbName + "/" + wbName + ".xoml.rules", web);
                doc.SelectSingleNode("WorkflowConfig/Template").Attributes["RulesVersion"].Value = rulesVersion;
            }
            catch { } /*Ignore non-existing rules file */

            // Template and XomlVersion must exist; unlike the rules step, a failure here is not
            // caught and reaches the caller.
            doc.SelectSingleNode("WorkflowConfig/Template").Attributes["XomlVersion"].Value = xomlVersion;

            byte[] byteArr = System.Text.UTF8Encoding.UTF8.GetBytes(doc.InnerXml);
            wbWorkflowWbConfigFile.SaveBinary(byteArr);
        }

        /// <summary>
        /// Returns "V" plus the label of the first entry in the item's version collection, e.g.
        /// label "3.0" gives "V3.0"; a file with no list item or no versions throws.
        /// </summary>
        private string GetFileVersion(string fileurl, SPWeb web)
        {
            SPFile fileObj = web.GetFile(fileurl);
            string version = string.Empty;
            version = "V" + fileObj.Item.Versions[0].VersionLabel;
            return version;
        }

        #region Help methods

        #region File methods

        /// <summary>
        /// Returns the first subfolder of WorkBoxWorkflows whose "&lt;name&gt;.xoml.wfconfig.xml"
        /// has a Template BaseID equal to pBaseID, or null when the root folder or a match is
        /// missing.
        /// </summary>
        private SPFolder GetWorkflowFolder(Guid pBaseID, SPWeb pSPWeb)
        {
            SPFolder wbWorkBoxWorkflowsFolder = null;

            SPFolder wbWorkflowsFolder = null;
            SPFile wbWorkflowWbConfigFile = null;
            SPFolder wbWorkflowFolder = null;

            wbWorkBoxWorkflowsFolder = null;

            try
            {
                // A lookup failure leaves the root folder null, and the method then returns null.
                wbWorkBoxWorkflowsFolder = pSPWeb.Folders[WORKBOX_WORKFLOWS_FOLDERNAME];
            }
            catch (Exception ex)
            {
            }

            if (wbWorkBoxWorkflowsFolder != null)
            {
                for (int i = 0; i < wbWorkBoxWorkflowsFolder.SubFolders.Count; ++i)
                {
                    wbWorkflowsFolder = wbWorkBoxWorkflowsFolder.SubFolders[i];

                    wbWorkflowWbConfigFile = null;

                    try
                    {
                        // A subfolder whose config file cannot be fetched is skipped.
                        wbWorkflowWbConfigFile = wbWorkflowsFolder.Files[wbWorkflowsFolder.Name + ".xoml.wfconfig.xml"];
                    }
                    catch (Exception ex)
                    {
                    }

                    if (wbWorkflowWbConfigFile != null)
                    {

                        string wbWorkflowConfig = ConvertToString(wbWorkflowWbConfigFile);

                        XmlDocument configDoc = new XmlDocument();
                        configDoc.XmlResolver = null;
                        // Malformed config XML throws here and is not caught, so one broken config
                        // stops the whole search.
                        configDoc.LoadXml(wbWorkflowConfig);

                        Guid baseIDGuid = Guid.Empty;

                        try
                        {
                            // A missing or unparsable BaseID leaves Guid.Empty, so such a folder
                            // matches only when pBaseID is itself Guid.Empty.
                            baseIDGuid = new Guid(configDoc.SelectSingleNode("WorkflowConfig/Template").Attributes["BaseID"].Value);
                        }
                        catch
                        {
                        }

                        if (baseIDGuid == pBaseID)
                        {
                            wbWorkflowFolder = wbWorkflowsFolder;
                            break;
                        }

                    }



                }
            }

            return wbWorkflowFolder;
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it as UTF-8; used for config, xaml, xoml
        /// and rules files alike.
        /// </summary>
        private string ConvertToString(SPFile pWbWorkflowWbConfigFile)
        {
            byte[] binFile1 = pWbWorkflowWbConfigFile.OpenBinary();
            return System.Text.UTF8Encoding.UTF8.GetString(binFile1);
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns site users' login names and site groups' names in an UsersAndGroups XML
        /// fragment, filtered by a case-insensitive substring taken from workflowParams.
        /// </summary>
        [WebMethod]
        public string GetSharePointUsersAndGroups(string workflowParams)
        {
            string searchString = string.Empty;
            // Null or empty input leaves searchString empty, and the loops below then include
            // every user and group.
            if (workflowParams != null && workflowParams != string.Empty && workflowParams != "")
            {
                searchString = workflowParams;
                searchString = searchString.ToLower();
            }

            string returnString = string.Empty;

            Guid siteID = SPContext.Current.Site.ID;
            Guid webID = SPContext.Current.Web.ID;

            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                using (SPSite site = new SPSite(siteID))
                {
                    site.AllowUnsafeUpdates = true;
                    using (SPWeb web = site.AllWebs[webID])
                    {
                        web.AllowUnsafeUpdates = true;

                        returnString = "<UsersAndGroups><Users>";

                        int j = 0;

                        SPUserCollection wbUsers = web.SiteUsers;

                        for (j = 0; j < wbUsers.Count; j++)
                        {
                            SPUser wbUser = wbUsers[j];

                            // Both sides are lower-cased, so "adm" matches a login such as
                            // "DOMAIN\Admin".
                            if (searchString.Equals(string.Empty) || wbUser.LoginName.ToLower().IndexOf(searchString) > -1)
                            {
                                returnString = returnString + "<User>" + wbUser.LoginName + "</User>";
                            }
                        }

                        returnString = returnString + "</Users>";
                        returnString = returnString + "<Groups>";

                        SPGroupCollection wbGroups = web.SiteGroups;

                        for (j = 0; j < wbGroups.Count; j++)
                        {
                            SPGroup wbGroup = wbGroups[j];

                            if (searchString.Equals(string.Empty) || wbGroup.Name.ToLower().IndexOf(searchString) > -1)
                            {
                                // Group names are filtered the same way as logins and appended in
                                // collection order.
                                returnString = returnString + "<Group>" + wbGroup.Name + "</Group>";
                            }
                        }

                        returnString = returnString + "</Groups>";

                        returnString = returnString + "</UsersAndGroups>";

                        web.AllowUnsafeUpdates = false;
                    }
                    site.AllowUnsafeUpdates = false;
                }
            });




            return returnString;

        }
        /// <summary>
        /// Gets a function list from PudelkoClient, closes the client, then loads and reserializes
        /// it with XmlDocument, so text that is not well-formed XML throws here; nothing catches
        /// it.
        /// </summary>
        [WebMethod]
        public string GetExternalLookupFunctionsInXml(string workflowParams)
        {
            PudelkoClient client = new PudelkoClient();
            string retStr = client.GetFunctionList();
            client.Close();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(retStr);
            retStr = doc.OuterXml;

            return retStr;
        }

        /// <summary>
        /// Returns the visible, editable, non-attachment fields of the list bound to a workflow as
        /// a Fields XML fragment, an empty string when no workflow matches, or "Error: " plus the
        /// message.
        /// </summary>
        [WebMethod]
        public string GetListFields(string workflowParams)
        {
            string ret = string.Empty;

            try
            {
                // Hold the flags as they were before this call so they can be restored at the end
                // instead of forced to false.
                bool siteAllowUnsafeUpdates, webAllowUnsafeUpdates;

                Guid siteID = SPContext.Current.Web.Site.ID;
                Guid webID = SPContext.Current.Web.ID;

                SPSecurity.RunWithElevatedPrivileges(delegate ()
                {
                    using (SPSite site = new SPSite(siteID))
                    {
                        siteAllowUnsafeUpdates = site.AllowUnsafeUpdates;
                        site.AllowUnsafeUpdates = true;

                        using (SPWeb web = site.AllWebs[webID])
                        {
                            webAllowUnsafeUpdates = web.AllowUnsafeUpdates;
                            web.AllowUnsafeUpdates = true;

                            Guid wbWorkflowGuid = new Guid(workflowParams);

                            SPFolder wbWorkflowFolder = GetWorkflowFolder(wbWorkflowGuid, web);

                            if (wbWorkflowFolder != null)
                            {
                                SPFile wbWorkflowWbConfigFile = wbWorkflowFolder.Files[wbWorkflowFolder.Name + ".xoml.wfconfig.xml"];
                                string wbWorkflowWbConfig = ConvertToString(wbWorkflowWbConfigFile);

                                XmlDocument doc = new XmlDocument();
                                doc.XmlResolver = null;
                                doc.LoadXml(wbWorkflowWbConfig);

                                // The list comes from the Association ListID attribute, the same
                                // one the two-argument GetListForWorkflows reads.
                                Guid wbWorkflowListGuid = new Guid(doc.SelectSingleNode("WorkflowConfig/Association").Attributes["ListID"].Value);
                                SPList wbList = web.Lists[wbWorkflowListGuid];

                                string fields = string.Empty;


                                fields += "<Fields>";

                                for (int i = 0; i < wbList.Fields.Count; i++)
                                {
                                    SPField wbListField = wbList.Fields[i];
                                    // Hidden, read-only and attachment fields are left out because
                                    // a workflow cannot set them.
                                    if (wbListField.Hidden == false && wbListField.ReadOnlyField == false && wbListField.Type != SPFieldType.Attachments)
                                    {
                                        // Example: internal name "Due_x0020_Date" titled "Due
                                        // Date" becomes Field Name="Due_x0020_Date" Title="Due
                                        // Date"; both values are escaped.
                                        fields += "<Field Name=\"" + System.Security.SecurityElement.Escape(wbListField.InternalName) + "\" Title=\"" + System.Security.SecurityElement.Escape(wbListField.Title) + "\"/>";
                                    }
                                }

                                fields += "</Fields>";

                                ret = fields;

                            }
                            else
                            {
                                // An unknown workflow guid gives an empty string, not an error
                                // message.
                                ret = string.Empty;
                            }





                            web.AllowUnsafeUpdates = webAllowUnsafeUpdates;
                        }
                        site.AllowUnsafeUpdates = webAllowUnsafeUpdates;
                    }
                });
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }



            return ret;

        }

        [WebMethod]
        public string GetLookupNodeChildren(string lookupString, string listID)
        {
            try
            {
                // Runs with the caller's identity and current site and web IDs; a bad listID guid
                // or a lookup failure becomes "Error: GetLookupError: " plus the message.
                return WBLookup.GetNodeChildrenXml(lookupString, SPContext.Current.Web.Site.ID, SPContext.Current.Web.ID, new Guid(listID));
            }
            catch (Exception ex)
            {
                return "Error: GetLookupError: " + ex.Message;
            }

        }
    }
}

namespace WorkboxWebServiceTest {
  /// <summary>
  ///   A strongly-typed resource class, for looking up localized strings, etc.
  /// </summary>
  // This class was auto-generated by the StronglyTypedResourceBuilder
  // class via a tool like ResGen or Visual Studio.
  // To add or remove a member, edit your .ResX file then rerun ResGen
  // with the /str option, or rebuild your VS project.
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class WorkBoxWebServiceTest_Resource {
    
    /// <summary>
    /// Created on first use by the ResourceManager getter and then reused for all lookups.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// While null, GetString uses the current thread's UI culture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal WorkBoxWebServiceTest_Resource() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        // Lazy creation has no lock; two first calls at once may each build a manager, and the
        // last assignment is kept.
        if (object.ReferenceEquals(resourceMan, null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WorkboxWebServiceTest.WorkBoxWebServiceTest.Resource", typeof(WorkBoxWebServiceTest_Resource).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    
    /// <summary>
    ///   Looks up the localized title of the finished state.
    /// </summary>
    internal static string FinishedStateTitle {
      get {
        // Looks up "FinishedStateTitle" under the culture set through Culture, or the thread's UI
        // culture when none is set.
        return ResourceManager.GetString("FinishedStateTitle", resourceCulture);
      }
    }
  }
}
