/*
 * Coordinates the designer's startup and holds the workflow-wide data that the rest of the program
 * shares. InitiateWorkflow resets the culture texts and the shared collections, reads the IsNew
 * query parameter, then asks the web service client for the workflow properties, the list fields
 * and the activities. Each response handler stores its data and sets a flag. TryLoadWorkflow
 * requests the workflow definition only once all three flags are set, in whatever order the
 * replies arrive, and the returned XAML is handed to WBObjectManager.LoadXAML. Separately,
 * ValidateWorkflow checks the states and actions held by WBObjectManager and returns a list of
 * errors and warnings.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using WBDesignerProto4;

namespace WBDesignerProto4
{
    public static class WBWorkflowManager
    {
        #region WorkflowParametersListChanged event

        /// <summary>
        /// Raised only through RaiseWorkflowParametersListChangedEvent. Because the event is
        /// static, it keeps every subscriber alive until that subscriber unsubscribes.
        /// </summary>
        public static event EventHandler<WBWorkflowParametersListChangedEventArgs> WorkflowParametersListChanged;
        #endregion
        #region Properties
        /// <summary>
        /// InitiateWorkflow replaces these three with empty instances. The properties and fields
        /// responses then overwrite the first two, while LookupMetaCollection is only reset there.
        /// </summary>
        public static WBListFieldCollection SharePointListFieldCollection { get; set; }
        public static WBWorkflowProperties WorkflowProperties { get; set; }
        public static WBLookupMetaCollection LookupMetaCollection { get; set; }
        /// <summary>
        /// Starts false and is only ever set to true, by InitiateWorkflow, so once set it stays
        /// true.
        /// </summary>
        public static bool IsNew = false; //New workflow is created in start/new?param=value - if param=IsNew will be true
        #endregion

        #region Fields
        /// <summary>
        /// Readiness flags, one per startup request. Each is set by its response handler, and
        /// TryLoadWorkflow checks all three together.
        /// </summary>
        private static bool _retrievedActivities = false;
        private static bool _retrievedProperties = false;
        private static bool _retrievedFields=false;
        #endregion

        #region Methods
        /// <summary>
        /// Must run before anything reads the shared properties, because it replaces them with
        /// fresh empty objects. The server requests go out only when this is not a preview build
        /// and the root Page is enabled. Otherwise no flag is ever set and the definition is never
        /// requested.
        /// </summary>
        public static void InitiateWorkflow()
        {
            WBInterfaceCultureVariables.RevertToDefault();
            LookupMetaCollection = new WBLookupMetaCollection();
            WorkflowProperties = new WBWorkflowProperties();
            SharePointListFieldCollection = new WBListFieldCollection();
            // Assigned after RevertToDefault, so these literal texts are the ones in effect when
            // the loading dialog below is shown.
            WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoading = "Loading...";
            WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoadingError = "Loading error.";

            // Any internal error reported by the client switches the editor to DesignerBlocked
            // mode.
            WBWebServiceClient.InternalError += new EventHandler<WBInternalErrorEventArgs>(WBWebServiceClient_InternalError); //handling WebServiceClient internal error
            
            //Handling the IsNew query string parameter
            if (HtmlPage.Document.QueryString.Keys.Contains("IsNew"))
            {
                string isNewValue = HtmlPage.Document.QueryString["IsNew"];
                // Matched case-insensitively, so IsNew=TRUE also counts. Any other value, or a
                // missing one, leaves IsNew unchanged.
                if (isNewValue != null && isNewValue.ToLower() == "true")
                {
                    IsNew = true;
                }
            }
               
            if (WBGlobals.IsPreviewVersion == false)
            {
                // This build label is also the exact version the server must report; the
                // properties handler checks it.
                WBObjectManager.wbDesigner.wbDesignerHeadingControl.BuildVersionLabel.Text = "Build 1.0.0.10";
                WBObjectManager.wbDesigner.wbDesignerHeadingControl.BuildVersionLabel.Visibility = System.Windows.Visibility.Visible;

                // RootVisual must be a Page here, or the cast throws.
                if (((Page)Application.Current.RootVisual).IsEnabled)
                {
                    // The three requests are independent. Their responses may come back in any
                    // order, and TryLoadWorkflow waits for all of them.
                    WBWorkflowActionsDialogWindows.ShowInformation(WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoading);
                    WBWebServiceClient.GetWorkflowProperties();
                    WBWebServiceClient.RetrievedWorkflowProperties += new EventHandler<WBWebResponse_GetWorkflowPropertiesEventArgs>(WBWebServiceClient_RetrievedWorkflowProperties);

                    WBWebServiceClient.GetFields();
                    WBWebServiceClient.RetrievedFields += new EventHandler<WBWebResponse_GetFieldsEventArgs>(WBWebServiceClient_RetrievedFields);

                    WBWebServiceClient.GetActivities();
                    WBWebServiceClient.RetrievedActivities += new EventHandler<WBWebResponse_GetActivitiesEventArgs>(WBWebServiceClient_RetrievedActivities);
                }
            }  
        }

        //internal error catched
        static void WBWebServiceClient_InternalError(object sender, WBInternalErrorEventArgs e)
        {
            // Only the editor mode changes here. The loading handlers in this class do not check
            // the mode, so responses arriving later are still processed.
            WBObjectManager.wbEditorMode = WBEditorMode.DesignerBlocked;
        }

        static void WBWebServiceClient_RetrievedActivities(object sender, WBWebResponse_GetActivitiesEventArgs e)
        {
            // The activities payload is not read here; only its arrival counts toward readiness.
            _retrievedActivities = true;
            TryLoadWorkflow();
        }

        static void WBWebServiceClient_RetrievedWorkflowProperties(object sender, WBWebResponse_GetWorkflowPropertiesEventArgs e)
        {
            WorkflowProperties = e.WorkflowProperties;
            if("1.0.0.10" != WorkflowProperties.ServerVersion.Trim())
            {
                WBWorkflowActionsDialogWindows.ShowError(WBInterfaceCultureVariables.WBICVDesignerMessages.IncompatibileServerVersion + "WBDesigner: 1.0.0.10, WBServer: " + WorkflowProperties.ServerVersion, false);
            }
            else
            {
                WBObjectManager.wbDesigner.wbDesignerHeadingControl.WorkflowName = e.WorkflowProperties.WorkflowName;
                WBCultureInformation cultureInformation = new WBCultureInformation();
                _retrievedProperties = true;
                TryLoadWorkflow();
            }
            // Tooltips and dialog culture texts are refreshed on both branches, whether or not the
            // versions matched.
            WBObjectManager.wbDesigner.wbDesignerToolbarControl.UpdateToolTips();
            WBWorkflowActionsDialogWindows.UpdateCultureInfo();
        }

        static void WBWebServiceClient_RetrievedFields(object sender, WBWebResponse_GetFieldsEventArgs e)
        {
            // Replaces the empty collection set by InitiateWorkflow with the server's list fields.
            SharePointListFieldCollection = e.ListFieldCollection;
            _retrievedFields=true;
            TryLoadWorkflow();
        }

        /// <summary>
        /// Called by each response handler, and only the call that finds all three flags set
        /// requests the definition. Example: fields, then activities, then properties arrive. The
        /// first two calls do nothing, and the third starts the load.
        /// </summary>
        static void TryLoadWorkflow()
        {
            if (_retrievedActivities && _retrievedFields && _retrievedProperties)
            {
                WBWebServiceClient.LoadWorkflow(false); //load the definition itself
                // The handler removes itself when the response arrives.
                WBWebServiceClient.WorkflowXAMLDescription += new EventHandler<WBWebResponse_LoadWorkflowEventArgs>(WBWebServiceClient_WorkflowXAMLDescription);
            }
        }

        static void WBWebServiceClient_WorkflowXAMLDescription(object sender, WBWebResponse_LoadWorkflowEventArgs e)
        {
            // Unsubscribing here means one subscription handles a single response. Removing with a
            // new delegate works because delegates compare equal by target and method.
            WBWebServiceClient.WorkflowXAMLDescription -= new EventHandler<WBWebResponse_LoadWorkflowEventArgs>(WBWebServiceClient_WorkflowXAMLDescription);
            WBObjectManager.LoadXAML(e.XAMLDescription);
        }
        
        public static void RaiseWorkflowParametersListChangedEvent()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list, even if a handler unsubscribes in between. The sender is null
            // because the class is static. The payload is WBObjectManager's current parameter
            // collection.
            EventHandler<WBWorkflowParametersListChangedEventArgs> handler = WorkflowParametersListChanged;
            if (handler != null)
                handler(null, new WBWorkflowParametersListChangedEventArgs(WBObjectManager.wbWorkflowParameterMetaCollection));
        }

        /// <summary>
        /// Builds a new result list on each call and does not change the designer objects. Each
        /// result carries the GUID of the state or action it concerns, or Guid.Empty for findings
        /// about the workflow as a whole.
        /// </summary>
        public static WBWorkflowValidationResultCollection ValidateWorkflow()
        {
            WBWorkflowValidationResultCollection results = new WBWorkflowValidationResultCollection();

            //States
            if (WBObjectManager.wbStateMetaCollection.Count == 0)
            {
                // A diagram with no states gets only this state error, but the action loop below
                // still runs.
                WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.NoStates, WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.NoStates, WBWorkflowValidationResultType.Error, Guid.Empty, WBWorkflowValidationResultReportedObjectType.None);
                results.Add(result);
            }
            else
            {
                // Checked after the loop. A diagram with states but no Normal one, such as only a
                // Start and an End, gets the NoStates texts as a warning rather than an error.
                bool hasNormalState = false; //passed to true when a "normal" state is found
                foreach (WBStateMeta wbState in WBObjectManager.wbStateMetaCollection)
                {
                    switch (wbState.Type)
                    {
                        case WBStateType.Normal:
                            hasNormalState = true;
                            // The name is trimmed before comparing, so a default name with
                            // surrounding spaces still triggers the warning.
                            if(wbState.StateName.Trim() == WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewStateName)
                            {
                                WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithDefaultName, wbState.StateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithDefaultName, WBWorkflowValidationResultType.Warning, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                results.Add(result);
                            }

                            WBActionMetaCollection inboundActions = WBObjectManager.wbActionMetaCollection.FindActionsForState(wbState.GUID, WBActionDirectionType.Inbound);
                            WBActionMetaCollection outboundActions = WBObjectManager.wbActionMetaCollection.FindActionsForState(wbState.GUID, WBActionDirectionType.Outbound);
                            // A state with no actions in either direction gets this single error,
                            // and the finer checks in the else branch are skipped.
                            if (inboundActions.Count == 0 && outboundActions.Count == 0)
                            {
                                WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutActions, wbState.StateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutActions, WBWorkflowValidationResultType.Error, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                results.Add(result);
                            }
                            else
                            {
                                bool differentSelfFlagFound = false; //flagging the action that is pointing to other state
                                // Reaching here means at least one direction has actions. If every
                                // action touching the state both starts and ends on it, the state
                                // is still reported as having no actions. For example, a state
                                // whose only action loops back to itself gets this error.
                                foreach (WBActionMeta wbAction in WBObjectManager.wbActionMetaCollection.FindActionsForState(wbState.GUID, WBActionDirectionType.Unspecified)) //looking for an action that is not self-pointed
                                {
                                    if (wbAction.FirstStateGuid != wbAction.SecondStateGuid) //the action connects the state to another state
                                    {
                                        differentSelfFlagFound = true; //flag set to true
                                        break; //the action is found => stop looking for more
                                    }
                                }
                                if (differentSelfFlagFound == false) //if the state has only self-pointed actions
                                {
                                    WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutActions, wbState.StateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutActions, WBWorkflowValidationResultType.Error, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                    results.Add(result);
                                }
                                // These two checks are independent of the self-loop check, so one
                                // state can collect more than one error.
                                if (inboundActions.Count == 0)
                                {
                                    WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutInboundActions, wbState.StateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutInboundActions, WBWorkflowValidationResultType.Error, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                    results.Add(result);
                                }
                                if (outboundActions.Count == 0)
                                {
                                    WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutOutboundActions, wbState.StateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutOutboundActions, WBWorkflowValidationResultType.Error, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                    results.Add(result);
                                }
                            }
                            break;
                        case WBStateType.Start:
                            // A Start state needs only outbound actions and an End state only
                            // inbound ones. Their messages use the default Start and End names
                            // rather than the state's own name.
                            WBActionMetaCollection outboundStartActions = WBObjectManager.wbActionMetaCollection.FindActionsForState(wbState.GUID, WBActionDirectionType.Outbound);
                            if (outboundStartActions.Count == 0)
                            {
                                WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutActions, WBInterfaceCultureVariables.WBICVDefaultObjectNames.StartStateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutActions, WBWorkflowValidationResultType.Error, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                results.Add(result);
                            }
                            break;
                        case WBStateType.End:
                            WBActionMetaCollection inboundEndActions = WBObjectManager.wbActionMetaCollection.FindActionsForState(wbState.GUID, WBActionDirectionType.Inbound);
                            if (inboundEndActions.Count == 0)
                            {
                                WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutActions, WBInterfaceCultureVariables.WBICVDefaultObjectNames.EndStateName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutActions, WBWorkflowValidationResultType.Error, wbState.GUID, WBWorkflowValidationResultReportedObjectType.State);
                                results.Add(result);
                            }
                            break;
                    }
                }
                if(!hasNormalState)
                {
                    WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.NoStates, WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.NoStates, WBWorkflowValidationResultType.Warning, Guid.Empty, WBWorkflowValidationResultReportedObjectType.None);
                    results.Add(result);
                }
            }
            //Actions

            foreach (WBActionMeta wbAction in WBObjectManager.wbActionMetaCollection)
            {
                // The name is compared as is, without the trimming applied to state names. Every
                // action with the default name gets its own warning.
                if (wbAction.ActionName == WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewActionName)
                {
                    WBWorkflowValidationResult result = new WBWorkflowValidationResult(WBInterfaceCultureVariables.WBICVValidationMessages.WBICVActionValidation.WBICVHeaders.ActionWithDefaultName, wbAction.ActionName + " - " + WBInterfaceCultureVariables.WBICVValidationMessages.WBICVActionValidation.WBICVMessages.ActionWithDefaultName, WBWorkflowValidationResultType.Warning, wbAction.GUID, WBWorkflowValidationResultReportedObjectType.Action);
                    results.Add(result);
                }
            }


            // An empty list means nothing was found.
            return results;
        }

        #endregion

    }
}
