/*
 * Administration page for one list, chosen by the "list" query parameter, showing the WorkBox
 * workflows stored for that list. Page_Load fills the localized labels, checks that the user may
 * manage the list, then runs elevated to ensure a "WorkBoxWorkflows" workflow list exists. Still
 * elevated, it renders a breadcrumb and builds one table row per workflow folder whose wfconfig
 * XML names this list. The list ids that Page_Load stores in fields are later read by the click
 * handlers, so the handlers depend on Page_Load having run first in the same request. Deleting a
 * workflow removes the list's associations, its column and its folder, then reloads the page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using System.Xml;
using System.Web;
using System.Drawing;
using Sysabex.WorkBoxTest.Pages.Resources;

namespace Sysabex.WorkBoxTest.Pages
{
    public class WorkBoxTestAdministration : System.Web.UI.Page
    {
        private HtmlInputHidden hiddenField;
        protected Microsoft.SharePoint.WebControls.EncodedLiteral EncodedLiteral1;
        protected Sysabex.WorkBoxTest.Pages.WBSitePath wbSitePath;
        protected Microsoft.SharePoint.WebControls.EncodedLiteral EncodedLiteral2;
        protected System.Web.UI.WebControls.HyperLink hprListNameInTitle;
        protected Microsoft.SharePoint.WebControls.EncodedLiteral EncodedLiteral3;
        protected System.Web.UI.WebControls.Label testLabel;
        protected System.Web.UI.WebControls.Table idItemHovertable;
        protected System.Web.UI.WebControls.Label lblListInformationTitle;
        protected System.Web.UI.WebControls.Label lblListNameTitle;
        protected System.Web.UI.WebControls.Label lblListName;
        protected System.Web.UI.WebControls.Label lblListAddressTitle;
        protected System.Web.UI.WebControls.Label lblListAddress;
        protected System.Web.UI.WebControls.Label lblListDescriptionTitle;
        protected System.Web.UI.WebControls.Label lblListDescription;
        protected System.Web.UI.WebControls.Label lblWorkBoxWorkflowsTitle;
        protected System.Web.UI.WebControls.Label lblCurrentWorkBoxWorkflowsTitle;
        protected System.Web.UI.WebControls.Table tblWorkflows;
        protected System.Web.UI.WebControls.Label lblWorkflowClickToEditTitle;
        protected System.Web.UI.WebControls.Label lblWorkflowDescriptionTitle;
        protected System.Web.UI.WebControls.Label lblAssociatedTitle;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.Label lblCreateWorkflowTitle;
        /// <summary>
        /// Resolved on every Page_Load and read by GetFolderFromBaseID during delete; it stays
        /// Guid.Empty when the web has no no-code-workflows list titled "WorkBoxWorkflows".
        /// </summary>
        Guid workBoxWorkflowsListId = Guid.Empty;
        /// <summary>
        /// Parsed from the "list" query parameter in Page_Load and reused by the edit, new and
        /// delete handlers to build URLs and find the list.
        /// </summary>
        Guid currentListId = Guid.Empty;
        Guid createdWorkflowsListId = Guid.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Tłumaczenie
            Sysabex_WorkBox_Pages_Resources.Culture = SPContext.Current.Web.Locale;

            EncodedLiteral1.Text = Sysabex_WorkBox_Pages_Resources.WBWorkBoxAdministration;
            EncodedLiteral2.Text = Sysabex_WorkBox_Pages_Resources.WBWorkBoxAdministration + ": ";
            EncodedLiteral3.Text = Sysabex_WorkBox_Pages_Resources.WBDevelopAdministrate;
            lblListInformationTitle.Text = Sysabex_WorkBox_Pages_Resources.WBListInformation;
            lblListNameTitle.Text = Sysabex_WorkBox_Pages_Resources.WBListName;
            lblListAddressTitle.Text = Sysabex_WorkBox_Pages_Resources.WBListWebAddress;
            lblListDescriptionTitle.Text = Sysabex_WorkBox_Pages_Resources.WBListDescription;
            lblWorkBoxWorkflowsTitle.Text = Sysabex_WorkBox_Pages_Resources.WBWorkBoxWorkflows;
            lblCurrentWorkBoxWorkflowsTitle.Text = Sysabex_WorkBox_Pages_Resources.WBCurrentWorkBoxWorkflows;
            lblWorkflowClickToEditTitle.Text = Sysabex_WorkBox_Pages_Resources.WBWorkflowClickToEdit;
            lblWorkflowDescriptionTitle.Text = Sysabex_WorkBox_Pages_Resources.WBWorkflowDescription;
            lblAssociatedTitle.Text = Sysabex_WorkBox_Pages_Resources.WBAssociated;
            lblCreateWorkflowTitle.Text = Sysabex_WorkBox_Pages_Resources.WBCreateWorkflow;

            workBoxWorkflowsListId = GetWorkBoxWorkflowsListId();

            // Without a non-empty "list" parameter, the method returns after the labels are set,
            // so no table rows are built and currentListId stays Guid.Empty.
            string queryGuid = this.Page.Request.QueryString["list"];
            SPList listEditWorkflows = null;
            if (queryGuid != "" && queryGuid != null)
            {
                currentListId = new Guid(queryGuid);
                // The "B" format gives the braced form "{xxxxxxxx-...}", which GetCurrentSPList
                // parses back into the same Guid.
                listEditWorkflows = GetCurrentSPList(currentListId.ToString("B"));
            }
            else
                return;

            // This runs under the caller's own identity before elevation, so the elevated block
            // below is reached only when the user holds ManageLists on this list.
            listEditWorkflows.CheckPermissions(SPBasePermissions.ManageLists);

            SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    // The site and web are reopened by id inside the elevated delegate, so list
                    // and folder objects taken from them carry the elevated identity rather than
                    // the request user's.
                    using (SPSite site = new SPSite(SPContext.Current.Web.Site.ID))
                    {
                        site.AllowUnsafeUpdates = true;
                        using (SPWeb web = site.AllWebs[SPContext.Current.Web.ID])
                        {
                            web.AllowUnsafeUpdates = true;
                            // On loads after the first, the list already exists and the add fails
                            // inside CreateWorkflowsList, so nothing changes.
                            CreateWorkflowsList(web);

                            SPList workBoxWorkflows = web.Lists[currentListId];
                            string newWorkFlowUrl = Sysabex.WorkBox.Common.WBUrlHelper.GetFullUrl(
                                workBoxWorkflows.ParentWeb.Site, this.Context.Request.Url.ToString(), workBoxWorkflows.DefaultViewUrl);

                            hprListNameInTitle.Text = HttpUtility.HtmlEncode(workBoxWorkflows.Title);
                            hprListNameInTitle.NavigateUrl = newWorkFlowUrl;
                            lblListName.Text = HttpUtility.HtmlEncode(workBoxWorkflows.Title);
                            lblListAddress.Text = HttpUtility.HtmlEncode(newWorkFlowUrl);
                            lblListDescription.Text = HttpUtility.HtmlEncode(workBoxWorkflows.Description);

                            // Breadcrumb entries are added starting from the page itself and then
                            // the list's settings and the list. The while loop then adds the
                            // list's web and each parent web up to the root, where ParentWeb is
                            // null.
                            wbSitePath.AddPath(Sysabex_WorkBox_Pages_Resources.WBWorkBoxAdministration, "");
                            string listSettingsUrl = Sysabex.WorkBox.Common.WBUrlHelper.GetFullUrl(
                                site, this.Context.Request.Url.ToString(),
                                workBoxWorkflows.ParentWeb.ServerRelativeUrl + "/_layouts/listedit.aspx?List={" + workBoxWorkflows.ID + "}");
                            wbSitePath.AddPath(Sysabex_WorkBox_Pages_Resources.WBSettings, listSettingsUrl);
                            wbSitePath.AddPath(workBoxWorkflows.Title, newWorkFlowUrl);
                            SPWeb currentWeb = workBoxWorkflows.ParentWeb;
                            while (currentWeb != null)
                            {
                                wbSitePath.AddPath(currentWeb.Title,
                                    Sysabex.WorkBox.Common.WBUrlHelper.GetFullUrl(site, this.Context.Request.Url.ToString(), currentWeb.ServerRelativeUrl));
                                currentWeb = currentWeb.ParentWeb;
                            }

                            wbSitePath.Render();

                            // The folder is looked up by its URL in this web, which is the
                            // "WorkBoxWorkflows" list's root folder. Each subfolder holds one
                            // workflow's files.
                            SPFolder folder = web.GetFolder("WorkBoxWorkflows");
                            SPFolderCollection folderCollection = folder.SubFolders;
                            for (int i = 0; i < folderCollection.Count; i++)
                            {
                                bool flagFileExists = false;
                                SPFile file = null;
                                try
                                {
                                    // A folder without WorkBox.data is skipped: the lookup throws
                                    // and is swallowed, leaving flagFileExists false.
                                    file = folderCollection[i].Files["WorkBox.data"];
                                    if (file.Exists)
                                    {
                                        flagFileExists = true;
                                    }
                                }
                                catch { } // Wyjątek SPFile jeżeli nie istnieje plik o podanej nazwie

                                if (flagFileExists)
                                {
                                    Sysabex.WorkBox.Common.WorkBoxData wbdata = new Sysabex.WorkBox.Common.WorkBoxData(file);

                                    string xomlWFConfigFileName = string.Empty;
                                    // The name is matched from its first dot onward.
                                    // "Approve.xoml.wfconfig.xml" gives IndexOf = 7 and
                                    // Substring(8) = "xoml.wfconfig.xml", which matches, while
                                    // "My.Flow.xoml.wfconfig.xml" yields "Flow.xoml.wfconfig.xml",
                                    // which does not. When several files match, the last one in
                                    // the loop wins.
                                    for (int j = 0; j < folderCollection[i].Files.Count; j++)
                                    {
                                        if (folderCollection[i].Files[j].Name.Substring(
                                            folderCollection[i].Files[j].Name.IndexOf(".") + 1).Equals("xoml.wfconfig.xml"))
                                        {
                                            xomlWFConfigFileName = folderCollection[i].Files[j].Name;
                                        }
                                    }
                                    if (!xomlWFConfigFileName.Equals(string.Empty))
                                    {
                                        SPFile xomlWFConfigFile = folderCollection[i].Files[xomlWFConfigFileName];
                                        string xmlString = GetStringFromFile(xomlWFConfigFile);
                                        XmlDocument doc = new XmlDocument();
                                        doc.LoadXml(xmlString);
                                        // Missing Template or Association nodes or malformed ids
                                        // leave the matching Guid as Guid.Empty instead of
                                        // stopping the page. A config with no ListID therefore
                                        // never equals a real currentListId.
                                        Guid workBoxWorkflowsBaseID = Guid.Empty;
                                        try
                                        {
                                            workBoxWorkflowsBaseID = new Guid(
                                                doc.SelectSingleNode("WorkflowConfig/Template").Attributes["BaseID"].Value);
                                        }
                                        catch (Exception) { }
                                        Guid workBoxWorkflowsListID = Guid.Empty;
                                        try
                                        {
                                            workBoxWorkflowsListID = new Guid(
                                                doc.SelectSingleNode("WorkflowConfig/Association").Attributes["ListID"].Value);
                                        }
                                        catch (Exception) { }

                                        string aDescription = string.Empty;
                                        try
                                        {
                                            aDescription = wbdata.Description;
                                        }
                                        catch { }

                                        // Only workflows whose config names the list being
                                        // administered get a row, so folders for other lists are
                                        // listed nowhere on this page.
                                        if (currentListId == workBoxWorkflowsListID)
                                        {
                                            AddWorkflowAssociationRow(folderCollection[i].Name, aDescription,
                                                workBoxWorkflowsBaseID, GetAssociationToListFlag(workBoxWorkflowsBaseID, workBoxWorkflows));
                                        }
                                    }
                                }
                            }
                            web.AllowUnsafeUpdates = false;
                        }
                        site.AllowUnsafeUpdates = false;
                    }
                }
            );
        }

        /// <summary>
        /// Reports whether the list has at least one enabled workflow association with the given
        /// base id. Disabled associations with that id count as not associated.
        /// </summary>
        private bool GetAssociationToListFlag(Guid baseID, SPList list)
        {
            for (int i = 0; i < list.WorkflowAssociations.Count; i++)
            {
                if (list.WorkflowAssociations[i].BaseId == baseID && list.WorkflowAssociations[i].Enabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends one row to tblWorkflows with four cells: a name linking to the edit page, a
        /// delete button, the description and a check image shown only when associated. Because
        /// Page_Load rebuilds these rows on every request, postbacks find the delete buttons again
        /// and can raise imgBtnDelete_Click.
        /// </summary>
        private void AddWorkflowAssociationRow(string workflowName, string aDescription, Guid baseID, bool associated)
        {
            TableRow tableRow = new TableRow();
            TableCell tableCellWorkflowName = new TableCell();
            tableCellWorkflowName.CssClass = "ms-vb2";
            System.Web.UI.WebControls.HyperLink workFlowNameHyperLink = new HyperLink();
            workFlowNameHyperLink.Text = HttpUtility.HtmlEncode(workflowName);
            workFlowNameHyperLink.NavigateUrl = "./WorkBoxTestEditWorkflow.aspx?baseID=" + baseID.ToString() + "&listID=" + currentListId.ToString();
            tableCellWorkflowName.Controls.Add(workFlowNameHyperLink);
            tableRow.Cells.Add(tableCellWorkflowName);
            TableCell tableCellWorkflowDeleteImage = new TableCell();
            tableCellWorkflowDeleteImage.CssClass = "ms-vb2";
            ImageButton imageButton = new ImageButton();
            imageButton.ImageUrl = "/_layouts/images/delitem.gif";
            // The "D" prefix gives the control an id that begins with a letter; imgBtnDelete_Click
            // strips this first character to get the base id back.
            imageButton.ID = "D" + baseID.ToString();
            imageButton.Click += new ImageClickEventHandler(imgBtnDelete_Click);
            // The browser shows a confirmation first, and returning false from it stops the
            // postback, so the server handler runs only when the user agrees.
            imageButton.OnClientClick = "javascript:	return confirm('" + Sysabex_WorkBox_Pages_Resources.WBSureToDelete + "');";
            tableCellWorkflowDeleteImage.Controls.Add(imageButton);
            tableRow.Cells.Add(tableCellWorkflowDeleteImage);
            TableCell tableCellDescription = new TableCell();
            tableCellDescription.CssClass = "ms-vb2";
            Label labelDescription = new Label();
            labelDescription.Text = HttpUtility.HtmlEncode(aDescription);
            tableCellDescription.Controls.Add(labelDescription);
            tableRow.Cells.Add(tableCellDescription);
            TableCell tableCellAssociated = new TableCell();
            tableCellAssociated.CssClass = "ms-vb2";
            if (associated)
            {
                System.Web.UI.WebControls.Image imgChecked = new System.Web.UI.WebControls.Image();
                imgChecked.ImageUrl = "/_layouts/images/check.gif";
                tableCellAssociated.Controls.Add(imgChecked);
            }
            tableRow.Cells.Add(tableCellAssociated);
            tblWorkflows.Rows.Add(tableRow);
        }

        protected void NewWorkflow_Click(object sender, EventArgs e)
        {
            // The leading-slash check handles the root web, whose ServerRelativeUrl is "/". That
            // gives "//_layouts/...", and dropping the first character leaves "/_layouts/...". A
            // subsite such as "/sites/a" has 's' as its second character and is left unchanged.
            String newWorkflow = SPContext.Current.Web.ServerRelativeUrl + "/_layouts/WorkBoxTestAddWorkflow.aspx?list=" + currentListId + "&Source=" + this.Page.Request.Url.ToString();
            if (newWorkflow.Substring(1, 1).Equals("/"))
            {
                newWorkflow = newWorkflow.Substring(1);
            }
            this.Page.Response.Redirect(newWorkflow);
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The clicked Button's ID is used directly as the baseID query value, so the button's
            // ID must be the bare workflow base id.
            String editWorkflow = ((Button)sender).ID;
            String url = SPContext.Current.Web.ServerRelativeUrl + "/_layouts/WorkBoxTestEditWorkflow.aspx?baseID=" + editWorkflow + "&listID=" + currentListId.ToString();
            if (url.Substring(1, 1).Equals("/"))
            {
                url = url.Substring(1);
            }
            this.Page.Response.Redirect(url);
        }

        protected void imgBtnDelete_Click(object sender, ImageClickEventArgs e)
        {
            // The sender's ID has the form "D" + base id, as set in AddWorkflowAssociationRow.
            // Substring(1) recovers the Guid text that is parsed below.
            String deleteWorkflow = ((ImageButton)sender).ID;
            deleteWorkflow = deleteWorkflow.Substring(1);
            // The page is captured in a local so the elevated delegate can reach its helpers,
            // Request and Response.
            Sysabex.WorkBoxTest.Pages.WorkBoxTestAdministration thisPage = this;

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(SPContext.Current.Web.Site.ID))
                {
                    site.AllowUnsafeUpdates = true;
                    using (SPWeb web = site.AllWebs[SPContext.Current.Web.ID])
                    {
                        web.AllowUnsafeUpdates = true;
                        Guid deleteWorkflowGuid = new Guid(deleteWorkflow);
                        // Returns null when no folder's config has this base id, and throws when
                        // workBoxWorkflowsListId is still Guid.Empty; looked up before anything is
                        // changed so that neither case leaves a partly deleted workflow.
                        SPFolder folder = thisPage.GetFolderFromBaseID(deleteWorkflowGuid, web);
                        if (folder == null)
                        {
                            return;
                        }
                        SPList list = web.Lists[currentListId];
                        int aCount = list.WorkflowAssociations.Count;
                        // Associations are walked from the end because each removal shifts later
                        // indices down. A forward loop would skip the entry after each removed
                        // one.
                        for (int i = aCount - 1; i >= 0; i--)
                        {
                            if (list.WorkflowAssociations[i].BaseId == deleteWorkflowGuid)
                            {
                                list.RemoveWorkflowAssociation(list.WorkflowAssociations[i]);
                            }
                        }

                        list.Update();

                        // Removing the workflow's column is best-effort: any failure here is
                        // swallowed, so the folder below is deleted even when the data file or the
                        // field is missing.
                        try
                        {
                            SPFile file = folder.Files["WorkBox.data"];
                            Sysabex.WorkBox.Common.WorkBoxData wbdata = new Sysabex.WorkBox.Common.WorkBoxData(file);
                            string ColumnName = wbdata.GetColumnInternalname();
                            SPField aField = list.Fields.GetFieldByInternalName(ColumnName);
                            aField.Hidden = false;
                            aField.Update();
                            aField.Delete();
                            list.Update();
                        }
                        catch { }
                        folder.Delete();
                        folder.Update();

                        // The redirect goes to the same page with the same query string, so the
                        // next load rebuilds the table without the deleted workflow.
                        thisPage.Page.Response.Redirect(SPContext.Current.Web.Url + thisPage.Page.Request.Url.AbsolutePath + thisPage.Page.Request.Url.Query);
                        web.AllowUnsafeUpdates = false;
                    }
                    site.AllowUnsafeUpdates = false;
                }
            }
            );
        }

        /// <summary>
        /// Zwraca identyfikator pierwszej listy zadań
        /// </summary>
        private Guid GetTasksListId()
        {
            // Walks the context web's lists in collection order and returns the id of the first
            // Tasks-template list, or Guid.Empty when there is none.
            SPWeb aWeb = SPControl.GetContextWeb(this.Context);
            Guid toReturn = Guid.Empty;
            foreach (SPList x in aWeb.Lists)
            {
                if (x.BaseTemplate == SPListTemplateType.Tasks)
                {
                    toReturn = x.ID;
                    break;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Zwraca identyfikator listy WorkBoxWorkflows
        /// </summary>
        private Guid GetWorkBoxWorkflowsListId()
        {
            // A list matches only when both its template and its exact title agree. If none
            // matches, Guid.Empty is returned.
            SPWeb aWeb = SPControl.GetContextWeb(this.Context);
            Guid toReturn = Guid.Empty;
            foreach (SPList x in aWeb.Lists)
            {
                if (x.BaseTemplate == SPListTemplateType.NoCodeWorkflows && x.Title == "WorkBoxWorkflows")
                {
                    toReturn = x.ID;
                    break;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// The argument is a list id in any format the Guid constructor accepts; returns null when
        /// the web has no such list.
        /// </summary>
        private SPList GetCurrentSPList(string listId)
        {
            Guid listGuid = new Guid(listId);
            SPWeb web = SPControl.GetContextWeb(this.Context);
            return web.Lists.GetList(listGuid, false);
        }

        /// <summary>
        /// Adds the "WorkBoxWorkflows" no-code-workflows list and returns its id. When the add
        /// throws, for example because the list already exists, the exception is swallowed and
        /// Guid.Empty is returned.
        /// </summary>
        private Guid CreateWorkflowsList(SPWeb aWeb)
        {
            Guid toReturn = Guid.Empty;
            try
            {
                toReturn = aWeb.Lists.Add("WorkBoxWorkflows", "", SPListTemplateType.NoCodeWorkflows);
                aWeb.Update();
            }
            catch (Exception)
            {
            }
            return toReturn;
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it as UTF-8 for XmlDocument.LoadXml.
        /// </summary>
        private string GetStringFromFile(SPFile file)
        {
            byte[] bytesArray = file.OpenBinary();
            return System.Text.Encoding.UTF8.GetString(bytesArray);
        }
        
        /// <summary>
        /// Pobiera folder odpowiadający danemu baseID workflow
        /// </summary>
        private SPFolder GetFolderFromBaseID(Guid baseID, SPWeb web)
        {
            SPFolder foundFolder = null;
            SPFolder directory = null;
            SPFolder folder = web.Lists[workBoxWorkflowsListId].RootFolder;
            SPFile wfconfigXmlFile = null;
            for (int i = 0; i < folder.SubFolders.Count; i++)
            {
                directory = folder.SubFolders[i];
                wfconfigXmlFile = null;
                try
                {
                    // A folder without that file is passed over, since the failed lookup leaves
                    // wfconfigXmlFile null.
                    wfconfigXmlFile = directory.Files[directory.Name + ".xoml.wfconfig.xml"];
                }
                catch (Exception) { }

                if (wfconfigXmlFile != null)
                {
                    string xmlString = GetStringFromFile(wfconfigXmlFile);
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlString);

                    // Unlike Page_Load, this parse is not guarded: a config with a missing
                    // Template node or a malformed BaseID throws out of the search.
                    Guid actBaseID = new Guid(doc.SelectSingleNode("WorkflowConfig/Template").Attributes["BaseID"].Value);
                    if (actBaseID == baseID)
                    {
                        foundFolder = directory;
                        break;
                    }
                }

            }

            return foundFolder;
        }
    }
}
