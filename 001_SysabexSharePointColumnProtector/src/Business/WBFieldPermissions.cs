/*
 * Decides whether the current user may display or edit a list item's columns, using state
 * documents kept per workflow. For each workflow on the item, the constructor reads a file named
 * after the workflow's instance id from the "WorkBoxWorkflows" folder. Content starting with
 * "WorkBox:" is stripped of that prefix, URL-token decoded and parsed as XML. Unreadable or
 * unparsable files are silently skipped. When at least one document loads, the constructor records
 * the user's login and group names and sets IsWorkBox. Each public check then requires every
 * document to allow the column. Without documents, everything is allowed.
 */
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Text;
using System.Web;
namespace Sysabex.SharePointColumnProtector.Business
{
    public class WBFieldPermissions
    {
        /// <summary>
        /// The item is stored but not read again after construction.
        /// </summary>
        SPListItem item;
        List<XmlDocument> xmlDocs;
        List<string> currentUser;
        public readonly bool IsWorkBox;

        public WBFieldPermissions(SPListItem item)
        {
            
            this.item = item;
            SPWorkflowCollection workflows = item.Workflows;
            xmlDocs = new List<XmlDocument>();
            for (int i = 0; i < workflows.Count; i++)
            {
                SPWorkflow workflow = workflows[i];
                string xmlToParse = String.Empty;
                
                try
                {
                    // The elevated delegate opens fresh SPSite and SPWeb objects from the context
                    // ids, because objects taken from SPContext keep the calling user's rights.
                    // The using blocks dispose both.
                    SPSecurity.RunWithElevatedPrivileges(delegate()
                    {
                        using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                        {
                            site.AllowUnsafeUpdates = true;
                            using (SPWeb web = site.AllWebs[SPContext.Current.Web.ID])
                            {
                                web.AllowUnsafeUpdates = true;
                                // Each state file is named with the workflow instance GUID string.
                                xmlToParse = WBGetFileAsString(web.Folders["WorkBoxWorkflows"].Files[workflow.InstanceId.ToString()]);
                                web.AllowUnsafeUpdates = false;
                            }
                            site.AllowUnsafeUpdates = false;
                        }
                    });
                }
                catch
                {
                }

                // IndexOf being 0 means the text starts with the prefix, and 8 is the length of
                // "WorkBox:".
                if (!xmlToParse.Equals(String.Empty) && xmlToParse.IndexOf("WorkBox:") == 0)
                {
                    xmlToParse = xmlToParse.Substring(8);
                    // The remainder is URL-token base64 text decoded to UTF-8, the counterpart of
                    // WBHtmlEncode.
                    xmlToParse = WBHtmlDecode(xmlToParse);
                    XmlDocument xDoc = new XmlDocument();
                    try
                    {
                        xDoc.LoadXml(xmlToParse);
                        xmlDocs.Add(xDoc);
                    }
                    catch
                    {
                    }
                }
            }
            // currentUser is filled only here. The private checks run only when IsWorkBox is true,
            // so the list exists whenever they use it.
            if (xmlDocs.Count > 0)
            {
                currentUser = new List<string>();
                currentUser.Add(SPContext.Current.Web.CurrentUser.LoginName);
                for (int i = 0; i < SPContext.Current.Web.CurrentUser.Groups.Count; i++)
                {
                    currentUser.Add(SPContext.Current.Web.CurrentUser.Groups[i].Name);
                }
                IsWorkBox = true;
            }
            else
            {
                IsWorkBox = false;
            }

        }

        /// <summary>
        /// The result is an AND across documents. For example, if the first workflow's document
        /// allows the column but the second lists one of the user's groups under Disallow, the
        /// result is false.
        /// </summary>
        public bool IsListFieldDisplayAllowed(string internalName)
        {
            if (!IsWorkBox)
                return true;
            bool allowed = true;
            for (int i = 0; i < xmlDocs.Count; i++)
            {
                if (!IsListFieldDisplayAllowed(internalName, xmlDocs[i]))
                {
                    allowed = false;
                    break;
                }
            }
            return allowed;
        }

        public bool IsListFieldEditAllowed(string internalName)
        {
            if (!IsWorkBox)
                return true;
            bool allowed = true;
            for (int i = 0; i < xmlDocs.Count; i++)
            {
                if (!IsListFieldEditAllowed(internalName, xmlDocs[i]))
                {
                    allowed = false;
                    break;
                }
            }
            return allowed;
        }

