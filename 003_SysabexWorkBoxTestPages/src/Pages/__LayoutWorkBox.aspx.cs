/*
 * Shows, for one list item chosen by list GUID and item ID, which of its content type's fields the
 * current user may display or edit under WorkBox workflow state, and each field's value.
 * Button1_Click builds one WBFieldPermissions for the item and then asks it, once per visible and
 * editable field, for a display verdict and an edit verdict. WBFieldPermissions uses elevated
 * rights to read one stored state file per workflow on the item. It keeps each file that carries
 * the WorkBox prefix and parses as XML, and it collects the user's login name and group names. A
 * field is allowed only when every loaded document allows it. When no document loads, everything
 * is allowed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.WebControls;

using System.Web.Services.Protocols;
using Microsoft.SharePoint.WebPartPages;
using Sysabex.WorkBox.Common;

namespace Sysabex.WorkBoxTest.Pages.Pages
{
    public class __WBPermissionsTEST : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET fills these protected fields from the controls with matching IDs in the page
        /// markup.
        /// </summary>
        protected HtmlForm form1;
        protected TextBox tbxListID;
        protected TextBox tbxItemID;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // new Guid throws a FormatException when the text box does not hold a GUID, so a bad
            // list ID ends the click with an error before any output is built.
            SPList list = SPContext.Current.Web.Lists[new Guid(tbxListID.Text)];

            int itemID = 0;
            // A non-numeric item ID leaves itemID at 0, and GetItemById is then called with 0.
            Int32.TryParse(tbxItemID.Text, out itemID);

            SPListItem item = list.GetItemById(itemID);

            // The table is appended to the page's own control collection, so it renders after the
            // controls already on the page.
            Table ctrlOut = new Table();
            this.Controls.Add(ctrlOut);

            // The constructor does all the workflow file reading and XML parsing once, so the
            // per-field calls below only query documents it has already loaded.
            WBFieldPermissions wbFieldPermissions = new WBFieldPermissions(item);

            // Row 0 holds the column headers, and each qualifying field adds one row after it.
            ctrlOut.Rows.Add(new TableRow());

            TableCell currCell = new TableCell();
            currCell.Controls.Add(new LiteralControl("Name"));
            ctrlOut.Rows[0].Cells.Add(currCell);

            currCell = new TableCell();
            currCell.Controls.Add(new LiteralControl("Display"));
            ctrlOut.Rows[0].Cells.Add(currCell);

            currCell = new TableCell();
            currCell.Controls.Add(new LiteralControl("Edit"));
            ctrlOut.Rows[0].Cells.Add(currCell);

            currCell = new TableCell();
            currCell.Controls.Add(new LiteralControl("Value"));
            ctrlOut.Rows[0].Cells.Add(currCell);

                foreach (SPField currentField in item.ContentType.Fields)
                {
                    // Only fields a user could fill in are listed: read-only fields, hidden fields
                    // and fields of type Invalid are skipped.
                    if (!currentField.ReadOnlyField && !currentField.Hidden && currentField.Type != SPFieldType.Invalid)
                    {
                        TableRow currRow = new TableRow();
                        ctrlOut.Rows.Add(currRow);

                        TableCell currCell_1 = new TableCell();
                        currRow.Cells.Add(currCell_1);
                        Label label_1 = new Label();
                        currCell_1.Controls.Add(label_1);
                        // Label.Text is written into the HTML as it stands, so the title and
                        // internal name are encoded first.
                        label_1.Text = HttpUtility.HtmlEncode(currentField.Title + " " + currentField.InternalName);

                        TableCell currCell_2 = new TableCell();
                        currRow.Cells.Add(currCell_2);
                        Label label_2 = new Label();
                        currCell_2.Controls.Add(label_2);
                        // The bool verdict is shown as "True" or "False".
                        label_2.Text = wbFieldPermissions.IsListFieldDisplayAllowed(currentField.InternalName).ToString();

                        TableCell currCell_3 = new TableCell();
                        currRow.Cells.Add(currCell_3);
                        Label label_3 = new Label();
                        currCell_3.Controls.Add(label_3);
                        label_3.Text = wbFieldPermissions.IsListFieldEditAllowed(currentField.InternalName).ToString();

                        TableCell currCell_4 = new TableCell();
                        currRow.Cells.Add(currCell_4);
                        Label label_4 = new Label();
                        currCell_4.Controls.Add(label_4);

                        try
                        {
                            // If the lookup or its ToString throws, for example because the field
                            // has no value, the catch leaves this cell empty and the row still
                            // shows.
                            label_4.Text = HttpUtility.HtmlEncode(item[currentField.InternalName].ToString());
                        }
                        catch
                        { 
                            //nothing
                        }
                    }
                }
        }

        /// <summary>
        /// Evaluates per-field display and edit permissions for one list item, using the WorkBox
        /// state documents stored for the item's workflows and the current user's login and group
        /// names.
        /// </summary>
        public class WBFieldPermissions
        {
            SPListItem _item;
            /// <summary>
            /// Holds one parsed state document for each workflow whose stored file qualified; the
            /// permission checks must pass in all of them.
            /// </summary>
            List<System.Xml.XmlDocument> _xmlDocList;
            /// <summary>
            /// Holds the current user's login name followed by the user's group names, and is built
            /// only when at least one document loaded.
            /// </summary>
            List<string> _names;
            /// <summary>
            /// Is true once at least one state document has loaded; when it is false, both public
            /// checks return true without reading _names.
            /// </summary>
            public readonly bool IsWorkBox;

            public WBFieldPermissions(SPListItem item)
            {                
                _item = item;
                SPWorkflowCollection wfCollection = _item.Workflows;
                _xmlDocList = new List<XmlDocument>();
                // Each workflow instance on the item may contribute at most one state document.
                for (int i = 0; i < wfCollection.Count; i++)
                {
                    SPWorkflow workflow = wfCollection[i];

                    string xmlToParse = string.Empty;
                    try
                    {
                        // The SPSite and SPWeb are opened inside the delegate so that the read
                        // runs with the elevated account's rights; objects taken from SPContext
                        // would keep the user's rights.
                        SPSecurity.RunWithElevatedPrivileges(delegate()
                        {
                            using (SPSite sPSite_Elevated = new SPSite(SPContext.Current.Site.ID))
                            {
                                sPSite_Elevated.AllowUnsafeUpdates = true;
                                using (SPWeb sPWeb_Elevated = sPSite_Elevated.AllWebs[SPContext.Current.Web.ID])
                                {
                                    sPWeb_Elevated.AllowUnsafeUpdates = true;
                                    // The file is found by the workflow's instance GUID in the
                                    // web's WorkBoxWorkflows folder. If it is missing or cannot be
                                    // read, the empty catch below keeps xmlToParse empty and this
                                    // workflow adds no document.
                                    xmlToParse = _getSPFileContent(sPWeb_Elevated.Folders["WorkBoxWorkflows"].Files[workflow.InstanceId.ToString()]);
                                    sPWeb_Elevated.AllowUnsafeUpdates = false;
                                }
                                sPSite_Elevated.AllowUnsafeUpdates = false;
                            }
                            return;
                        });
                    }
                    catch
                    {
                    }


                    // Only content that begins exactly with "WorkBox:" is used; any other text is
                    // ignored.
                    if (!xmlToParse.Equals(string.Empty) && xmlToParse.IndexOf("WorkBox:") == 0)
                    {
                        //cut off the "WorkBox:" prefix before decoding
                        xmlToParse = xmlToParse.Substring(8);
                        // Substring(8) removes the 8 characters of "WorkBox:". The rest is a URL
                        // token whose bytes are decoded as UTF-8, which reverses WBHtmlEncode.
                        xmlToParse = WBHtmlDecode(xmlToParse);

                        XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        // With a null resolver, no external DTDs or entities are fetched while the
                        // XML loads.
                        xmlDoc.XmlResolver = null;
                        try
                        {
                            // Malformed XML throws and is caught, so only documents that parse
                            // reach _xmlDocList.
                            xmlDoc.LoadXml(xmlToParse);
                            _xmlDocList.Add(xmlDoc);
                        }
                        catch
                        { 
                        }                        
                    }
                }
                // Names are collected only when some document loaded, which matches the IsWorkBox
                // guard at the top of both checks.
                if (_xmlDocList.Count > 0)
                {
                    _names = new List<string>();
                    // The login name and group names are what the Allow and Disallow entries are
                    // matched against.
                    _names.Add(SPContext.Current.Web.CurrentUser.LoginName);
                    for (int j = 0; j < SPContext.Current.Web.CurrentUser.Groups.Count; j++)
                        _names.Add(SPContext.Current.Web.CurrentUser.Groups[j].Name);
                    this.IsWorkBox = true;
                }
                else
                {
                    this.IsWorkBox = false;
                }
            }

            /// <summary>
            /// Combines the per-document results with AND. For example, with two documents where
            /// the first allows the field and the second's Disallow holds one of the user's group
            /// names, the loop stops at the second document and returns false.
            /// </summary>
            public bool IsListFieldDisplayAllowed(string internalName)
            {
                if (!this.IsWorkBox)
                    return true;

                bool result = true;
                for(int i=0; i<_xmlDocList.Count; i++)
                {
                    if (!_isListFieldDisplayAllowed(internalName, _xmlDocList[i]))
                    { 
                        result = false;
                        break;
                    }
                }
                return result;
            }
            
            /// <summary>
            /// Uses the same AND combination as IsListFieldDisplayAllowed, but applies the EditForm
            /// rules of each document.
            /// </summary>
            public bool IsListFieldEditAllowed(string internalName)
            {
                if (!this.IsWorkBox)
                    return true;
                
                bool result = true;
                for (int i = 0; i < _xmlDocList.Count; i++)
                {
                    if (!_isListFieldEditAllowed(internalName, _xmlDocList[i]))
                    {
                        result = false;
                        break;
                    }
                }
                return result;
            }

            /// <summary>
            /// A field not listed in the state is allowed. An empty Allow list means everyone;
            /// otherwise a name must be one of its ";"-separated entries. Disallow then overrides a
            /// match the same way. A listed field lacking a DispForm Allow or Disallow node throws.
            /// </summary>
            bool _isListFieldDisplayAllowed(string internalName, XmlDocument xmlDoc)
            {
                bool result = false;
                // The XPath selects the ListField whose Name attribute equals the given internal
                // name.
                XmlNode listFieldNode = xmlDoc.SelectSingleNode("/State/ListFields/ListField[@Name='" + internalName + "']");
                if (listFieldNode != null)
                {
                    string DispForm_Allow = listFieldNode.SelectSingleNode("./DispForm/Allow").InnerText;
                    string DispForm_Disallow = listFieldNode.SelectSingleNode("./DispForm/Disallow").InnerText;

                    if (DispForm_Allow == null || DispForm_Allow.Equals(string.Empty) || DispForm_Allow.Equals(""))
                    {
                        result = true;
                    }
                    else
                    {
                        // For example, with Allow "Editors;Readers" and a user who belongs to
                        // Readers, the match on that group sets result to true and the loop stops.
                        for (int i = 0; i < _names.Count; i++)
                        {
                            if (WorkBoxXMLParser.ContainsWholeName(DispForm_Allow, _names[i]))
                            {
                                result = true;
                                break;
                            }
                        }
                    }

                    // Disallow is checked only after Allow has admitted the user, so it can take
                    // access away but never grant it.
                    if (result && DispForm_Disallow != null && !DispForm_Disallow.Equals(string.Empty) && !DispForm_Disallow.Equals(""))
                    {
                        for (int i = 0; i < _names.Count; i++)
                        {
                            if (WorkBoxXMLParser.ContainsWholeName(DispForm_Disallow, _names[i]))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    result = true;
                }

                return result;
            }

            /// <summary>
            /// Applies the same rules as _isListFieldDisplayAllowed to the EditForm Allow and
            /// Disallow nodes; a listed field that lacks either node throws when InnerText is read.
            /// </summary>
            bool _isListFieldEditAllowed(string internalName, XmlDocument xmlDoc)
            {
                bool result = false;
                XmlNode listFieldNode = xmlDoc.SelectSingleNode("/State/ListFields/ListField[@Name='" + internalName + "']");
                if (listFieldNode != null)
                {
                    string EditForm_Allow = listFieldNode.SelectSingleNode("./EditForm/Allow").InnerText;
                    string EditForm_Disallow = listFieldNode.SelectSingleNode("./EditForm/Disallow").InnerText;

                    if (EditForm_Allow == null || EditForm_Allow.Equals(string.Empty) || EditForm_Allow.Equals(""))
                    {
                        result = true;
                    }
                    else
                    {
                        for (int i = 0; i < _names.Count; i++)
                        {
                            // Returns true as soon as any one of the user's names appears in the
                            // Allow list.
                            if (WorkBoxXMLParser.ContainsWholeName(EditForm_Allow, _names[i]))
                            {
                                result = true;
                                break;
                            }
                        }
                    }

                    // As in the display check, Disallow only narrows an access that Allow already
                    // granted.
                    if (result && EditForm_Disallow != null && !EditForm_Disallow.Equals(string.Empty) && !EditForm_Disallow.Equals(""))
                    {
                        for(int i = 0; i < _names.Count; i++)
                        {
                            if (WorkBoxXMLParser.ContainsWholeName(EditForm_Disallow, _names[i]))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    result = true;
                }

                return result;
            }

            /// <summary>
            /// Reads the whole file into memory and decodes its bytes as UTF-8 text.
            /// </summary>
            string _getSPFileContent(SPFile file)
            {
                byte[] buffer = file.OpenBinary();
                return System.Text.Encoding.UTF8.GetString(buffer);
            }

            /// <summary>
            /// Encodes a string as URL token, uses UTF8 encoding
            /// </summary>
            /// <param name="stringToEncode">string to encode</param>
            public static string WBHtmlEncode(string stringToEncode)
            {
                // UrlTokenEncode produces base64 made safe for URLs, with a trailing digit that
                // gives the padding count in place of '=' characters.
                return HttpServerUtility.UrlTokenEncode(System.Text.Encoding.UTF8.GetBytes(stringToEncode));
            }
            /// <summary>
            /// Decodes a URL token string, uses UTF8 encoding    
            /// </summary>
            /// <param name="stringToDecode">string to decode</param>
            public static string WBHtmlDecode(string stringToDecode)
            {
                // WBHtmlDecode(WBHtmlEncode(s)) returns s; the constructor applies this decode to
                // each stored payload after removing its prefix.
                return System.Text.Encoding.UTF8.GetString(HttpServerUtility.UrlTokenDecode(stringToDecode));
            }
        }

    }
}
