/*
 * Runs one named action of a WorkBox workflow on a SharePoint list item, chosen through the
 * itemID, listID, workflowID and activity query parameters. Page_Load resolves the item and builds
 * the breadcrumb. It then reads the workflow definition file under elevated privileges, finds the
 * action, checks that the user may run it, and builds one field control per action field. On
 * postback, button_Click repeats the lookup and permission check against a fresh copy of the
 * definition. It then writes the chosen action name, the entered field values and the current user
 * into that copy and hands it to the workflow manager with the instance's last modification.
 * btnCancel_Click redirects back, accepting only same-host http or https targets.
 */
using Sysabex.WorkBox.Common;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Workflow;
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

namespace Sysabex.WorkBoxTest.Pages
{
    public class WorkBoxChangeState : System.Web.UI.Page
    {
        /// <summary>
        /// Definition text read from the WorkBoxWorkflows folder; it is trimmed, decoded, edited by
        /// the parser and re-encoded in place, so its content depends on which step last ran.
        /// </summary>
        private string WBXAML;
        /// <summary>
        /// Value of the activity query parameter, matched against action names with case-sensitive
        /// string.Equals.
        /// </summary>
        private string ChoosenActionName;
        private Sysabex.WorkBox.Common.Action ChoosenAction;
        private Guid workflowId, listId;
        private int itemId;
        private SPList list;
        /// <summary>
        /// Filled by Page_Load in the same order as ChoosenAction.Fields; button_Click pairs the
        /// two lists by index.
        /// </summary>
        private List<WBFieldControl> fields;
        private Button button;

        /// <summary>
        /// These protected fields are bound by ASP.NET to the controls with the same IDs in the
        /// page markup.
        /// </summary>
        protected EncodedLiteral EncodedLiteral1;
        protected WBSitePath wbSitePath;
        protected EncodedLiteral EncodedLiteral2;
        protected HyperLink hprItem;
        protected Label lblActionTitle;
        protected EncodedLiteral EncodedLiteral3;
        protected Label lblMakeActionDescription;
        protected Label Label1;
        protected PlaceHolder phMain;
        protected Table Table1;
        protected Label lblAction;
        protected Label lblActionName;
        protected Label lblWorkflow;
        protected Label lblWorkflowName;
        protected Label lblItem;
        protected Label lblItemName;
        protected LinkButton lnkShowItem;
        protected LinkButton lnkDontShowItem;
        protected Table tblItem;
        protected PlaceHolder phFields;
        protected Label lblFieldsTitle;
        protected Label lblFillFields;
        protected Table tblFields;
        protected Button Button2;
        protected HtmlInputButton btnCancel;
        /// <summary>
        /// phMain and phFinish are switched as a pair: each path that reports a message in Label1
        /// hides phMain and shows phFinish.
        /// </summary>
        protected PlaceHolder phFinish;
        protected Table Table2;
        protected LinkButton LinkButton1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setting the resource culture first makes every localized string below come from the
            // web's locale rather than the request thread's UI culture.
            Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.Culture = SPContext.Current.Web.Locale;
            EncodedLiteral1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBWorkBoxMakeAction;
            lblFillFields.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionFillFields;
            btnCancel.Value = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBCancel;
            Button2.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBMakeAction;
            LinkButton1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBBackToList;

            SPWeb webObj = SPContext.Current.Web;
            string itemIdStr = Page.Request["itemID"];
            string listIdStr = Page.Request["listID"];
            string workflowIdStr = Page.Request["workflowID"];
            ChoosenActionName = Page.Request["activity"];

            listId = new Guid(listIdStr);
            // Unlike the two Guid parses, which throw on missing or malformed input, a non-numeric
            // itemID leaves itemId at 0, which is then passed to GetItemById.
            Int32.TryParse(itemIdStr, out itemId);
            workflowId = new Guid(workflowIdStr);
            
            list = webObj.Lists[listId];
            SPListItem itemObj = list.GetItemById(itemId);

            SPWorkflow wfObj;
            wfObj = itemObj.Workflows[workflowId];

            // Breadcrumb entries are added innermost first: this page with no link, the item's
            // display form, the list's default view, then each web upward until ParentWeb is null.
            wbSitePath.AddPath(Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBWorkBoxMakeAction, "");
            wbSitePath.AddPath(itemObj.Title, itemObj.ParentList.Forms[PAGETYPE.PAGE_DISPLAYFORM].ServerRelativeUrl + "?ID=" + itemObj.ID);
            wbSitePath.AddPath(list.Title, list.ParentWeb.Site.Url + list.DefaultViewUrl);

