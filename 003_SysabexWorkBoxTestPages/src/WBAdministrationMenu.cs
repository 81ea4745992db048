/*
 * Builds a small administration header for one list into a caller-supplied control. It adds a link
 * back to the list's default view, a large title with the HTML-encoded list name, and a one-row
 * table of three fixed links to administration pages. Each link gets the caller's query-string
 * suffix appended, so the target page receives whatever context the caller passes.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace Sysabex.WorkBoxTest.Pages
{
    public sealed class WBAdministrationMenu
    {
        public WBAdministrationMenu()
        { }

        /// <summary>
        /// Controls are appended to control.Controls in the order they should render. The list is
        /// looked up by listID in the current request's web, so listID must belong to that web.
        /// </summary>
        public void ShowMenu(String administrationSite, System.Web.UI.Control control, string parameters, Guid listID)
        {
            SPWeb web = SPContext.Current.Web;
            SPList gtList = web.Lists[listID];

            HyperLink backTo = new HyperLink();
            String navigateTo = gtList.DefaultViewUrl;
            backTo.NavigateUrl = navigateTo;
            backTo.Text = "<- Go back to list";
            control.Controls.Add(backTo);
            control.Controls.Add(new LiteralControl("<br><br>"));

            Label label = new Label();
            label.Text = "<B>List</B> " + System.Web.HttpUtility.HtmlEncode(gtList.Title);
            label.Font.Size = FontUnit.Large;
            control.Controls.Add(label);
            control.Controls.Add(new LiteralControl("<br><br>"));

            // These two lists are parallel: index i pairs a page URL with its caption, so both
            // must gain entries together and in the same order.
            List<string> administrationURLList = new List<string>();
            List<string> litieralURLNames = new List<string>();

            administrationURLList.Add("WorkBoxTestAdministration.aspx");
            administrationURLList.Add("WorkBoxAdministrationListForms.aspx");
            administrationURLList.Add("WorkBoxAdministrationPermissions.aspx");

            litieralURLNames.Add("WorkBox Workflows");
            litieralURLNames.Add("Ustawienia formatek");
            litieralURLNames.Add("Uprawnienia");

            Table table = new Table();
            TableRow menuTableRow = new TableRow();
            table.Rows.Add(menuTableRow);
            control.Controls.Add(table);

            // The loop bound comes from the URL list alone, so the caption list must be at least
            // as long.
            for (int i = 0; i < administrationURLList.Count; i++)
            {
                TableCell menuTableCell = new TableCell();
                menuTableRow.Cells.Add(menuTableCell);
                menuTableCell.BackColor = Color.LightGreen;
                menuTableCell.BorderColor = Color.DarkGreen;
                menuTableCell.BorderStyle = BorderStyle.Solid;
                menuTableCell.BorderWidth = Unit.Pixel(3);
                menuTableCell.Width = Unit.Pixel(200);
                HyperLink hyperLink1 = new HyperLink();
                hyperLink1.ForeColor = Color.DarkOliveGreen;
                hyperLink1.Font.Bold = true;
                // The parameters string is appended as is, so it must carry its own '?'. For
                // example, with parameters "?list=X" the first cell links to
                // "WorkBoxTestAdministration.aspx?list=X", a relative URL resolved against the
                // current page's folder.
                hyperLink1.NavigateUrl = administrationURLList[i] + parameters;
                hyperLink1.Text = litieralURLNames[i];
                menuTableCell.Controls.Add(hyperLink1);
            }

            control.Controls.Add(new LiteralControl("<br><br>"));

        }
    }
}
