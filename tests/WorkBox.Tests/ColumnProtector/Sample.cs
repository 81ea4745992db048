/*
 * Sets up the column protector tests. Sample reloads the sample content, issues requests to the
 * Orders list as one user, and writes Purchase's column rules through the same ContentTypeManager
 * calls the admin pages make. AdminPage and ColumnsPage create the controls their markup would
 * declare, attach the current request and run OnInit, so their handlers can be called directly.
 * Every helper depends on HttpContext.Current, so a request must be made before a page is
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Sysabex.SharePointColumnProtector.Business;
using Sysabex.SharePointColumnProtector.Pages;
using Xunit;

namespace WorkBox.Tests.ColumnProtector
{
    /// <summary>The sample content's list Orders, and requests to it made by one user.</summary>
    internal static class Sample
    {
        public const string Orders = "66666666-6666-6666-6666-666666666666";
        public const string Purchase = "0x0100A1B2C3D4E5F60718293A4B5C6D7E8F90";
        public const string Training = "0x0100B1C2D3E4F5061728394A5B6C7D8E9FA0";
        /// <summary>
        /// Base URL of the column protector's pages; Protect requests admin.aspx under it.
        /// </summary>
        public const string Layouts = "http://localhost/_layouts/Sysabex.SharePointColumnProtector/";

        /// <summary>Fresh sample content, no cached configuration, and a request by the user.</summary>
        public static SPList Start(string user, string url, string query)
        {
            StandIn.Load();
            // The cache key is the prefix plus the list ID, so only the Orders configuration is
            // dropped; without this, a cached configuration would outlive the reload.
            HttpRuntime.Cache.Remove("ContentTypeConfigurationCacheKey" + Orders);
            return As(user, url, query);
        }

        public static SPList As(string user, string url, string query)
        {
            // Replaces HttpContext.Current and its signed-in user; contexts read before this
            // belong to the earlier request.
            StandIn.Request(url + "?" + query, user);
            return SPContext.Current.Web.Lists[new Guid(Orders)];
        }

        /// <summary>As alice: protection on, Purchase available, and its rules for the given columns set.</summary>
        public static SPList Protect(params string[] titleEditDisplayDeny)
        {
            // Fresh content and an admin request as alice.
            SPList list = Start("alice", Layouts + "admin.aspx", "List=" + Orders);
            ContentTypeManager manager = new ContentTypeManager(list.ParentWeb, list.ID);
            // The configuration is loaded before availability is changed, in the same order the
            // tests use elsewhere.
            manager.LoadConfiguration();
            manager.UpdateAvailablity(Purchase, true);
            manager.Enabled = true;
            List<ColumnPermission> rules = manager.Get(Purchase);
            // Arguments are taken in groups of four: title, Edit, Display, Deny. For example,
            // Protect("Amount", "carol", "", "") sets Amount's Edit list to carol and clears
            // Display and Deny. The count must be a multiple of four and each title must name a
            // rule of Purchase; otherwise the indexing or the found rule fails.
            for (int i = 0; i < titleEditDisplayDeny.Length; i += 4)
            {
                ColumnPermission rule = rules.Find(r => r.Title == titleEditDisplayDeny[i]);
                rule.EditCommaSeparatedAccounts = titleEditDisplayDeny[i + 1];
                rule.DisplayCommaSeparatedAccounts = titleEditDisplayDeny[i + 2];
                rule.DenyCommaSeparatedAccounts = titleEditDisplayDeny[i + 3];
            }
            // Rules edited in the list take effect only once they are written back with Update.
            manager.Update(rules, Purchase);
            return list;
        }

        public static string ConfigurationFile(SPList list)
        {
            // Reads the Orders list's stored configuration file as UTF-8 text; the path is fixed
            // to Orders.
            return System.Text.Encoding.UTF8.GetString(list.ParentWeb.GetFile("Lists/Orders/ContentTypeCollection.xml").OpenBinary());
        }
    }

    /// <summary>The admin page with the controls its markup declares.</summary>
    internal class AdminPage : Admin
    {
        public AdminPage()
        {
            // Fields the page markup would normally fill in; they are set before OnInit so the
            // handlers find them.
            litPageTopTitle = new EncodedLiteral();
            litPageTitle = new EncodedLiteral();
            litPageShortDesc = new EncodedLiteral();
            litPageSectionTitle = new EncodedLiteral();
            litPageDesc = new EncodedLiteral();
            // Two bound columns: the content type's name and its availability description.
            sgvContentTypeList = new SPGridView { AutoGenerateColumns = false };
            sgvContentTypeList.Columns.Add(new BoundField { DataField = "Name" });
            sgvContentTypeList.Columns.Add(new BoundField { DataField = "AvailableDesc" });
            lbnTurnOnAll = new LinkButton();
            lbnTurnOffAll = new LinkButton();
            BtnResetSettings = new Button();
            // Gives the page HttpContext.Current, so a request must come before construction.
            StandIn.Attach(this);
            OnInit(EventArgs.Empty);
        }

        public SPGridView Grid { get { return sgvContentTypeList; } }
        public LinkButton TurnOnAll { get { return lbnTurnOnAll; } }
        public void Load() { Page_Load(this, EventArgs.Empty); }
        public void PreRender() { OnPreRender(EventArgs.Empty); }
        public void Reset() { BtnResetSettings_Click(this, EventArgs.Empty); }

        /// <summary>
        /// Raises the grid's row command as a click on a row link would: command name
        /// SwitchPermissions, the content type ID as argument, and a link with the given caption as
        /// source.
        /// </summary>
        public void Switch(string contentTypeId, string caption)
        {
            sgvContentTypeList_OnRowCommand(this, new GridViewCommandEventArgs(new LinkButton { Text = caption },
                new CommandEventArgs("SwitchPermissions", contentTypeId)));
        }
    }

    /// <summary>The content type page with the controls its markup declares.</summary>
    internal class ColumnsPage : ContentTypePage
    {
        public ColumnsPage()
        {
            litContentTypeName = new EncodedLiteral();
            rptColumns = new Repeater { ItemTemplate = new Row() };
            StandIn.Attach(this);
            OnInit(EventArgs.Empty);
        }

        public Repeater Columns { get { return rptColumns; } }
        public void Load() { Page_Load(this, EventArgs.Empty); }
        public void Save() { BtnSave_Click(this, EventArgs.Empty); }

        private class Row : ITemplate
        {
            /// <summary>
            /// One row: a hidden field hfFieldId and text boxes tbEdit, tbDisplay and tbDeny, each
            /// filling itself from the row's ColumnPermission when bound.
            /// </summary>
            public void InstantiateIn(Control container)
            {
                HiddenField id = new HiddenField { ID = "hfFieldId" };
                id.DataBinding += (s, e) => id.Value = Item(id).Id.ToString();
                container.Controls.Add(id);
                foreach (string name in new[] { "tbEdit", "tbDisplay", "tbDeny" })
                {
                    TextBox box = new TextBox { ID = name };
                    // Each box picks the account list that matches its ID; the foreach variable is
                    // captured per iteration, so each lambda keeps its own name.
                    box.DataBinding += (s, e) => box.Text = name == "tbEdit" ? Item(box).EditCommaSeparatedAccounts
                        : name == "tbDisplay" ? Item(box).DisplayCommaSeparatedAccounts : Item(box).DenyCommaSeparatedAccounts;
                    container.Controls.Add(box);
                }
            }

            private static ColumnPermission Item(Control control)
            {
                // Valid only for controls placed directly in a RepeaterItem whose DataItem is a
                // ColumnPermission, as during data binding.
                return (ColumnPermission)((RepeaterItem)control.NamingContainer).DataItem;
            }
        }
    }
}
