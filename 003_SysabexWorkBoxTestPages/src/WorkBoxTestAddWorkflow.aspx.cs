/*
 * Builds a new WorkBox workflow for the list named in the "list" query string. Page_Load runs on
 * every request, postbacks included, so it sets the localized captions, reads currentListId and
 * checks list-management rights before btnCreate_Click uses them. The click handler validates the
 * name, then works as the application pool account on its own SPSite and SPWeb. It stops early if
 * the folder or column is found; otherwise it writes the column, folder and files and redirects to
 * the list's administration page.
 */
using System;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Sysabex.WorkBoxTest.Pages.Resources;

namespace Sysabex.WorkBoxTest.Pages
{
    /// <summary>
    /// Creates a new WorkBox workflow of a list: the folder WorkBoxWorkflows/&lt;Name&gt;/ with
    /// WorkBox.data and &lt;Name&gt;.xoml.wfconfig.xml, and the workflow's column on the list.
    /// The designer (edit page, Service1) fills in the rest.
    /// </summary>
    public class WorkBoxTestAddWorkflow : System.Web.UI.Page
    {
        protected EncodedLiteral EncodedLiteral1;
        protected Label lblNameAndDescription;
        protected Label lblName;
        protected TextBox tbxName;
        protected Label lblDescription;
        protected TextBox tbxDescription;
        protected Label lblError;
        protected Button btnCreate;

        /// <summary>
        /// Set in Page_Load on every request; btnCreate_Click relies on it.
        /// </summary>
        Guid currentListId = Guid.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            Sysabex_WorkBox_Pages_Resources.Culture = SPContext.Current.Web.Locale;
            EncodedLiteral1.Text = Sysabex_WorkBox_Pages_Resources.WBCreateWorkBoxWorkflow;
            lblNameAndDescription.Text = Sysabex_WorkBox_Pages_Resources.WBAddWorkflowWriteNameAndDescription;
            lblName.Text = Sysabex_WorkBox_Pages_Resources.WBAddWorkflowName;
            lblDescription.Text = Sysabex_WorkBox_Pages_Resources.WBAddWorkflowDescription;
            btnCreate.Text = Sysabex_WorkBox_Pages_Resources.WBCreateNewWorkflow;

            // new Guid throws when "list" is missing or is not a Guid, so the page needs that
            // parameter.
            currentListId = new Guid(this.Page.Request.QueryString["list"]);
            // Throws when the user lacks ManageLists, before the form can be used.
            SPContext.Current.Web.Lists[currentListId].CheckPermissions(SPBasePermissions.ManageLists);
        }

        protected void btnCreate_Click(object sender, EventArgs e)
        {
            string name = tbxName.Text.Trim();
            // Runs on the trimmed text, so surrounding spaces are ignored.
            if (!IsCorrectName(name))
            {
                lblError.Text = Sysabex_WorkBox_Pages_Resources.WBAddIncorrectChars;
                return;
            }
            // The delegate's return only leaves the delegate, so this flag carries the "already
            // there" result out to the error message.
            bool exists = false;
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                {
                    // Opened by ID from the elevated SPSite so the changes run with elevated
                    // rights, not the caller's.
                    using (SPWeb web = site.AllWebs[SPContext.Current.Web.ID])
                    {
                        web.AllowUnsafeUpdates = true;
                        SPList list = web.Lists[currentListId];
                        SPFolder workflows = web.Folders["WorkBoxWorkflows"];
                        if (web.GetFolder("WorkBoxWorkflows/" + name) != null || list.Fields.ContainsField("WB" + name))
                        {
                            exists = true;
                            return;
                        }

                        // Fields.Add returns the internal name SharePoint gave the column; it is
                        // stored in WorkBox.data. For name "Approval" the column is "WBApproval"
                        // with title "Approval".
                        string column = list.Fields.Add("WB" + name, SPFieldType.Text, false);
                        SPField field = list.Fields.GetFieldByInternalName(column);
                        field.Title = name;
                        field.ReadOnlyField = true;
                        field.Update();
                        list.Update();

                        SPFolder folder = workflows.SubFolders.Add(name);
                        // SecurityElement.Escape keeps the description and column name from
                        // breaking the XML; the true argument overwrites an existing file.
                        folder.Files.Add("WorkBox.data", Encoding.UTF8.GetBytes("<WorkBoxData><Description>"
                            + SecurityElement.Escape(tbxDescription.Text) + "</Description><Column>" + SecurityElement.Escape(column) + "</Column></WorkBoxData>"), true);
                        // Each workflow gets a fresh random BaseID. The association points at this
                        // list and starts manually only. The name is not escaped; IsCorrectName
                        // lets only letters, digits and "_" through.
                        folder.Files.Add(name + ".xoml.wfconfig.xml", Encoding.UTF8.GetBytes("<WorkflowConfig><Template BaseID=\"" + Guid.NewGuid()
                            + "\" XomlVersion=\"V1.0\" RulesVersion=\"V1.0\" /><Association ListID=\"" + list.ID
                            + "\" StartManually=\"True\" StartOnChange=\"False\" StartOnCreate=\"False\" /></WorkflowConfig>"), true);
                        folder.Update();
                        web.AllowUnsafeUpdates = false;
                    }
                }
            });
            if (exists)
            {
                lblError.Text = Sysabex_WorkBox_Pages_Resources.WBAddNameExist;
                return;
            }
            // TrimEnd stops a double slash on a root web, whose ServerRelativeUrl is "/": that
            // gives "/_layouts/...".
            string url = SPContext.Current.Web.ServerRelativeUrl.TrimEnd('/') + "/_layouts/WorkBoxTestAdministration.aspx?list=" + currentListId;
            this.Page.Response.Redirect(url);
        }

        /// <summary>
        /// The name becomes a folder, file and class name: a letter, then letters, digits or "_".
        /// </summary>
        public static bool IsCorrectName(string name)
        {
            // "Flow_1" passes; "1Flow", "my flow" and the empty string fail, since a leading
            // letter is required.
            return Regex.IsMatch(name, "^[A-Za-z][A-Za-z0-9_]*$");
        }
    }
}
