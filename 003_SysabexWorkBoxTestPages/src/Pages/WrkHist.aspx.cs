/*
 * Renders the history page for one workflow instance on a list item. It reads the list and the
 * workflow instance from the query string, then checks with elevated rights that the workflow's
 * association maps to a subfolder of WorkBoxWorkflows that holds WorkBox.data; if not, it
 * redirects to WrkStatDP.aspx with the same query string. Otherwise it shows the workflow name, a
 * link to the item and a read-only form of the item's editable fields. It then reads the
 * instance's history entries in order of Occurred, splits each Description at its first colon, and
 * builds two views in one loop: rows in tblHistory and absolutely positioned divs in divHistory,
 * whose offsets build up in top, left and zindex. A completed workflow gets a finish marker, and a
 * running one shows the last state name seen.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;

namespace Sysabex.WorkBoxTest.Pages.Pages
{
    /// <summary>
    /// Page_Load does all the work; the private methods only build HTML strings or table rows, or
    /// look up folders and files.
    /// </summary>
    public class WrkStatDP : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET fills these protected fields with the page's controls of the same ID; Page_Load
        /// writes to them directly.
        /// </summary>
        protected EncodedLiteral EncodedLiteral1;
        protected EncodedLiteral EncodedLiteral2;
        protected Label lblWorkflowTitle;
        protected Label lblFor;
        protected HyperLink hprItem;
        protected EncodedLiteral EncodedLiteral3;
        protected PlaceHolder phMain;
        protected Table Table1;
        protected Label lblWorkflow;
        protected Label lblWorkflowName;
        protected Label lblWorkflowState;
        protected Label lblWorkflowStateName;
        protected Label lblItem;
        protected Label lblItemName;
        protected LinkButton lnkShowItem;
        protected LinkButton lnkDontShowItem;
        protected Table tblItem;
        protected HtmlGenericControl divHistory;
        protected Label lblError;
        protected Table tblHistory;

        public WrkStatDP()
        {
        }

        /// <summary>
        /// There is no IsPostBack check, so every request repeats the WorkBox check and rebuilds
        /// tblItem, tblHistory and divHistory from scratch.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The culture must be set before the resource reads below, so the labels come out in
            // the web's locale.
            Sysabex.WorkBoxTest.Pages.Resources.Sysabex_WorkBox_Pages_Resources.Culture = Microsoft.SharePoint.SPContext.Current.Web.Locale;
            EncodedLiteral1.Text = Resources.Sysabex_WorkBox_Pages_Resources.WBWorkBoxWorkflowHistory;
            EncodedLiteral2.Text = Resources.Sysabex_WorkBox_Pages_Resources.WBWorkflowHistory + ": ";
            lblFor.Text = Resources.Sysabex_WorkBox_Pages_Resources.WBFor;

            SPSite oSPSite = SPContext.Current.Site;
            SPWeb oSPWeb = SPContext.Current.Web;
            // Request["List"] must be a GUID string; a missing or malformed value makes the Guid
            // constructor throw before anything renders.
            SPList hlhList = oSPWeb.Lists[new System.Guid(Request["List"])];
            // The instance is loaded by the WorkflowInstanceID query value; its AssociationId and
            // ItemId lead to the association and the list item below.
            Microsoft.SharePoint.Workflow.SPWorkflow WorkflowInstance = new Microsoft.SharePoint.Workflow.SPWorkflow(oSPWeb, new Guid(this.Page.Request["WorkflowInstanceID"]));
            Microsoft.SharePoint.Workflow.SPWorkflowAssociation wfAsso = hlhList.WorkflowAssociations[WorkflowInstance.AssociationId];
            SPListItem hlhItem = hlhList.GetItemById(WorkflowInstance.ItemId);
            string workflowName = "";
            bool isWorkBox=true;

            // Elevation only takes effect on SPSite and SPWeb objects opened inside the delegate,
            // which is why the site and web are reopened by ID rather than taken from SPContext.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                {
                    oSPSite.AllowUnsafeUpdates = true;
                    using (SPWeb web = site.AllWebs[SPContext.Current.Web.ID])
                    {
                        web.AllowUnsafeUpdates = true;

                        // The association's BaseId is matched against the BaseID in each
                        // subfolder's config file; the folder name becomes the workflow title
                        // shown on the page.
                        SPFolder folderWorkflows = web.Folders["WorkBoxWorkflows"];
                        SPFolder folderWorkflow = searchByGUID(folderWorkflows, wfAsso.BaseId);
                        workflowName = folderWorkflow != null ? folderWorkflow.Name : "";

                        if(folderWorkflow==null)
                        {
                            isWorkBox = false;
                        }
                        // A null folder also lands here: isCorrectFolder catches the exception
                        // from reading Files on null and returns false.
                        if (!isCorrectFolder(folderWorkflow))
                        {
                            isWorkBox = false;
                        }
                        oSPWeb.AllowUnsafeUpdates = false;
                    }
                    oSPSite.AllowUnsafeUpdates = false;
                }
            }
            );

            if (!isWorkBox)
            {
                // Response.Redirect with one argument ends the response, so the rest of Page_Load
                // does not run for workflows that are not WorkBox workflows.
                Page.Response.Redirect("WrkStatDP.aspx?" + Page.Request.QueryString);
            }

            lblWorkflowTitle.Text = System.Web.HttpUtility.HtmlEncode(workflowName);
            hprItem.Text = System.Web.HttpUtility.HtmlEncode(hlhItem.Title);
            // The link points at the list's display form, with the item's numeric ID as the ID
            // parameter.
            hprItem.NavigateUrl = hlhItem.ParentList.Forms[PAGETYPE.PAGE_DISPLAYFORM].ServerRelativeUrl + "?ID=" + hlhItem.ID;

            // stateName holds the description of the last State entry read; it is shown only when
            // the workflow is not completed.
            string stateName = string.Empty;
            //field list
            foreach (SPField fItem in hlhItem.ContentType.Fields)
            {
                // Hidden fields, read-only fields and the attachments field are skipped, so only
                // fields a user could fill in get a label and value row.
                if (!(fItem.Hidden || fItem.ReadOnlyField || fItem.Type == SPFieldType.Attachments))
                {
                    // FieldLabel and FormField in Display mode render the field's caption and
                    // current value for this list and item; the row gets the ms-formlabel and
                    // ms-formbody cell classes.
                    FieldLabel fLabel1 = new FieldLabel();
                    fLabel1.ControlMode = SPControlMode.Display;
                    fLabel1.ListId = hlhList.ID;
                    fLabel1.ItemId = hlhItem.ID;
                    fLabel1.FieldName = fItem.InternalName;

                    FormField fLabel2 = new FormField();
                    fLabel2.ControlMode = SPControlMode.Display;
                    fLabel2.ListId = hlhList.ID;
                    fLabel2.ItemId = hlhItem.ID;
                    fLabel2.FieldName = fItem.InternalName;

                    TableRow tr = new TableRow();

                    TableCell tc1 = new TableCell();
                    tr.Cells.Add(tc1);

                    TableCell tc2 = new TableCell();
                    tr.Cells.Add(tc2);

                    tc1.Controls.Add(fLabel1);
                    tc2.Controls.Add(fLabel2);

                    tc1.CssClass = "ms-formlabel";
                    tc2.CssClass = "ms-formbody";
                    tblItem.Rows.Add(tr);
                }
            }


            //workflow history
            SPQuery workflowQuery = new SPQuery();
            // ToString("B") formats the instance ID in braces, for example
            // {00000000-0000-0000-0000-000000000000}, and the Text comparison needs that same
            // form; ordering by Occurred keeps the entries in time order.
            workflowQuery.Query = "<Where><Eq><FieldRef Name=\"WorkflowInstance\" /><Value Type=\"Text\">" + WorkflowInstance.InstanceId.ToString("B") + "</Value></Eq></Where><OrderBy><FieldRef Name=\"Occurred\" /></OrderBy>";
            SPListItemCollection projectHistory = WorkflowInstance.HistoryList.GetItems(workflowQuery);
            // top, left and zindex are written into each div's style; top builds up across
            // entries, while left and zindex are reset for each entry type.
            int top = 0;
            int left = 0;
            int zindex = 1;
            // prev becomes the CSS class of the current div: stateStart, state, action or, after
            // the loop, stateFinish.
            string prev = "";
            string html = "";
            bool isFirstAction = true;
            for (int i = 0; i < projectHistory.Count; i++)
            {
                SPListItem item = projectHistory[i];
                // The item indexer takes the field's display title, so the internal name
                // Description is resolved to its title first; the other lookups use the same
                // pattern.
                string workflowInfo = item[item.Fields.GetFieldByInternalName("Description").Title].ToString();
                string type = string.Empty;
                string descrip = string.Empty;
                bool ok = true;

                try
                {
                    // Entries are expected as "type:text"; "Action:Approve: done" splits at the
                    // first colon into "Action" and "Approve: done". With no colon, IndexOf
                    // returns -1, Substring throws, and the catch stops the loop.
                    type = workflowInfo.Substring(0, workflowInfo.IndexOf(":"));
                    descrip = workflowInfo.Substring(workflowInfo.IndexOf(":") + 1);
                }
                catch
                {
                    lblError.Text = Resources.Sysabex_WorkBox_Pages_Resources.WBWorkflowError + "<br/>";
                    ok = false;
                }

                if (ok)
                {
                    HtmlGenericControl div = new HtmlGenericControl("div");
                    div.Style.Add(HtmlTextWriterStyle.Position, "absolute");
                    // Only the exact type "State" is a state; any other prefix before the colon is
                    // treated as an action.
                    if (type.Equals("State"))//stan
                    {
                        // The start entry gets a start row with date and user, a left offset of
                        // 25, and no change to top. It also leaves html unchanged, so its div
                        // takes the earlier value, which is empty when Start comes first.
                        if (descrip.Equals("Start")) //start
                        {
                            prev = "stateStart";
                            zindex = 1;
                            left = 25;

                            tblHistory.Rows.Add(CreateRow(descrip,
                                item[item.Fields.GetFieldByInternalName("Occurred").Title].ToString(),
                                item[item.Fields.GetFieldByInternalName("User").Title].ToString().Substring(
                                item[item.Fields.GetFieldByInternalName("User").Title].ToString().IndexOf("#") + 1)));
                        }
                        else
                        {
                            prev = "state";
                            html = AddDivToString(descrip);
                            // Each state moves 106 down. For example Start, first action, another
                            // state and another action give tops of 0, 16, 122 and 166.
                            top += 106;
                            zindex = 1;
                            left = 0;
                            tblHistory.Rows.Add(CreateRowStateCenter(descrip));
                            // If the history ends on a state, a bottom-cap image row closes the
                            // column.
                            if ((i + 1) == projectHistory.Count)
                            {
                                tblHistory.Rows.Add(CreateRowStateDown());
                            }
                        }
                        stateName = descrip;
                    }
                    else //action
                    {
                        // Actions sit above states (z-index 100 against 1) and are indented 44.
                        prev = "action";
                        html = descrip;
                        top += 44;
                        zindex = 100;
                        left = 44;

                        // The first action only moves top by 16 (44 minus 28) and adds no row to
                        // tblHistory; only its div shows it.
                        if (isFirstAction)
                        {
                            isFirstAction = false;
                            top -= 28;
                        }
                        else if ((i + 1) == projectHistory.Count)
                        {
                            tblHistory.Rows.Add(CreateRowEnd(descrip,
                              item[item.Fields.GetFieldByInternalName("Occurred").Title].ToString(),
                              item[item.Fields.GetFieldByInternalName("User").Title].ToString().Substring(
                                 item[item.Fields.GetFieldByInternalName("User").Title].ToString().IndexOf("#") + 1)));
                        }
                        else
                        {
                            tblHistory.Rows.Add(CreateRowAction(descrip, item[item.Fields.GetFieldByInternalName("Occurred").Title].ToString(),
                              item[item.Fields.GetFieldByInternalName("User").Title].ToString().Substring(
                                item[item.Fields.GetFieldByInternalName("User").Title].ToString().IndexOf("#") + 1)));
                        }
                        html = AddDivToString(descrip, item[item.Fields.GetFieldByInternalName("Occurred").Title].ToString(), 
                            item[item.Fields.GetFieldByInternalName("User").Title].ToString().Substring(
                            item[item.Fields.GetFieldByInternalName("User").Title].ToString().IndexOf("#") + 1));

                    }
                    // Margins are written as bare numbers from top and left; class, margins and
                    // z-index together place each marker.
                    div.Attributes.Add("class", prev);
                    div.Style.Add(HtmlTextWriterStyle.MarginTop, top.ToString());
                    div.Style.Add(HtmlTextWriterStyle.ZIndex, zindex.ToString());
                    div.Style.Add(HtmlTextWriterStyle.MarginLeft, left.ToString());
                    div.InnerHtml = html;
                    divHistory.Controls.Add(div);
                }
                else
                {
                    break;
                }
            }//end for

            // A finished workflow gets one more div, 82 below the last top, with the stateFinish
            // class and no inner HTML.
            if (WorkflowInstance.IsCompleted)
            {
                HtmlGenericControl div = new HtmlGenericControl("div");
                div.Style.Add(HtmlTextWriterStyle.Position, "absolute");
                prev = "stateFinish";
                top += 82;
                zindex = 1;
                left = 25;
                div.Attributes.Add("class", prev);
                div.Style.Add(HtmlTextWriterStyle.MarginTop, top.ToString());
                div.Style.Add(HtmlTextWriterStyle.ZIndex, zindex.ToString());
                div.Style.Add(HtmlTextWriterStyle.MarginLeft, left.ToString());
                divHistory.Controls.Add(div);
            }else
            {
                // For a running workflow, the current state is the last State description read in
                // the loop, HTML-encoded before display.
                lblWorkflowStateName.Text = System.Web.HttpUtility.HtmlEncode(stateName);
            }
        }

        /// <summary>
        /// Builds the inner HTML for an action div: a date row and a made-by row. All three inputs
        /// are HTML-encoded before they are joined, but the resource labels are inserted as they
        /// are.
        /// </summary>
        private string AddDivToString(string actionName, string actionDate,
                                    string actionPerson)
        {
            actionName = System.Web.HttpUtility.HtmlEncode(actionName);
            actionDate = System.Web.HttpUtility.HtmlEncode(actionDate);
            actionPerson = System.Web.HttpUtility.HtmlEncode(actionPerson);
            string html = "<table style=\"margin-top:30;margin-left:20\" width=600>"
                        + "<tr><td width=150></td><td width=100 class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryDate + "</td><td class=\"ms-descriptiontext\">" + actionDate + "</td><td></td></tr>"
                        + "<tr><td class=\"ms-descriptiontext\">" + actionName + "</td><td class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryMadeBy + "</td><td class=\"ms-descriptiontext\">"
                        + actionPerson + "</td><td></td></tr>" +
                            "</table>";
            return html;
        }

        /// <summary>
        /// Builds the inner HTML for a state div: the encoded state name in white text inside a
        /// one-cell table.
        /// </summary>
        private string AddDivToString(string stateName)
        {
            string html = "<table style=\"margin-top:0\"><tr><td class=\"ms-descriptiontext\"><span style=\"color:White;WIDTH: 100px\">" + System.Web.HttpUtility.HtmlEncode(stateName) + "</span></td></tr></table>";
            return html;
        }


        /// <summary>
        /// Builds the start row: one 152-high cell with a non-repeating background image. The
        /// encoded action, date and user are in a table pushed 67 down and 75 right to sit over the
        /// image.
        /// </summary>
        private TableRow CreateRow(string actionName, string actionDate,
                                    string actionPerson)
        {
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            tr.Cells.Add(tc);
            tc.Attributes.Add("background", "WorkBoxPic/historia_poczatek.png");
            tc.Height = 152;
            tc.Style.Add("background-repeat", "no-repeat");
            tc.VerticalAlign = VerticalAlign.Top;

            actionName = System.Web.HttpUtility.HtmlEncode(actionName);
            actionDate = System.Web.HttpUtility.HtmlEncode(actionDate);
            actionPerson = System.Web.HttpUtility.HtmlEncode(actionPerson);
            string html = "<table style=\"margin-top:67;margin-left:75\" width=600>"
                        + "<tr><td width=\"150\" rowspan=\"2\" class=\"ms-descriptiontext\">" + actionName + "</td></td><td width=100 class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryDate + "</td><td class=\"ms-descriptiontext\">" + actionDate + "</td><td></td></tr>"
                        + "<tr><td class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryMadeBy + "</td><td class=\"ms-descriptiontext\">"
                        + actionPerson + "</td><td></td></tr>" +
                            "</table>";

            tc.Controls.Add(new LiteralControl(html));
            return tr;
        }

        /// <summary>
        /// Builds a state row, whose background repeats down the cell so it stretches to fit the
        /// label's height.
        /// </summary>
        private TableRow CreateRowStateCenter(string stateName)
        {
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            tr.Cells.Add(tc);
            tc.Attributes.Add("background", "WorkBoxPic/historia_stan_srodek.png");
            tc.Style.Add(HtmlTextWriterStyle.PaddingLeft, "13");
            tc.Style.Add(HtmlTextWriterStyle.PaddingRight, "13");
            tc.Style.Add("background-repeat", "repeat-y");

            Label lbl = new Label();
            // Label.Text is written out as it is, so the name is encoded here first.
            lbl.Text = System.Web.HttpUtility.HtmlEncode(stateName);
            lbl.CssClass = "ms-descriptiontext";
            lbl.ForeColor = System.Drawing.Color.White;

            tc.Controls.Add(new LiteralControl("<table width=\"102\"><tr><td>"));
            tc.Controls.Add(lbl);
            tc.Controls.Add(new LiteralControl("</td></tr></table>"));

            return tr;
        }

        /// <summary>
        /// Builds the row for an action that is neither first nor last: a 104-high arrow background
        /// with the same date and made-by table, offset 34 down.
        /// </summary>
        private TableRow CreateRowAction(string actionName, string actionDate,
                                    string actionPerson)
        {
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            tc.VerticalAlign = VerticalAlign.Top;
            tr.Cells.Add(tc);
            tc.Attributes.Add("background", "WorkBoxPic/historia_strzalka.png");
            tc.Height = 104;
            tc.Style.Add("background-repeat", "no-repeat");

            actionName = System.Web.HttpUtility.HtmlEncode(actionName);
            actionDate = System.Web.HttpUtility.HtmlEncode(actionDate);
            actionPerson = System.Web.HttpUtility.HtmlEncode(actionPerson);
            string html = "<table style=\"margin-top:34;margin-left:75\" width=600>"
                        + "<tr><td width=\"150\" rowspan=\"2\" class=\"ms-descriptiontext\">" + actionName + "</td></td><td width=100 class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryDate + "</td><td class=\"ms-descriptiontext\">" + actionDate + "</td><td></td></tr>"
                        + "<tr><td class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryMadeBy + "</td><td class=\"ms-descriptiontext\">" + actionPerson + "</td><td></td></tr>"
                        + "</table>";
            tc.Controls.Add(new LiteralControl(html));
            return tr;
        }

        /// <summary>
        /// Builds a row holding only the bottom-cap image, added when the history ends on a state.
        /// </summary>
        private TableRow CreateRowStateDown()
        {
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            tr.Cells.Add(tc);

            Image img = new Image();
            img.ImageUrl = "WorkBoxPic/historia_stan_dol.png";
            tc.Controls.Add(img);

            return tr;
        }

        /// <summary>
        /// Builds the end row for a final action: 152 high like the start row, with its table
        /// offset 49 down.
        /// </summary>
        private TableRow CreateRowEnd(string actionName, string actionDate,
                                    string actionPerson)
        {
            TableRow tr = new TableRow();
            TableCell tc = new TableCell();
            tr.Cells.Add(tc);
            tc.Attributes.Add("background", "WorkBoxPic/historia_koniec.png");
            tc.Height = 152;
            tc.Style.Add("background-repeat", "no-repeat");
            tc.VerticalAlign = VerticalAlign.Top;

            actionName = System.Web.HttpUtility.HtmlEncode(actionName);
            actionDate = System.Web.HttpUtility.HtmlEncode(actionDate);
            actionPerson = System.Web.HttpUtility.HtmlEncode(actionPerson);
            string html = "<table style=\"margin-top:49;margin-left:75\" width=600>"
                        + "<tr><td width=\"150\" rowspan=\"2\" class=\"ms-descriptiontext\">" + actionName + "</td></td><td width=100 class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryDate + "</td><td class=\"ms-descriptiontext\">" + actionDate + "</td><td></td></tr>"
                        + "<tr><td class=\"ms-descriptiontext\">" + Resources.Sysabex_WorkBox_Pages_Resources.WBHistoryMadeBy + "</td><td class=\"ms-descriptiontext\">" + actionPerson + "</td><td></td></tr>"
                        + "</table>";
            tc.Controls.Add(new LiteralControl(html));
            return tr;
        }

        /// <summary>
        /// Returns the first direct subfolder whose "&lt;folder name&gt;.xoml.wfconfig.xml" file
        /// has a WorkflowConfig/Template BaseID equal to guid, or null if none does.
        /// </summary>
        private SPFolder searchByGUID(SPFolder folderWorkflows, Guid guid)
        {
            for (int i = 0; i < folderWorkflows.SubFolders.Count; i++)
            {
                SPFolder folderWorkflow = folderWorkflows.SubFolders[i];
                SPFile fileWorkflow = null;
                // A missing or unreadable config file is ignored, and that subfolder is skipped.
                try
                {
                    fileWorkflow = folderWorkflow.Files[folderWorkflow.Name + ".xoml.wfconfig.xml"];
                }
                catch (Exception) { };
                if (fileWorkflow != null)
                {
                    string bufor = GetString(fileWorkflow);
                    System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                    // Setting XmlResolver to null stops LoadXml from resolving external DTDs or
                    // entities while parsing the file.
                    xd.XmlResolver = null;
                    xd.LoadXml(bufor);

                    Guid idResult = Guid.Empty;
                    // A missing node, a missing attribute or a non-GUID value leaves idResult as
                    // Guid.Empty, so that folder can match only when guid is itself Guid.Empty.
                    try
                    {
                        idResult = new Guid(xd.SelectSingleNode("WorkflowConfig/Template").Attributes["BaseID"].Value);
                    }
                    catch (Exception) { };
                    if (idResult == guid)
                    {
                        return folderWorkflow;
                    }
                }
            }//end for i
            return null;
        }

        /// <summary>
        /// Returns true only when the folder holds a WorkBox.data file that exists; any exception,
        /// including a null folder, gives false.
        /// </summary>
        private bool isCorrectFolder(SPFolder folderWorkflow)
        {
            try
            {
                SPFile fileWorkflow = folderWorkflow.Files["WorkBox.data"];
                if (fileWorkflow.Exists)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the whole file into memory and decodes it as UTF-8 for the XML parser.
        /// </summary>
        private string GetString(SPFile file)
        {
            byte[] by = file.OpenBinary();
            return System.Text.Encoding.UTF8.GetString(by);
        }
    }
}