            SPWeb parentWeb = list.ParentWeb;
            while (parentWeb != null)
            {
                wbSitePath.AddPath(parentWeb.Title, parentWeb.Url);
                parentWeb = parentWeb.ParentWeb;
            }

            wbSitePath.Render();

            hprItem.Text = itemObj.Title;
            hprItem.NavigateUrl = itemObj.ParentList.Forms[PAGETYPE.PAGE_DISPLAYFORM].ServerRelativeUrl + "?ID=" + itemObj.ID;

            try
            {
                // The definition file is read with the application pool identity through a new
                // SPSite and SPWeb, since objects taken from SPContext keep the current user's
                // rights; both are disposed by the using blocks.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite elevatedSite = new
                    SPSite(SPContext.Current.Site.ID))
                    {
                        elevatedSite.AllowUnsafeUpdates = true;

                        using (SPWeb elevatedWeb = elevatedSite.AllWebs[SPContext.Current.Web.ID])
                        {
                            elevatedWeb.AllowUnsafeUpdates = true;
                            // The file is looked up by the workflow instance's GUID string in the
                            // web's WorkBoxWorkflows folder and read as UTF-8 through ReadSPFile.
                            WBXAML = ReadSPFile(elevatedWeb.Folders["WorkBoxWorkflows"].Files[workflowId.ToString()]);
                            elevatedWeb.AllowUnsafeUpdates = false;
                        }
                        elevatedSite.AllowUnsafeUpdates = false;
                    }
                });
            }
            catch
            {
                // Any failure in the elevated read, such as a missing folder or file, is reported
                // as a nonexistent action and stops page setup.
                Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionDoesNotExist;
                phMain.Visible = false;
                phFinish.Visible = true;
                return;
            }

            // The first eight characters are dropped before the text goes through WBHtmlDecode; a
            // text shorter than eight characters makes Substring throw.
            WBXAML = WBXAML.Substring(8);
            WBXAML = WorkBox.Common.WorkBoxXMLParser.WBHtmlDecode(WBXAML);

            WorkBoxXMLParser parser = new WorkBoxXMLParser();
            List<Sysabex.WorkBox.Common.Action> actions = parser.GetActions(WBXAML);

            bool ok = false;
            // The loop does not break, so if several actions share the requested name the last one
            // is kept.
            for (int i = 0; i < actions.Count; i++)
            {
                if (ChoosenActionName.Equals(actions[i].Name))
                {
                    ChoosenAction = actions[i];
                    ok = true;
                }
            }
            if (!ok)
            {
                Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionDoesNotExist;
                phMain.Visible = false;
                phFinish.Visible = true;
                return;
            }

            lblActionTitle.Text = ChoosenAction.Title;

            lblMakeActionDescription.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBMakeAction + ": " + ChoosenAction.Title;
            // Line breaks in the description are shown by replacing each carriage return with
            // <br/>; an empty description adds nothing after the title.
            if (!ChoosenAction.Description.Equals(string.Empty) && !ChoosenAction.Description.Equals(""))
            {
                lblMakeActionDescription.Text += "<br/><br/>" + ChoosenAction.Description.Replace("\r", "<br/>");
            }

            // IsAllowed is given the whole decoded definition and the action name; a refusal ends
            // setup before any field controls exist, leaving fields null.
            if (!parser.IsAllowed(WBXAML, ChoosenAction.Name))
            {
                Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionNotEnoughPriviliges;
                phMain.Visible = false;
                phFinish.Visible = true;
                return;
            }
            
            fields = new List<WBFieldControl>();
            if (ChoosenAction.Fields.Count > 0)
            {
                phFields.Visible = true;
                // One WBFieldControl per action field, each in its own row, added to the control
                // tree before RenderValue is called with the field's title, current value and
                // parsed type.
                for (int i = 0; i < ChoosenAction.Fields.Count; i++)
                {
                    Sysabex.WorkBox.Common.Action.Field field = ChoosenAction.Fields[i];
                    WBVariableType wbvType = WBVariableTypeHelper.ParseFromXaml(field.FieldType.ToLower());

                    WBFieldControl WBFieldControl1 = new WBFieldControl();
                    fields.Add(WBFieldControl1);

                    TableRow tr = new TableRow();
                    tblFields.Rows.Add(tr);
                    TableCell tc = new TableCell();
                    tc.Controls.Add(WBFieldControl1);
                    tr.Cells.Add(tc);

                    WBFieldControl1.RenderValue(field.FieldTitle, field.FieldValue, WBVariableTypeHelper.ParseFromXaml(field.FieldType));
                }
            }

            // A final styled row with one empty cell is appended after the field rows, even when
            // the action has no fields.
            TableRow tr1 = new TableRow();
            tblFields.Rows.Add(tr1);
            TableCell tc1 = new TableCell();
            tc1.Width = 600;
            tc1.CssClass = "ms-formline";
            tc1.Wrap = false;
            tc1.VerticalAlign = VerticalAlign.Top;
            tr1.Cells.Add(tc1);
        }

        /// <summary>
        /// Page_Load runs before this handler on the postback, so the ids, list and fields are
        /// rebuilt first. The delegate's return statements only leave the elevated block, so the
        /// areOk and actionNotExist flags carry its outcome back for the checks after it.
        /// </summary>
        protected void button_Click(object sender, EventArgs e)
        {
            bool areOk = true;
            lblMakeActionDescription.Text = "";
            bool actionNotExist = false;

            // The user is read from the request context before elevation, so the name and ID
            // written into the definition are those of the signed-in user.
            string userName = SPContext.Current.Web.CurrentUser.LoginName;
            int userId = SPContext.Current.Web.CurrentUser.ID;

            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite elevatedSite = new
                SPSite(SPContext.Current.Site.ID))
                {
                    elevatedSite.AllowUnsafeUpdates = true;

                    using (SPWeb elevatedWeb = elevatedSite.AllWebs[SPContext.Current.Web.ID])
                    {
                        elevatedWeb.AllowUnsafeUpdates = true;

                        SPList list2 = elevatedWeb.Lists[this.listId];
                        SPListItem itemObj = list2.GetItemById(itemId);
                        SPWorkflow wfObj = itemObj.Workflows[this.workflowId];

                        SPWorkflowModification criticalModifications;
                        try
                        {
                            // The last modification of the workflow instance is the one later
                            // passed to ModifyWorkflow: with Count 3 that is index 2, and with
                            // none, index -1 throws and is reported as a nonexistent action.
                            criticalModifications = wfObj.Modifications[wfObj.Modifications.Count - 1];
                        }
                        catch
                        {
                            Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionDoesNotExist;
                            phMain.Visible = false;
                            phFinish.Visible = true;
                            actionNotExist = true;
                            return;
                        }

                        try
                        {
                            // The definition is read again from the file instead of reusing the
                            // copy from Page_Load, and the action and permission checks below are
                            // repeated on it.
                            WBXAML = ReadSPFile(elevatedWeb.Folders["WorkBoxWorkflows"].Files[workflowId.ToString()]);
                        }
                        catch
                        {
                            Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionDoesNotExist;
                            phMain.Visible = false;
                            phFinish.Visible = true;
                            actionNotExist = true;
                            return;
                        }

                        WBXAML = WBXAML.Substring(8);
                        WBXAML = WorkBox.Common.WorkBoxXMLParser.WBHtmlDecode(WBXAML);

                        WorkBoxXMLParser parser = new WorkBoxXMLParser();
                        List<Sysabex.WorkBox.Common.Action> actions = parser.GetActions(WBXAML);

                        bool ok = false;
                        for (int i = 0; i < actions.Count; i++)
                        {
                            if (ChoosenActionName.Equals(actions[i].Name))
                            {
                                ChoosenAction = actions[i];
                                ok = true;
                            }
                        }

                        if (!ok)
                        {
                            Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionDoesNotExist;
                            phMain.Visible = false;
                            phFinish.Visible = true;
                            actionNotExist = true;
                            return;
                        }

                        if (!parser.IsAllowed(WBXAML, ChoosenAction.Name))
                        {
                            Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionNotEnoughPriviliges;
                            phMain.Visible = false;
                            phFinish.Visible = true;
                            actionNotExist = true;
                            return;
                        }

                        // Editing order is fixed: the chosen action name is set first, then each
                        // field value, then the user, and only then is the text re-encoded with
                        // WBHtmlEncode for ModifyWorkflow.
                        WBXAML = parser.SetChoosenActionName(WBXAML, ChoosenActionName);

                        // Every control is validated without stopping at the first failure; if any
                        // fails, the block returns before the definition is changed, leaving
                        // phMain shown and lblMakeActionDescription already cleared.
                        for (int i = 0; i < fields.Count; i++)
                        {
                            if (!fields[i].Validate())
                            {
                                areOk = false;
                            }
                        }

                        if (!areOk)
                        {
                            return;
                        }

                        // Field i of the action is paired with fields[i], which assumes the action
                        // still has the same fields in the same order as when Page_Load built the
                        // controls.
                        for (int i = 0; i < ChoosenAction.Fields.Count; i++)
                        {
                            Sysabex.WorkBox.Common.Action.Field field = ChoosenAction.Fields[i];
                            WBVariableType wbvType = WBVariableTypeHelper.ParseFromXaml(field.FieldType.ToLower());
                            WBXAML = parser.ChangeFieldInAction(WBXAML, ChoosenAction.Name, field.FieldName, fields[i].GetValue());
                        }

                        WBXAML = parser.SetUser(WBXAML, userName, userId);

                        WBXAML = WorkBoxXMLParser.WBHtmlEncode(WBXAML);

                        // This is the only call that changes the workflow; every earlier return
                        // inside the block leaves it untouched.
                        elevatedSite.WorkflowManager.ModifyWorkflow(wfObj, criticalModifications,
                          WBXAML);

                        elevatedWeb.AllowUnsafeUpdates = false;
                    }
                    elevatedSite.AllowUnsafeUpdates = false;
                }
            });

            if (!areOk)
            {
                return;
            }
            if (actionNotExist)
            {
                return;
            }

            // Success is shown only when neither flag was set, that is, after ModifyWorkflow
            // returned.
            phMain.Visible = false;
            phFinish.Visible = true;
            Label1.Text = Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.WBActionMade;
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // A source parameter that IsLocalUrl rejects is discarded. The fallback is the list's
            // default view, and if reading that throws, for example when list was never set, the
            // target becomes the root "/".
            string source = Page.Request["source"];
            if (!string.IsNullOrEmpty(source) && !IsLocalUrl(source))
            {
                source = null;
            }
            if (string.IsNullOrEmpty(source))
            {
                try
                {
                    source = list.DefaultViewUrl;
                }
                catch { }
            }
            if (string.IsNullOrEmpty(source))
            {
                source = "/";
            }
            Page.Response.Redirect(source);
        }

        /// <summary>
        /// Rejects backslashes and control characters, then resolves the URL against the current
        /// request URL, so relative paths take the request's host. The result must be http or https
        /// with the same host, compared case-insensitively; ports and paths are not checked.
        /// Example: "/Lists/Tasks" resolves onto the request host and passes, while "//otherhost/x"
        /// resolves to host otherhost and fails.
        /// </summary>
        private bool IsLocalUrl(string url)
        {
            if (url.IndexOf('\\') >= 0)
            {
                return false;
            }
            foreach (char c in url)
            {
                if (char.IsControl(c))
                {
                    return false;
                }
            }
            Uri target;
            if (!Uri.TryCreate(Page.Request.Url, url, out target))
            {
                return false;
            }
            return (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
                && string.Equals(target.Host, Page.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it as UTF-8; every definition and config
        /// read in this page goes through here.
        /// </summary>
        private string ReadSPFile(SPFile file)
        {
            byte[] data = file.OpenBinary();

            return System.Text.Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// Scans only the direct subfolders of folder and returns the first whose "&lt;folder
        /// name&gt;.xoml.wfconfig.xml" config has a WorkflowConfig/Template BaseID equal to baseid,
        /// or null if none does. A failed file lookup or an unreadable BaseID is swallowed, the
        /// latter leaving Guid.Empty, so with baseid equal to Guid.Empty such a folder would match.
        /// Malformed config XML is not caught and makes LoadXml throw.
        /// </summary>
        private SPFolder GetWorkflowFolder(SPFolder folder, Guid baseid)
        {
            for (int i = 0; i < folder.SubFolders.Count; i++)
            {
                SPFolder wf = folder.SubFolders[i];
                SPFile xamlFile = null;

                try
                {
                    xamlFile = wf.Files[wf.Name + ".xoml.wfconfig.xml"];
                }
                catch (Exception) { }


                if (xamlFile != null)
                {
                    string workflowXml = ReadSPFile(xamlFile);
                    XmlDocument wff = new XmlDocument();
                    wff.LoadXml(workflowXml);
                    Guid linkedWorkflowID = Guid.Empty;
                    try
                    {
                        linkedWorkflowID = new Guid(wff.SelectSingleNode("WorkflowConfig/Template").Attributes["BaseID"].Value);
                    }
                    catch (Exception) { }

                    if (linkedWorkflowID == baseid)
                    {
                        return wf;
                    }
                }
            }

            return null;
        }
    }
}
