/*
 * Hosts a Silverlight workflow designer on a SharePoint page. OnLoad makes sure a ScriptManager
 * exists, adding one to phDesigner if the page has none, and CreateChildControls adds a
 * Silverlight control that loads WBDesignerProto4.xap from the current web's _layouts path.
 * FindWorkBoxDefinitionsList and FindWorkBoxWorkflowFolder locate a WorkBox workflow's folder by
 * the BaseID in its config file.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.WebControls;
using System;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.SilverlightControls;
using System.Web.UI.WebControls;
using System.Xml;

namespace Sysabex.WorkBoxTest.Pages
{
    public class WorkBoxTestEditWorkflow : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected PlaceHolder phDesigner;

        Guid WorkflowID;
        ScriptManager MainScriptManager;
        Silverlight silverlightControl;

        /// <summary>
        /// Returns the ID of the first list built on the NoCodeWorkflows template whose title is
        /// exactly "WorkBoxWorkflows", or Guid.Empty if there is none.
        /// </summary>
        Guid FindWorkBoxDefinitionsList()
        {
            Guid ListID = Guid.Empty;
            SPWeb site = SPControl.GetContextWeb(Context);

            foreach (SPList LocalList in site.Lists)
            {
                if (LocalList.BaseTemplate == SPListTemplateType.NoCodeWorkflows && LocalList.Title == "WorkBoxWorkflows")
                {
                    ListID = LocalList.ID;
                    break;
                }
            }

            return ListID;
        }

        /// <summary>
        /// Searches the root subfolders of that list for one whose "&lt;name&gt;.xoml.wfconfig.xml"
        /// has a WorkflowConfig/Template BaseID equal to linkedWorkflowId, returning the first
        /// match or null.
        /// </summary>
        SPFolder FindWorkBoxWorkflowFolder(System.Guid linkedWorkflowId)
        {
            System.Guid litsId = FindWorkBoxDefinitionsList();
            SPWeb web = SPContext.Current.Web;

            SPFolder returnFolder = null;

            SPFolder workflows = web.Lists[litsId].RootFolder;

            SPFolder workflow = null;
            SPFile xamlFile;

            for (int i = 0; i < workflows.SubFolders.Count; i++)
            {
                workflow = workflows.SubFolders[i];
                xamlFile = null;

                try
                {
                    xamlFile = workflow.Files[workflow.Name + ".xoml.wfconfig.xml"];
                }
                catch (Exception) { }
                if (xamlFile != null)
                {
                    string workflowXml = ReadSPFile(xamlFile);
                    XmlDocument wf = new XmlDocument();
                    wf.LoadXml(workflowXml);
                    // Unlike the lookup of the config file, a missing Template node, a missing
                    // BaseID attribute or an invalid GUID is not caught and ends the search with
                    // an exception.
                    Guid linkedWF = new Guid(wf.SelectSingleNode("WorkflowConfig/Template").Attributes["BaseID"].Value);

                    if (linkedWF == linkedWorkflowId)
                    {
                        returnFolder = workflow;
                        break;
                    }
                }
            }

            return returnFolder;
        }

        string ReadSPFile(SPFile file)
        {
            byte[] data = file.OpenBinary();

            return Encoding.UTF8.GetString(data);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Получаем текущий MainScriptManager
            MainScriptManager = ScriptManager.GetCurrent(Page);
            // The Silverlight control needs a ScriptManager on the page; reusing an existing one
            // avoids adding a second instance, which ASP.NET AJAX does not allow.
            if (MainScriptManager == null)
            {
                MainScriptManager = new ScriptManager();
                MainScriptManager.ID="ScriptManager1";
                //Добавляем MainScriptManager как дочернюю компоненту к данной
                this.phDesigner.Controls.Add(MainScriptManager);
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            xapUrl = SPContext.Current.Web.Url;
            xapUrl += "/_layouts/WBDesignerProto4.xap";

            if (!string.IsNullOrEmpty(xapUrl))
            {
                // The control is windowless with a transparent background and fills 100% of
                // phDesigner's width and height; the minimum Silverlight runtime version is set
                // explicitly.
                silverlightControl = new Silverlight();
                silverlightControl.MinimumVersion = "2.0.30923.0";
                silverlightControl.BackColor = Color.Transparent;
                silverlightControl.PluginBackground = Color.Transparent;
                silverlightControl.SplashScreenSource = "aaa.xaml";
                silverlightControl.Windowless = true;
                silverlightControl.ID = "Xaml1";
                silverlightControl.Source = xapUrl;
                silverlightControl.Width = Unit.Percentage(100);
                silverlightControl.Height = Unit.Percentage(100);
                this.phDesigner.Controls.Add(silverlightControl);
            }
        }

        private string xapUrl = string.Empty;
    }
}