        /// <summary>
        /// A column with no ListField entry is allowed. An empty Allow list allows everyone;
        /// otherwise one whole-name match of a login or group name allows. Disallow is checked
        /// afterwards and wins over Allow.
        /// </summary>
        private bool IsListFieldDisplayAllowed(string internalName, XmlDocument xDoc)
        {
            bool allow = false;
            // When the ListField node exists, both DispForm/Allow and DispForm/Disallow must exist
            // under it. Otherwise SelectSingleNode returns null and reading InnerText throws.
            XmlNode xNode = xDoc.SelectSingleNode("/State/ListFields/ListField[@Name='" + internalName + "']");
            if (xNode != null)
            {
                string allowString = xNode.SelectSingleNode("./DispForm/Allow").InnerText;
                string disAllowString = xNode.SelectSingleNode("./DispForm/Disallow").InnerText;
                if (allowString == null || allowString.Equals(String.Empty) || allowString.Equals(""))
                {
                    allow = true;
                }
                else
                {
                    for (int i = 0; i < currentUser.Count; i++)
                    {
                        // Only a whole name matches; for example "Sales" does not match inside
                        // "Sales Managers".
                        if (ContainsWholeName(allowString, currentUser[i]))
                        {
                            allow = true;
                            break;
                        }
                    }
                }
                // Disallow is consulted only once Allow has granted access. For example, with
                // Allow empty and Disallow "Readers", a member of Readers is refused.
                if (allow && disAllowString != null && !disAllowString.Equals(String.Empty) && !disAllowString.Equals(""))
                {
                    for (int i = 0; i < currentUser.Count; i++)
                    {
                        if (ContainsWholeName(disAllowString, currentUser[i]))
                        {
                            allow = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                allow = true;
            }
            return allow;
        }

        /// <summary>
        /// This mirrors the display check but reads the EditForm nodes.
        /// </summary>
        private bool IsListFieldEditAllowed(string internalName, XmlDocument xDoc)
        {
            bool allow = false;
            XmlNode xNode = xDoc.SelectSingleNode("/State/ListFields/ListField[@Name='" + internalName + "']");
            if (xNode != null)
            {
                string allowString = xNode.SelectSingleNode("./EditForm/Allow").InnerText;
                string disAllowString = xNode.SelectSingleNode("./EditForm/Disallow").InnerText;
                if (allowString == null || allowString.Equals(String.Empty) || allowString.Equals(""))
                {
                    allow = true;
                }
                else
                {
                    for (int i = 0; i < currentUser.Count; i++)
                    {
                        if (ContainsWholeName(allowString, currentUser[i]))
                        {
                            allow = true;
                            break;
                        }
                    }
                }
                if (allow && disAllowString != null && !disAllowString.Equals(String.Empty) && !disAllowString.Equals(""))
                {
                    for (int i = 0; i < currentUser.Count; i++)
                    {
                        if (ContainsWholeName(disAllowString, currentUser[i]))
                        {
                            allow = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                allow = true;
            }
            return allow;
        }

        /// <summary>
        /// The Allow and Disallow lists hold names joined by ";", as the workflow converter writes them.
        /// </summary>
        private static bool ContainsWholeName(string list, string name)
        {
            // The match is exact and case-sensitive. For example, "Sales;HR" matches "HR", but
            // "Sales Managers" does not match "Sales". Empty segments from ";;" never equal a
            // non-empty name.
            return Array.IndexOf(list.Split(';'), name) > -1;
        }

        private string WBGetFileAsString(SPFile inputFile)
        {
            // The whole file is loaded into memory and decoded as UTF-8.
            Byte[] byteData = inputFile.OpenBinary();
            return Encoding.UTF8.GetString(byteData);
        }

        public static string WBHtmlEncode(string stringToEncode)
        {
            // UrlTokenEncode produces base64 using URL-safe characters, with the padding count
            // appended as a digit.
            return HttpServerUtility.UrlTokenEncode(Encoding.UTF8.GetBytes(stringToEncode));
        }
        public static string WBHtmlDecode(string stringToDecode)
        {
            return Encoding.UTF8.GetString(HttpServerUtility.UrlTokenDecode(stringToDecode));
        }
    }
}
