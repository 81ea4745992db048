/*
 * Wraps every call the designer makes to its SOAP web service and turns the XML replies into
 * designer objects delivered through static events. Each public request method builds a fresh
 * BasicHttpBinding and client against an address worked out once in the static constructor,
 * subscribes a private completion handler and starts the asynchronous call. The handler reads the
 * reply and hands its text to a Parse...XML method, which raises the matching event; if anything
 * fails, the handler shows an error dialog instead. Saving and associating share state:
 * AssociateWorkflow sets _doAssociation and saves first, and only a save reply starting with "ok"
 * starts the association call. Requests that address a single workflow send the id read from the
 * page query string.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using WBDesignerProto4.WorkBoxWebService;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    // This class executes actions against web services
    public class WBWebServiceClient
    {
        // Fields
        private static string _webServiceAddress = "http://designer-host.example/_layouts/Service1.asmx";
        /// <summary>
        /// Identifier sent with save, load, association and property requests. It is set once by
        /// the static constructor, and every method that reads it refuses to call the service when
        /// it is empty.
        /// </summary>
        private static string _baseID = "";
        /// <summary>
        /// Cleared only by SaveWorkflow when it is asked not to show its own progress dialog. The
        /// save completion then leaves the message already on screen (the associating one) in
        /// place, and sets this flag back to true afterwards.
        /// </summary>
        private static bool _hideInformationWhenCompleted = true;

        // Properties
        public static WBTreeLeafControl ListeningTreeLeafControl { get; set; }
        /// <summary>
        /// Holders for the tree controls waiting on lookup replies. Within this class the leaf
        /// control is only ever set to null: here at start-up and again when a lookup reply fails
        /// to parse.
        /// </summary>
        public static WBTreeControl ListeningTreeControl { get; set; }

        // Events
        public static event EventHandler<WBWebResponse_GetActorsEventArgs> RetrievedActors;
        /// <summary>
        /// Every event here is static and raised with a null sender from a parse method after the
        /// whole reply has been read, so subscribers only see replies that parsed to the end.
        /// </summary>
        public static event EventHandler<WBWebResponse_GetFieldsEventArgs> RetrievedFields;
        public static event EventHandler<WBWebResponse_GetActivitiesEventArgs> RetrievedActivities;
        /// <summary>
        /// Unlike the other events, this one is raised by the load completion handler itself, even
        /// when reading the reply failed; in that case it carries an empty string.
        /// </summary>
        public static event EventHandler<WBWebResponse_LoadWorkflowEventArgs> WorkflowXAMLDescription;
        public static event EventHandler<WBWebResponse_GetWorkflowPropertiesEventArgs> RetrievedWorkflowProperties;
        public static event EventHandler<WBWebResponse_LookupNodesRetrievedEventArgs> RetrievedLookupChildNodes;
        /// <summary>
        /// Raised only from the static constructor, when no base id is available.
        /// </summary>
        public static event EventHandler<WBInternalErrorEventArgs> InternalError;

        //###################################################

        // Class constructor
        static WBWebServiceClient()
        {            
            // Set up the web service address
            if (HtmlPage.Document.DocumentUri.ToString().Contains("_layouts"))
            {
                // The static constructor runs once, before the first use of any member of this
                // class. When the hosting page is served from a _layouts path, the service is
                // addressed beside it: for example .../_layouts/Page.aspx is cut after its last
                // slash and becomes .../_layouts/Service1.asmx.
                _webServiceAddress = HtmlPage.Document.DocumentUri.ToString();
                _webServiceAddress = _webServiceAddress.Substring(0, _webServiceAddress.LastIndexOf("/") + 1);
                _webServiceAddress += "Service1.asmx";
            }
            else
            {
                // Any other hosting page uses the fixed address.
                _webServiceAddress = "http://designer-host.example/_layouts/Service1.asmx";
            }

            // Get _baseID from the query string
            _baseID = GetBaseID();
            // GetBaseID returns its fallback constant when the key is missing or reading fails.
            // This branch is therefore reached only when the query string holds baseID with an
            // empty value.
            if (_baseID == string.Empty)
            {
                // Shows the error, then disables the whole root page and shows the designer's
                // mask, so no editing can start without an id.
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.NoBaseIDError, false);
                EventHandler<WBInternalErrorEventArgs> handler = InternalError;
                if (handler != null)
                {
                    // The handler is copied to a local before the null check, so the subscriber
                    // list cannot change between the check and the call.
                    handler(null, new WBInternalErrorEventArgs(WBDesignerErrorType.InitializationCriticalError));
                }
                ((Page)Application.Current.RootVisual).IsEnabled = false;
                WBObjectManager.wbDesigner.DisabledMask.Visibility = Visibility.Visible;
            }

            // Reset the current designer listening tree control
            ListeningTreeLeafControl = null;
        }

        // Get the SecurableObject ID from the page address
        public static string GetBaseID()
        {
            // Any failure while reading the query string is swallowed and treated like a missing
            // key.
            try
            {
                if (HtmlPage.Document.QueryString.Keys.Contains("baseID"))
                {
                    // Returned as it is; an empty value here is what the static constructor treats
                    // as a missing id.
                    return HtmlPage.Document.QueryString["baseID"];
                }
            }
            catch (Exception) { ;}
            
            // Fallback id used whenever the page gives none, so requests still go out with this
            // value rather than stopping.
            return "70e0fa14-4aa7-4c9c-9368-a9cc6cdd6f01";
        }

        //###################################################

        // Set the binding attributes for all of the operations.
        private static void SetBindingAttributes(BasicHttpBinding binding)
        {
            // Configure HTTP binding to the largest possible timeout (10 min) and buffer size (Int 32 maximum value)
            binding.OpenTimeout = new TimeSpan(0, 10, 0);
            // Each request method calls this on its own new binding. All four timeouts are ten
            // minutes (0 hours, 10 minutes, 0 seconds).
            binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            binding.SendTimeout = new TimeSpan(0, 10, 0);
            binding.CloseTimeout = new TimeSpan(0, 10, 0);
            // Both size limits are int.MaxValue (2147483647 bytes), so large workflow XAML or
            // lookup lists are not cut off by the library's smaller default limits.
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = 2147483647;
        }

        // Retreive the activities from the web service
        public static void GetActivities()
        {
            // Set the binding attributes
            BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
            // The activity catalogue request does not depend on the base id and makes no empty-id
            // check.
            SetBindingAttributes(service1SoapBinding);

            // Set the web service address
            EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

            // declare service
            Service1SoapClient service = new Service1SoapClient(service1SoapBinding, webServiceAddress);

            // subscribe 
            service.GetActivitiesCompleted += new EventHandler<GetActivitiesCompletedEventArgs>(c_GetActivitiesCompleted);

            // execute
            try
            {
                // Only exceptions thrown while starting the call are caught here. Failures of the
                // call itself arrive in c_GetActivitiesCompleted through e.Error.
                service.GetActivitiesAsync("NothingImportant");
            }
            catch (Exception ex)
            {
                // The dialog combines the localized message with the exception text.
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetActivitiesError + ": " + ex.Message);
            }
        }

        // Save the current xaml into WSS
        public static void SaveWorkflow(string xamlString, bool displayDialogWindow)
        {
            // Check the _baseID attribute
            if (_baseID != string.Empty)
            {
                // With a dialog requested, a saving message is shown and later hidden by the
                // completion handler. Without one, the hide flag is cleared, so the message
                // already on screen (such as the associating message from AssociateWorkflow) is
                // kept.
                if (displayDialogWindow)
                {
                    WBWorkflowActionsDialogWindows.ShowInformation(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowSaving);
                }
                else
                {
                    // The completion handler restores this flag to true, so it affects only this
                    // one save.
                    _hideInformationWhenCompleted = false;
                }

                // Set the binding attributes
                BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
                SetBindingAttributes(service1SoapBinding);

                // Set the web service address
                EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

                // Create a WB Web Service object
                Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

                // Subscribe for the web service response
                workboxService.SaveWorkflowCompleted += new EventHandler<SaveWorkflowCompletedEventArgs>(WorkboxService_SaveWorkflowCompleted);

                // Execute the web service action process
                try
                {
                    // Sends the base id together with the full XAML text.
                    // WorkboxService_SaveWorkflowCompleted judges the reply.
                    workboxService.SaveWorkflowAsync(_baseID, xamlString);
                }
                catch (Exception ex)
                {
                    // If starting the call throws, the completion handler never runs.
                    // _hideInformationWhenCompleted and _doAssociation then keep whatever values
                    // were set before.
                    WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowSavingError + ": " + ex.Message);
                }
            }
            else
            {
                // Reached only with an empty base id; nothing is sent.
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowSavingError + ".");
            }
        }

        // Process the response from the web service
        private static void WorkboxService_SaveWorkflowCompleted(object sender, SaveWorkflowCompletedEventArgs e)
        {            

            // Hide progress message in all cases
            if (_hideInformationWhenCompleted)
            {
                // Skipped when the save was started without its own dialog, so an associating
                // message stays up until the association reply hides it.
                WBWorkflowActionsDialogWindows.HideInformation();
            }

            // Check the workflow saving result
            string result = (e.Error == null) ? e.Result.ToString() : e.Error.Message;

            // A reply counts as success only if it starts with "ok" in any letter case. "OK saved"
            // passes, while "Saved ok" has the text at position 6 and is reported as an error
            // showing the reply text. When e.Error is set, its message is shown instead and
            // e.Result is never read.
            if (e.Error != null || result.ToLower().IndexOf("ok") != 0)
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowSavingError + ": " + result);
            }
            else
            {
                // ProceedAssociation is called only from here, so this class starts an association
                // only after a save reply that counted as success.
                if (_doAssociation)
                {
                    ProceedAssociation();
                }
            }

            // Reset the association flag
            _doAssociation = false;

            // Both flags are reset after every completed save, so the next save starts out hiding
            // its dialog and not associating.
            _hideInformationWhenCompleted = true;
        }

        // Association flag
        private static bool _doAssociation = false;

        // Associate the workflow
        public static void AssociateWorkflow()
        {
            // Check the _baseID attribute
            if (_baseID != string.Empty)
            {
                // The associating message shown here stays visible through the save, because the
                // save below is started without its own dialog. The association reply handler
                // hides it.
                WBWorkflowActionsDialogWindows.ShowInformation(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociating);

                // Get the current XAML
                string xamlString = WBObjectManager.SaveXAML();

                // set the association flag
                _doAssociation = true;

                // When WBObjectManager.SaveXAML returns an empty string, nothing is sent.
                // _doAssociation then stays true, so the next completed save by any caller goes on
                // to associate.
                if (xamlString != "")
                {
                    // Save the current workflow
                    SaveWorkflow(xamlString, false);
                }
            }
            else
            {
                // Without a base id, neither the save nor the association is attempted.
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingError + ".");
            }
        }

        // Proceed the association
        private static void ProceedAssociation()
        {
            // Check the _baseID attribute
            if (_baseID != string.Empty)
            {
                WBWorkflowActionsDialogWindows.ShowInformation(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociating);

                // Set the binding attributes
                BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
                SetBindingAttributes(service1SoapBinding);

                // Set the web service address
                EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

                // Create a WB Web Service object
                Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

                // Subscribe for the web service response
                workboxService.AssociateWorkflowCompleted += new EventHandler<AssociateWorkflowCompletedEventArgs>(WorkboxService_AssociateWorkflowCompleted);

                // Execute the web service action process
                try
                {
                    // Only the base id is sent; the XAML was delivered by the save that came just
                    // before.
                    workboxService.AssociateWorkflowAsync(_baseID);
                }
                catch (Exception ex)
                {
                    WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingError + ": " + ex.Message);
                }
            }
            else
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingError + ".");
            }

            // Reset the association flag
            _doAssociation = false;
        }

        // Process the association results
        private static void WorkboxService_AssociateWorkflowCompleted(object sender, AssociateWorkflowCompletedEventArgs e)
        {
            // Hide progress message in all cases
            WBWorkflowActionsDialogWindows.HideInformation();
            
            // Reading e.Result when the call failed throws, because the generated completed-event
            // arguments rethrow the call's error. The catch then reports e.Error's message.
            try
            {
                // Replies starting with "error" (any case) are shown with their full text, and
                // replies starting with "ok" give a success message. Any other reply only hides
                // the progress message.
                if (e.Result.ToLower().IndexOf("error") == 0)
                {
                    WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingError + ".\nResult:  " + e.Result.ToString());
                }
                else if (e.Result.ToLower().IndexOf("ok") == 0)
                {
                    WBWorkflowActionsDialogWindows.ShowSuccess(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingSuccess);
                }
            }
            catch (Exception)
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingError + ".\nError message:  " + e.Error.Message);
            }
        }

        // Load a selected workflow
        public static void LoadWorkflow(bool displayDialogWindow)
        {
            // Check the _baseID attribute
            if (_baseID != string.Empty)
            {
                // Unlike SaveWorkflow, declining the dialog here does not touch
                // _hideInformationWhenCompleted; the completion handler always calls
                // HideInformation.
                if(displayDialogWindow)
                {
                    WBWorkflowActionsDialogWindows.ShowInformation(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoading);
                }

                // Set the binding attributes
                BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
                SetBindingAttributes(service1SoapBinding);

                // Set the web service address
                EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

                // Create a WB Web Service object
                Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

                // Subscribe for the web service response
                workboxService.LoadWorkflowCompleted += new EventHandler<LoadWorkflowCompletedEventArgs>(WorkboxService_LoadWorkflowCompleted);

                // Execute the web service action process
                try
                {
                    // The reply text is passed on unparsed through WorkflowXAMLDescription.
                    workboxService.LoadWorkflowAsync(_baseID);
                }
                catch (Exception ex)
                {
                    WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoadingError + " " + ex.Message);
                }
            }
            else
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoadingError);
            }
        }

        // Process the response from the web service
        private static void WorkboxService_LoadWorkflowCompleted(object sender, LoadWorkflowCompletedEventArgs e)
        {
            // Hide the progress message
            WBWorkflowActionsDialogWindows.HideInformation();

            // Temporary variable
            string xmlString = "";

            // Process all the information obtained
            try
            {
                // Both branches yield the reply text, and an empty reply simply stays empty. If
                // the call failed, reading e.Result throws and xmlString stays empty.
                if (e.Result.ToString() == "")
                {
                    xmlString = string.Empty;
                }
                else
                {
                    xmlString = e.Result.ToString();
                }
            }
            catch (Exception ex)
            {
                // The error dialog gets a short message plus details. Each detail is added in its
                // own try because e.Result throws again when the call failed, which would
                // otherwise abort building the details; in that case only the e.Error line
                // appears.
                string msg = WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParsingError + " \n" + ex.Message;
                string details = "\n";
                try
                {
                    if (e.Result != null) details = details + "\nWeb Service Result: " + e.Result;
                }
                catch { }

                try
                {
                    if (e.Error != null) details = details + "\nWeb Service Error: " + e.Error;
                }
                catch { }
                
                WBWorkflowActionsDialogWindows.ShowError(msg, details);
            }

            // Check if save complete event subscribed
            if (WorkflowXAMLDescription != null)
            {
                // Raised whether or not reading succeeded, so subscribers must cope with an empty
                // string after a failed load.
                WorkflowXAMLDescription(null, new WBWebResponse_LoadWorkflowEventArgs(xmlString));
            }            
        }

        // Process the response from the web service after getting activities
        private static void c_GetActivitiesCompleted(object sender, GetActivitiesCompletedEventArgs e)
        {
            try
            {
                // An empty reply is ignored: no parse happens and RetrievedActivities is not
                // raised. A failed call makes e.Result throw here, and control lands in the catch.
                if (e != null && e.Result != "" && e.Result != string.Empty)
                {
                    ParseActivitiesXML(e.Result);
                }
            }
            catch (Exception ex)
            {
                // Also catches XML errors from ParseActivitiesXML. By then, activity types closed
                // before the bad node are already in WBObjectManager.wbActivityTypeCollection, and
                // RetrievedActivities is not raised.
                string msg = WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseActivitiesError + " \n" + ex.Message;
                string details = "\n";
                try
                {
                    // When the call failed, this read throws again and the empty catch skips the
                    // line, so only the service error is listed.
                    if (e.Result != null) details = details + "\nWeb Service Result: " + e.Result;
                }
                catch { }

                try
                {
                    if (e.Error != null) details = details + "\nWeb Service Error: " + e.Error;
                }
                catch { }
                
                WBWorkflowActionsDialogWindows.ShowError(msg, details);
            }
        }

        // Retrieve workflow properties
        public static void GetWorkflowProperties()
        {
            // Check the _baseID attribute
            if (_baseID != string.Empty)
            {
                // Set the binding attributes
                BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
                SetBindingAttributes(service1SoapBinding);

                // Set the web service address
                EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

                // Create a WB Web Service object
                Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

                // Subscribe for the web service response
                workboxService.GetWorkflowParametersCompleted += new EventHandler<GetWorkflowParametersCompletedEventArgs>(WorkBoxService_GetWorkflowPropertiesCompleted);

                // Execute the web service action process
                try
                {
                    // WorkBoxService_GetWorkflowPropertiesCompleted handles the reply and raises
                    // RetrievedWorkflowProperties through ParseWorkflowPropertiesXML.
                    workboxService.GetWorkflowParametersAsync(_baseID);
                }
                catch (Exception ex)
                {
                    WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetPropertiesError + " " + ex.Message);
                }
            }
            else
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetPropertiesError);
            }
        }

        // Process the response from the web service
        private static void WorkBoxService_GetWorkflowPropertiesCompleted(object sender, GetWorkflowParametersCompletedEventArgs e)
        {
            // Temporary variable
            string xmlString = "";

            // Process all the information obtained
            try
            {
                if (e.Result.ToString() == "")
                {
                    xmlString = string.Empty;
                }
                else
                {
                    xmlString = e.Result.ToString();
                }

                // An empty reply still reaches the parser, which fills in the default workflow
                // name instead of reading XML.
                ParseWorkflowPropertiesXML(xmlString);
            }
            catch (Exception ex)
            {
                // Covers both a failed call (e.Result throws) and malformed XML; in either case
                // RetrievedWorkflowProperties is not raised.
                string msg = WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParsePropertiesError + " \n" + ex.Message;
                string details = "\n";
                try
                {
                    if (e.Result != null) details = details + "\nWeb Service Result: " + e.Result;
                }
                catch { }

                try
                {
                    if (e.Error != null) details = details + "\nWeb Service Error: " + e.Error;
                }
                catch { }
                
                WBWorkflowActionsDialogWindows.ShowError(msg, details);
            }
        }

        // Get the lookup children nodes
        public static void GetLookupChildrenNodes(string path)
        {
            // Set the binding attributes
            BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
            SetBindingAttributes(service1SoapBinding);

            // Set the web service address
            EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

            // Create a WB Web Service object
            Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

            // Subscribe for the web service response
            workboxService.GetLookupNodeChildrenCompleted += new EventHandler<GetLookupNodeChildrenCompletedEventArgs>(WorkboxService_GetLookupNodeChildrenCompleted);

            // Execute the web service action process
            try
            {
                // The list id is read from WBWorkflowManager.WorkflowProperties at the moment of
                // the call, so it carries whatever properties that manager holds then. No base-id
                // check is made.
                workboxService.GetLookupNodeChildrenAsync(path, WBWorkflowManager.WorkflowProperties.ListID);
            }
            catch (Exception)
            {
                // Unlike most request methods, this one does not show the exception text.
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetLookupNodesError);
            }
        }

        // Process the response from the web service
        private static void WorkboxService_GetLookupNodeChildrenCompleted(object sender, GetLookupNodeChildrenCompletedEventArgs e)
        {
            // Temporary variable
            string xmlString = "";

            // Process all the information obtained
            try
            {
                if (e.Result.ToString() == "")
                {
                    xmlString = string.Empty;
                }
                else
                {
                    xmlString = e.Result.ToString();
                }

                // An empty reply makes XmlReader fail with a missing root element. It therefore
                // lands in the catch rather than producing an empty node list.
                ParseTreeNodesXML(xmlString);
            }
            catch (Exception)
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseLookupNodesError);
                // The listening leaf control is cleared only on failure; a successful parse leaves
                // it as it was.
                ListeningTreeLeafControl = null;
            }
        }

        // Parse the activities xml and add it to the activities collection
        public static void ParseActivitiesXML(string xmlToParse)
        {
            // Xml parser
            XmlReader reader = XmlReader.Create(new System.IO.StringReader(xmlToParse));

            // Define activity atrributes (compulsory)
            string activityName = string.Empty;
            // The reader walks the XML once as a stream and carries the current activity,
            // parameter and option list in these locals between nodes. An Activity tag opens an
            // activity, Parameter tags add to it, ValueOption tags collect options, and closing
            // tags commit them.
            string activityNamespace = string.Empty;
            string activityTitle = string.Empty;
            string activityDescription = string.Empty;

            // Define collection of parameters that activity owns
            List<WBActivityTypeParameter> activityParameterCollection = new List<WBActivityTypeParameter>();

            // Define activity temporary parameter
            WBActivityTypeParameter tempParameter = new WBActivityTypeParameter();

            // Define parameter attributes
            string parameterName = "";
            string parameterTitle = "";
            string parameterValue = "";
            string parameterDescription = "";
            string parameterType = "";
            string parameterStringLines = "";
            string parameterRootPath = "";
            string parameterAllowChildrenTypes = "";
            string parameterSelectableTypes = "";
            string parameterParametersToEraseAfterChange = "";

            // Defaults used when a Parameter has no Direction or DataType attribute.
            WBActivityParameterDirection parameterDirection = WBActivityParameterDirection.None;
            WBActivityParameterDataType parameterDataType = WBActivityParameterDataType.ManyLookups;

            // Define the parameter ValueOption collection
            List<DictionaryEntry> parameterValueOptionCollection = new List<DictionaryEntry>();
            

            // Create new Activity group
            while (reader.Read())
            {
                // Only start and end tags matter; text, whitespace and comments fall through the
                // switch.
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.
                        // Starting an activity replaces the parameter list with a new one.
                        // Parameters of the previous activity, already handed to its
                        // WBActivityType, are therefore not affected.
                        if (reader.Name.Equals("Activity"))
                        {
                            // Get the activity attributes values
                            activityName = reader.GetAttribute("Name");
                            activityNamespace = reader.GetAttribute("NamespaceName");
                            activityTitle = reader.GetAttribute("Title");
                            activityDescription = reader.GetAttribute("Description");

                            // Clear the parameter collection
                            activityParameterCollection = new List<WBActivityTypeParameter>();
                        }

                        // Each Parameter element produces a new object that is added straight
                        // away. Later ValueOptions reach it through tempParameter, which keeps
                        // pointing at the most recent parameter.
                        if (reader.Name.Equals("Parameter"))
                        {
                            // Create new temporary parameter
                            tempParameter = new WBActivityTypeParameter();

                            // Reset the parameter attributes values
                            parameterName = "";
                            parameterTitle = "";
                            parameterValue = "";
                            parameterDescription = "";
                            parameterType = "";
                            parameterStringLines = "";
                            parameterRootPath = "";
                            parameterAllowChildrenTypes = "";
                            parameterSelectableTypes = "";
                            parameterParametersToEraseAfterChange = "";
                            
                            parameterDirection = WBActivityParameterDirection.None;
                            parameterDataType = WBActivityParameterDataType.ManyLookups;

                            // Options start empty for each parameter. Only ValueOption elements
                            // read after this Parameter are collected, up to the next Parameter.
                            parameterValueOptionCollection = new List<DictionaryEntry>();

                            // Get the parameter attributes vaues
                            parameterName = reader.GetAttribute("Name");
                            parameterTitle = reader.GetAttribute("Title");
                            parameterValue = reader.GetAttribute("Value");
                            parameterDescription = reader.GetAttribute("Description");
                            parameterType = reader.GetAttribute("Type");
                            parameterStringLines = reader.GetAttribute("StringLines");
                            parameterRootPath = reader.GetAttribute("RootPath");
                            parameterAllowChildrenTypes = reader.GetAttribute("AllowChildrenTypes");
                            parameterSelectableTypes = reader.GetAttribute("SelectableTypes");
                            parameterParametersToEraseAfterChange = reader.GetAttribute("ParametersToEraseAfterChange");

                            // WBHelper.TypeFromString converts the Direction and DataType text;
                            // missing attributes keep the defaults set above.
                            if (reader.GetAttribute("Direction") != null)
                            {
                                parameterDirection = (WBActivityParameterDirection)WBHelper.TypeFromString(reader.GetAttribute("Direction"), true, typeof(WBActivityParameterDirection));
                            }
                            if (reader.GetAttribute("DataType") != null)
                            {
                                parameterDataType = (WBActivityParameterDataType)WBHelper.TypeFromString(reader.GetAttribute("DataType"), true, typeof(WBActivityParameterDataType));
                            }

                            // Fill the parameter attributes values
                            tempParameter.Name = parameterName;
                            tempParameter.Title = parameterTitle;
                            tempParameter.Value = parameterValue;
                            tempParameter.Description = parameterDescription;
                            tempParameter.Type = WBHelper.GetValueTypeFromString(parameterType);

                            // Int32.TryParse overwrites its out value with 0 when parsing fails. A
                            // missing or non-numeric StringLines therefore yields 0 rather than
                            // the initial 1, while "3" yields 3.
                            int intTempStringLines = 1;
                            Int32.TryParse(parameterStringLines, out intTempStringLines);
                            tempParameter.StringLines = intTempStringLines;
                            
                            tempParameter.RootPath = parameterRootPath;
                            tempParameter.AllowChildrenTypes = parameterAllowChildrenTypes;
                            tempParameter.SelectableTypes = parameterSelectableTypes;
                            tempParameter.ParametersToEraseAfterChange = parameterParametersToEraseAfterChange;

                            tempParameter.Direction = parameterDirection;
                            tempParameter.DataType = parameterDataType;

                            // bool.Parse throws on a missing or non-boolean Required attribute
                            // ("true" and "False" both parse). The empty catch then leaves
                            // IsRequired at its default.
                            try
                            {
                                tempParameter.IsRequired = bool.Parse(reader.GetAttribute("Required"));
                            }
                            catch { }
                            
                            // Add the parameter to the parameter collection
                            activityParameterCollection.Add(tempParameter);
                        }

                        // Each option pair stores the display title as Key and the value as Value.
                        if (reader.Name.Equals("ValueOption"))
                        {
                            DictionaryEntry tempValueOption = new DictionaryEntry();
                            tempValueOption.Key = reader.GetAttribute("Title");
                            tempValueOption.Value = reader.GetAttribute("Value");
                            parameterValueOptionCollection.Add(tempValueOption);                            
                        }

                        break;

                    case XmlNodeType.EndElement: // The node is an end element.
                        // An activity is committed only on its closing tag. XmlReader reports no
                        // end element for a self-closing <Activity .../>, so such an activity is
                        // never added.
                        if (reader.Name.Equals("Activity"))
                        {
                            WBActivityType newActivityType = new WBActivityType(
                                activityName, activityNamespace, activityTitle, activityDescription, activityParameterCollection);
                            // The shared collection is appended to, not cleared, so parsing the
                            // catalogue twice adds each activity again.
                            WBObjectManager.wbActivityTypeCollection.Add(newActivityType);
                        }

                        // Options are attached to whichever parameter was read last, when their
                        // ValueOptions container closes. A self-closing ValueOptions has no end
                        // element and attaches nothing.
                        if (reader.Name.Equals("ValueOptions"))
                        {
                            // Add parameter value options
                            tempParameter.ValueOptions = parameterValueOptionCollection;
                        }

                        break;
                }
            }
            
            // Check if the activities parsing complete event is subscribed
            if (RetrievedActivities != null)
            {
                // Raised once, after the whole document is read, with no data in its arguments;
                // the parsed activities are reachable only through
                // WBObjectManager.wbActivityTypeCollection.
                RetrievedActivities(null, new WBWebResponse_GetActivitiesEventArgs());
            }
        }

        // Parse the actors xml and raise the retrieval event
        private static WBPermissionActorCollection ParseActorsXML(string actorsXML)
        {
            // The actor type is tracked from the last tag seen and applied to each text node. For
            // <Group>Team</Group>, the Group start tag sets Group, the text Team becomes a Group
            // actor, and the closing tag sets Group again; text under any other element is
            // recorded as Unknown.
            WBPermissionActorCollection dataCollection = new WBPermissionActorCollection();
            WBPermissionActorType currentActorType = WBPermissionActorType.Unknown;

            using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(actorsXML)))
            {
                while (reader.Read())
                {
                    // A fresh actor object is made per node, so each text node added is a separate
                    // instance.
                    WBPermissionActor tempDataItem = new WBPermissionActor();

                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                        case XmlNodeType.EndElement:
                            if (reader.Name == "User")
                            {
                                currentActorType = WBPermissionActorType.User;
                            }
                            else if (reader.Name == "Group")
                            {
                                currentActorType = WBPermissionActorType.Group;
                            }
                            else
                            {
                                currentActorType = WBPermissionActorType.Unknown;
                            }
                            break;

                        case XmlNodeType.Text:
                            tempDataItem.ActorName = reader.Value;
                            tempDataItem.ActorType = currentActorType;
                            dataCollection.Add(tempDataItem);
                            break;
                    }
                }
            }

            // Check if the actors parsing complete event is subscribed
            if (RetrievedActors != null)
            {
                // Fires only if the whole reply parsed. The same collection is also returned, but
                // the caller in this class does not use the return value.
                RetrievedActors(null, new WBWebResponse_GetActorsEventArgs(dataCollection));
            }

            return dataCollection;
        }

        // Parse the fields xml and raise the retrieval event
        private static WBListFieldCollection ParseFieldsXML(string fieldsXML)
        {
            // Only elements named Field are read; each self-closing Field gives one entry with its
            // Name and Title attributes.
            WBListFieldCollection dataCollection = new WBListFieldCollection();

            using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(fieldsXML)))
            {
                while (reader.Read())
                {
                    WBListField tempDataItem = new WBListField();

                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                        case XmlNodeType.EndElement:
                            if (reader.Name == "Field")
                            {
                                // The GUID is generated on the client, so the same field gets a
                                // different GUID on every retrieval.
                                tempDataItem.FieldGUID = Guid.NewGuid();
                                tempDataItem.FieldInternalName = reader["Name"];
                                tempDataItem.FieldDisplayName = reader["Title"];

                                dataCollection.Add(tempDataItem);
                            }
                            break;
                    }
                }
            }

            // Check if the fields parsing complete event is subscribed
            if (RetrievedFields != null)
            {
                RetrievedFields(null, new WBWebResponse_GetFieldsEventArgs(dataCollection));
            }

            return dataCollection;
        }

        // Parse the lookup nodes xml and raise the retrieval event
        private static WBTreeNodeCollection ParseTreeNodesXML(string treeNodesXML)
        {
            // lookupType is a mode switch set by container elements: TreeNodes selects list nodes
            // and Functions selects external functions. TreeNode is read only in the first mode,
            // and Function and Attribute only in the second. Because it starts in the list mode,
            // TreeNode elements outside any container are still read.
            WBLookupType lookupType = WBLookupType.WSS;
            WBTreeNodeCollection dataCollection = new WBTreeNodeCollection();

            using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(treeNodesXML)))
            {
                // Attribute elements are attached to the most recent Function, so any Attribute
                // before the first Function is skipped.
                WBTreeNode lastFunctionTreeNode = null;

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (reader.Name == "TreeNodes")
                            {
                                lookupType = WBLookupType.WSS;
                            }
                            else if (reader.Name == "TreeNode" && lookupType == WBLookupType.WSS)
                            {
                                // Create new empty tree node
                                WBTreeNode tempTreeNode = new WBTreeNode();

                                // Fill the tree node with the information from the element   
                                tempTreeNode.InternalName = reader["Name"];
                                tempTreeNode.Title = reader["Title"];
                                // These conversions pass false as the second argument of
                                // WBHelper.TypeFromString, where the activity parser passes true.
                                tempTreeNode.SearchType = (WBSearchType)WBHelper.TypeFromString(reader["SearchType"], false, typeof(WBSearchType));
                                tempTreeNode.Type = (WBTreeNodeType)WBHelper.TypeFromString(reader["Type"], false, typeof(WBTreeNodeType));
                                tempTreeNode.ValueType = (WBValueType)WBHelper.TypeFromString(reader["ValueType"], false, typeof(WBValueType));

                                // Add a new tree node into the collection
                                dataCollection.Add(tempTreeNode);
                            }
                            else if (reader.Name == "Functions")
                            {
                                lookupType = WBLookupType.External;
                            }
                            else if (reader.Name == "Function" && lookupType == WBLookupType.External)
                            {
                                // Create new empty tree node
                                WBTreeNode tempTreeNode = new WBTreeNode();

                                // Fill the tree node with the information from the element   
                                tempTreeNode.InternalName = reader["Name"];
                                tempTreeNode.Title = reader["Title"];
                                // Function entries are always typed as box functions and take
                                // their value type from ReturnType. Each gets its own empty
                                // attribute collection before its Attribute children arrive.
                                tempTreeNode.Type = WBTreeNodeType.BoxFunction;
                                tempTreeNode.ValueType = (WBValueType)WBHelper.TypeFromString(reader["ReturnType"], false, typeof(WBValueType));
                                tempTreeNode.BoxFunctionsAttributes = new WBBoxFunctionsAttributeCollection();

                                // Add a new tree node into the collection
                                dataCollection.Add(tempTreeNode);
                                // Remembered so that the Attribute elements that follow are added
                                // to this function.
                                lastFunctionTreeNode = tempTreeNode;
                            }
                            else if (reader.Name == "Attribute" && lookupType == WBLookupType.External && lastFunctionTreeNode != null)
                            {
                                // Create the WBBoxFunctionAttribute object
                                WBBoxFunctionsAttribute newWBBoxFunctionAttribute = new WBBoxFunctionsAttribute();
                                newWBBoxFunctionAttribute.Name = reader["Name"];
                                newWBBoxFunctionAttribute.Title = reader["Title"];
                                newWBBoxFunctionAttribute.Type = (WBValueType)WBHelper.TypeFromString(reader["Type"], false, typeof(WBValueType));
                                                                
                                // Add element to the latest function tree node BoxFunctionAttributes collection
                                lastFunctionTreeNode.BoxFunctionsAttributes.Add(newWBBoxFunctionAttribute);
                            }
                            break;
                    }
                }
            }

            // Check if the lookup nodes parsing complete event is subscribed
            if (RetrievedLookupChildNodes != null)
            {
                // Raised with all nodes in document order; tree nodes and functions share one
                // collection.
                RetrievedLookupChildNodes(null, new WBWebResponse_LookupNodesRetrievedEventArgs(dataCollection));
            }

            return dataCollection;
        }

        // Parse the workflow properties xml and raise the retrieval event
        private static WBWorkflowProperties ParseWorkflowPropertiesXML(string propertiesXML)
        {
            // Works as a one-slot state machine. A known element name chooses which property the
            // next text node fills, and that text resets the choice to None so further text is not
            // stored.
            WBWorkflowProperties workflowProperties = new WBWorkflowProperties();
            // Starts at WorkflowName, so text inside an unrecognised element read before any known
            // tag becomes the workflow name.
            WBWorkflowPropertyType workflowPropertyType = WBWorkflowPropertyType.WorkflowName;

            if (propertiesXML != "" && propertiesXML != string.Empty)
            {
                using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(propertiesXML)))
                {
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                            case XmlNodeType.EndElement:
                                // End tags match here as well. For <Name>Flow</Name>, the start
                                // tag selects WorkflowName, Flow is stored, the choice drops to
                                // None, and the end tag selects WorkflowName again until the next
                                // known tag replaces it.
                                if (reader.Name == "Name")
                                {
                                    workflowPropertyType = WBWorkflowPropertyType.WorkflowName;
                                }
                                else if (reader.Name == "Description")
                                {
                                    workflowPropertyType = WBWorkflowPropertyType.WorkflowDescription;
                                }
                                else if (reader.Name == "LinkToListWorkBoxAdministration")
                                {
                                    workflowPropertyType = WBWorkflowPropertyType.AdministrationListURL;
                                }
                                else if (reader.Name == "CultureInfo")
                                {
                                    workflowPropertyType = WBWorkflowPropertyType.CultureInfo;
                                }
                                else if (reader.Name == "WBVersion")
                                {
                                    workflowPropertyType = WBWorkflowPropertyType.ServerVersion;
                                }
                                else if (reader.Name == "ListID")
                                {
                                    workflowPropertyType = WBWorkflowPropertyType.ListID;
                                }
                                break;

                            case XmlNodeType.Text:
                                if (workflowPropertyType == WBWorkflowPropertyType.WorkflowName)
                                {
                                    workflowProperties.WorkflowName = reader.Value;
                                }
                                else if (workflowPropertyType == WBWorkflowPropertyType.WorkflowDescription)
                                {
                                    workflowProperties.WorkflowDescription = reader.Value;
                                }
                                else if (workflowPropertyType == WBWorkflowPropertyType.AdministrationListURL)
                                {
                                    workflowProperties.AdministrationListURL = reader.Value;
                                }
                                else if (workflowPropertyType == WBWorkflowPropertyType.CultureInfo)
                                {
                                    workflowProperties.CultureInfo = reader.Value;
                                }
                                else if (workflowPropertyType == WBWorkflowPropertyType.ServerVersion)
                                {
                                    workflowProperties.ServerVersion = reader.Value;
                                }
                                else if (workflowPropertyType == WBWorkflowPropertyType.ListID)
                                {
                                    workflowProperties.ListID = reader.Value;
                                }
                                // Resetting after each text node means only the first text node
                                // after a selecting tag is kept.
                                workflowPropertyType = WBWorkflowPropertyType.None;
                                break;
                        }
                    }
                }
            }
            else
            {
                // An empty reply gives an object with only the default name set, and the event is
                // still raised.
                workflowProperties.WorkflowName = WBGlobals.DEFAULT_WORKFLOW_NAME;
            }

            // Check if the workflow properties parsing complete event is subscribed
            if (RetrievedWorkflowProperties != null)
            {
                RetrievedWorkflowProperties(null, new WBWebResponse_GetWorkflowPropertiesEventArgs(workflowProperties));
            }

            return workflowProperties;
        }

        // Retrieve actors (users and groups)
        public static void GetActors(string query)
        {            
            // An empty query sends nothing and raises no event.
            if (query != string.Empty && query != "")
            {
                // Set the binding attributes
                BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
                SetBindingAttributes(service1SoapBinding);

                // Set the web service address
                EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

                // Create a WB Web Service object
                Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

                // Subscribe for the web service response
                workboxService.GetSharePointUsersAndGroupsCompleted += new EventHandler<GetSharePointUsersAndGroupsCompletedEventArgs>(WorkboxService_GetActorsCompleted);

                // Execute the web service action process
                try
                {
                    // Exceptions while starting the call are dropped silently; no dialog is shown
                    // for this request.
                    workboxService.GetSharePointUsersAndGroupsAsync(query);
                }
                catch (Exception)
                {
                }
            }
        }

        // Process the response from the web service
        private static void WorkboxService_GetActorsCompleted(object sender, GetSharePointUsersAndGroupsCompletedEventArgs e)
        {
            // Temporary variable
            string xmlString = "";

            // Process all the information obtained
            try
            {
                // If the call failed, reading e.Result throws here and the handler goes straight
                // to its catch.
                if (e.Result.ToString() == "")
                {
                    xmlString = string.Empty;
                }
                else
                {
                    xmlString = e.Result.ToString();
                }

                // An empty reply also ends in the catch, since XmlReader finds no root element;
                // RetrievedActors is then not raised.
                ParseActorsXML(xmlString);
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; unlike the other handlers, no reply or
                // service-error details are added.
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseActorsError + ": " + ex.Message);
            }
        }

        // Retrieve workflow fields (associated to the list defined by the base ID)
        public static void GetFields()
        {
            // Set the binding attributes
            BasicHttpBinding service1SoapBinding = new BasicHttpBinding();
            SetBindingAttributes(service1SoapBinding);

            // Set the web service address
            EndpointAddress webServiceAddress = new EndpointAddress(_webServiceAddress);

            // Create a WB Web Service object
            Service1SoapClient workboxService = new Service1SoapClient(service1SoapBinding, webServiceAddress);

            // Subscribe for the web service response
            workboxService.GetListFieldsCompleted += new EventHandler<GetListFieldsCompletedEventArgs>(WorkboxService_GetListFieldsCompleted);

            // Execute the web service action process
            try
            {
                // Re-reads the query string through GetBaseID instead of using _baseID and makes
                // no empty check, so without a baseID key the fallback constant is sent.
                workboxService.GetListFieldsAsync(GetBaseID());
            }
            catch (Exception ex)
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetFieldsError + ": " + ex.Message);
            }
        }

        // Process the response from the web service
        private static void WorkboxService_GetListFieldsCompleted(object sender, GetListFieldsCompletedEventArgs e)
        {
            // Temporary variable
            string xmlString = "";

            // Process all the information obtained
            try
            {
                if (e.Result.ToString() == "")
                {
                    xmlString = string.Empty;
                }
                else
                {
                    xmlString = e.Result.ToString();
                }

                // The parser raises RetrievedFields; its returned collection is not used here.
                ParseFieldsXML(xmlString);
            }
            catch (Exception ex)
            {
                string msg = WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseFieldsError + " \n" + ex.Message;
                string details = "\n";
                try
                {
                    if (e.Result != null) details = details + "\nWeb Service Result: " + e.Result;
                }
                catch { }

                try
                {
                    if (e.Error != null) details = details + "\nWeb Service Error: " + e.Error;
                }
                catch { }
                
                // Details are built as in the other handlers: each read of e.Result and e.Error is
                // guarded, so a failed call still produces a dialog.
                WBWorkflowActionsDialogWindows.ShowError(msg, details);
            }
        }
    }
}
