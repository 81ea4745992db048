/*
 * Turns an XML workflow description from a designer into XOML text for a SharePoint state-machine
 * workflow, and fills a RulesGenerator with the branch conditions that text refers to.
 * RulesConverter.convert reads the source in a fixed order: states, parameters, actions, action
 * parameters, activities, action permissions, lookups and state field permissions. From these it
 * builds a WBWorkflow object graph whose collections are searched by GUID. WBWorkflow.Generate
 * then renders each state, each state renders its actions, and each action walks its chain of
 * WBActivity objects recursively, all by string concatenation. Every model object keeps a
 * reference back to the WBWorkflow so it can resolve GUIDs, and rules are registered only during
 * generation, so getRulesFile must come after convert.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DotNETGenerator = WorkboxWebServiceTest.WorkflowXomlGenerator;
namespace WorkboxWebServiceTest
{
    /// <summary>
    /// Keeps the column name, title and list given at construction; each convert call builds a new
    /// rules generator and a new workflow model from the XAML it is given.
    /// </summary>
    class RulesConverter
    {
        /// <summary>
        /// Rebuilt on every convert call on the loaded document's name table; the prefixes a, x and
        /// w it defines are the ones used in every XPath query below.
        /// </summary>
        XmlNamespaceManager manager;
        /// <summary>
        /// Stays null until convert has run, so calling getRulesFile before convert throws a
        /// NullReferenceException.
        /// </summary>
        RulesGenerator rulesGenerator;
        String fileContent = String.Empty;
        /// <summary>
        /// These three defaults are overwritten on every convert call by bool.TryParse, which
        /// writes false when a value cannot be parsed, so an attribute such as "yes" turns the flag
        /// off rather than keeping its default.
        /// </summary>
        public bool StartManually = true;
        public bool StartOnChange = false;
        public bool StartOnCreate = true;

        /// <summary>
        /// Passed on as WBWorkflow.WorkflowFieldInternalName and written into every WBShowState
        /// element the states emit.
        /// </summary>
        String columnInternalName = String.Empty;
        String rulesFileContent = string.Empty;
        /// <summary>
        /// Becomes WBWorkflow.Title, which appears HTML-encoded in WBShowState elements and as the
        /// prefix of each action's title in the state context data.
        /// </summary>
        String workflowTitle = String.Empty;


        /// <summary>
        /// Supplies the ListId, WebId and SiteId written into the workflow header and the
        /// ListGuid/ListId attributes of generated activities.
        /// </summary>
        Microsoft.SharePoint.SPList workflowItemList;

        /// <summary>
        /// Only stores the arguments; no parsing or SharePoint access happens until convert.
        /// </summary>
        public RulesConverter(String _columnInternalName, String _workflowTitle, Microsoft.SharePoint.SPList _list)
        {
            columnInternalName = _columnInternalName;
            workflowTitle = _workflowTitle;
            workflowItemList = _list;
        }


        /// <summary>
        /// The generator holds only the rules added by WBState.Generate through AddActionRule,
        /// which runs inside wbWorkflow.Generate at the end of convert, so this returns the rules
        /// of the most recent conversion and caches them in rulesFileContent.
        /// </summary>
        public String getRulesFile()
        {
            rulesFileContent = rulesGenerator.getRulesFile();
            return rulesFileContent;
        }

        //converts the XAML
        public String convert(String xaml)
        {
            // A new generator per call keeps rules from an earlier conversion out of this one's
            // rules file.
            rulesGenerator = new RulesGenerator();
            XmlDocument sourceXamlDocument = new XmlDocument();
            sourceXamlDocument.LoadXml(xaml);
            manager = new XmlNamespaceManager(sourceXamlDocument.NameTable);
            manager.AddNamespace("a", "http://schemas.microsoft.com/client/2007");
            manager.AddNamespace("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            // All source elements are looked up under this w prefix, so a document whose elements
            // use another namespace URI yields no nodes and, for the root, a null rootNode.
            manager.AddNamespace("w", "clr-namespace:WBDesignerProto4;assembly=WBDesignerProto4");
            sourceXamlDocument.SelectNodes("/a:Canvas",manager);

            int i = 0;
            //First Our main worksflow Object
            WBWorkflow wbWorkflow = new WBWorkflow(Guid.NewGuid(), rulesGenerator, workflowItemList);
            wbWorkflow.WorkflowFieldInternalName = columnInternalName;
            wbWorkflow.Title = workflowTitle;

            // The root must exist and carry all three Start* attributes: a missing node or
            // attribute gives null, and the .Value calls below then throw a
            // NullReferenceException.
            XmlNode rootNode = sourceXamlDocument.SelectSingleNode("/w:WBWorkflow", manager);
            String startManuallyStr = rootNode.Attributes["StartManually"].Value;
            String startOnChangeStr = rootNode.Attributes["StartOnChange"].Value;
            String startOnCreateStr = rootNode.Attributes["StartOnCreate"].Value;

            // Parsing ignores case, so "true" and "True" both work; any other text, including an
            // empty string, yields false.
            bool.TryParse(startManuallyStr, out StartManually);
            bool.TryParse(startOnChangeStr, out StartOnChange);
            bool.TryParse(startOnCreateStr, out StartOnCreate);

            //Read all states
            XmlNodeList stateNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBStateCollection/w:WBState",manager);
            // States are read before anything else because actions and state field permissions
            // below find their states by GUID in WorkflowStates.
            for (i = 0; i < stateNodes.Count; i++)
            {
                XmlNode stateNode = stateNodes[i];
                // The GUID attribute must be in a format the Guid constructor accepts, otherwise a
                // FormatException stops the whole conversion.
                Guid stateGuid = new Guid(stateNode.Attributes["GUID"].Value);
                String stateTitle = stateNode.Attributes["StateName"].Value;
                StateType stateType = StateType.Typical;
                // "Start" and "End" also record the state's GUID on the workflow; if several nodes
                // carry the same type, each keeps that StateType but only the last one's GUID is
                // kept as StartStateID or EndStateID.
                switch(stateNode.Attributes["Type"].Value)
                {
                    case "Start":
                        stateType = StateType.Start;
                        wbWorkflow.StartStateID = stateGuid;
                        break;
                    case "End":
                        stateType = StateType.Finish;
                        wbWorkflow.EndStateID = stateGuid;
                        break;
                    case "None":
                        stateType = StateType.Typical;
                        break;
                    default:
                        stateType = StateType.Typical;
                        break;
                }
                // The generated name depends only on position, e.g. the third state becomes
                // WorkBoxState_2; it serves as the x:Name and in rule and activity names, while
                // StateName becomes the display Title.
                String name = "WorkBoxState_" + i.ToString();
                WBState wbState = new WBState(stateGuid, stateType, wbWorkflow, name, stateTitle);
                wbWorkflow.WorkflowStates.Add(wbState);
            }


            //Now parameters
            XmlNodeList parameterNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBWorkflowParameterCollection/w:WBWorkflowParameter", manager);
            for (i = 0; i < parameterNodes.Count; i++)
            {
                XmlNode parameterNode = parameterNodes[i];
                Guid parameterGuid = new Guid(parameterNode.Attributes["GUID"].Value);
                String parameterName = parameterNode.Attributes["ParameterName"].Value;
                String parameterDescription = parameterNode.Attributes["ParameterDescription"].Value;
                String parameterDataType = parameterNode.Attributes["Type"].Value;
                // The positional id, e.g. WB_field_0, becomes the workflow data field name used in
                // bindings, while the designer's ParameterName is kept only as the field's title.
                String parameterID = "WB_field_"+i.ToString() ;
                WBField parameter = new WBField(parameterGuid, parameterID, parameterDataType, parameterName, parameterDescription);
                wbWorkflow.WorkflowFields.Add(parameter);
            }


            //Actions
            XmlNodeList actionNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBActionCollection/w:WBAction",manager);
            // Each action is an edge between two states: its GUID is added to the first state's
            // ActionsGuids, and the second state's ID is stored as its NextState.
            for (i = 0; i < actionNodes.Count; i++)
            {
                XmlNode actionNode = actionNodes[i];
                Guid actionGuid = new Guid(actionNode.Attributes["GUID"].Value);
                String actionTitle = actionNode.Attributes["ActionName"].Value;
                String firstActivityGuidString = actionNode.Attributes["FirstActivityGUID"].Value;
                // The positional name, e.g. WB_action_1, is the one later tied to a condition rule
                // and used in generated activity names.
                String id = "WB_action_" + i.ToString();
                String description = actionNode.Attributes["Description"].Value;
                WBAction wbAction = new WBAction(actionGuid, wbWorkflow, id, actionTitle, description);
                wbAction.FirstActivityGuid = new Guid(firstActivityGuidString);
                wbWorkflow.WorkflowActions.Add(wbAction);
                // Both state GUIDs must name states read above; an unknown GUID makes the indexer
                // return null and the next two lines throw a NullReferenceException.
                WBState firstState = wbWorkflow.WorkflowStates[new Guid(actionNode.Attributes["FirstStateGUID"].Value)];
                WBState secondState = wbWorkflow.WorkflowStates[new Guid(actionNode.Attributes["SecondStateGUID"].Value)];
                firstState.ActionsGuids.Add(actionGuid);
                wbAction.NextState = secondState.ID;
            }



            //Parameters for actions
            XmlNodeList actionParameterNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBAttributeCollection/w:WBActionWorkflowParameterCollection/w:WBActionWorkflowParameter ", manager);
            // Only the action is resolved here and it must exist; the parameter GUID is stored
            // unchecked and is looked up only when XOML and context data are generated.
            for (i = 0; i < actionParameterNodes.Count; i++)
            {
                XmlNode actionParameterNode = actionParameterNodes[i];
                Guid actionFieldGuid = new Guid(actionParameterNode.Attributes["ActionGUID"].Value);
                Guid actionParameterGuid = new Guid(actionParameterNode.Attributes["WorkflowParameterGUID"].Value);
                WBAction wbAction = wbWorkflow.WorkflowActions[actionFieldGuid];
                wbAction.Fields.Add(actionParameterGuid);
            }


            //Activities on actions
            XmlNodeList activityNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBAttributeCollection/w:WBActivityCollection/w:WBActivity",manager);
            // Activities are stored flat by GUID; their next and child links stay as GUIDs and are
            // followed only during generation, so they may reference activities defined later in
            // the document.
            for (i = 0; i < activityNodes.Count; i++)
            {
                XmlNode activityNode = activityNodes[i];
                XmlNodeList actParameterNodes = activityNode.SelectNodes("./w:WBActivityParameterCollection/w:WBActivityParameter", manager);
                XmlNodeList actChildrenGuidNodes = activityNode.SelectNodes("./w:WBActivityChildGuidCollection/w:WBActivityChildGuid", manager);

                String activityType = activityNode.Attributes["TypeName"].Value;
                String activityTypeNamespaceName = activityNode.Attributes["TypeNamespaceName"].Value;
                // Registering the namespace gives it the next free nsN prefix the first time it is
                // seen; repeats keep the prefix already assigned.
                wbWorkflow.NameSpaceCollection.AddNameSpace(activityTypeNamespaceName);
                Guid activityGuid = new Guid(activityNode.Attributes["GUID"].Value);                
                // NextActivityGuid is required; a GUID that matches no activity, such as an
                // all-zero one, simply ends the chain during generation.
                Guid nextToActivityGuid = new Guid(activityNode.Attributes["NextActivityGuid"].Value);
                DotNETGenerator.ActivityParamCollection activityParams = new DotNETGenerator.ActivityParamCollection();
                int j = 0;

                // Parameters are kept as name/value pairs in document order and handed unchanged
                // to the XOML generator.
                for (j = 0; j < actParameterNodes.Count; j++)
                {
                    XmlNode actParameterNode = actParameterNodes[j];
                    DotNETGenerator.ActivityParam p = new DotNETGenerator.ActivityParam();
                    p.Name = actParameterNode.Attributes["ParameterName"].Value;
                    p.Value = actParameterNode.Attributes["ParameterValue"].Value;
                    activityParams.Add(p);
                }

                //What to do next on activity
                List<Guid> actChildrenGuids = new List<Guid>();
                // Child order matters: when there are exactly two, the first becomes the branch
                // taken when the condition holds and the second the other branch.
                for (j = 0; j < actChildrenGuidNodes.Count; j++)
                {
                    XmlNode childListGuidNode = actChildrenGuidNodes[j];
                    Guid childGuid = new Guid(childListGuidNode.Attributes["GUID"].Value);
                    actChildrenGuids.Add(childGuid);

                }

                WBActivity wbActivity = new WBActivity(activityGuid, wbWorkflow, activityParams, activityType, activityTypeNamespaceName, nextToActivityGuid, actChildrenGuids);
                wbWorkflow.WorkflowActivities.Add(wbActivity);
            }



            //Permissions of actions
            XmlNodeList actionPermissionNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBAttributeCollection/w:WBActionPermissionCollection/w:WBActionPermission", manager);
            for (i = 0; i < actionPermissionNodes.Count; i++)
            {
                XmlNode actionPermissionNode = actionPermissionNodes[i];
                Guid actionGuid = new Guid(actionPermissionNode.Attributes["ActionGUID"].Value);
                String permissionType = actionPermissionNode.Attributes["PermissionType"].Value;
                String actorName = actionPermissionNode.Attributes["ActorName"].Value;
                WBAction wbAction = wbWorkflow.WorkflowActions[actionGuid];
                // Only the exact, case-sensitive text "Allow" grants; every other value, including
                // a misspelling, puts the actor on the Disallow list.
                if (permissionType.Equals("Allow"))
                {
                    wbAction.Allow.Add(actorName);
                }
                else
                {
                    wbAction.Disallow.Add(actorName);
                }
            }


            // Lookups
            XmlNodeList lookupNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow//w:WBLookupCollection/w:WBLookup",manager);
            // Unlike the other queries, this one uses the descendant axis, so lookup collections
            // are found at any depth below the root and are numbered in document order.
            for (i = 0; i < lookupNodes.Count; i++)
            {
                XmlNode lookupNode = lookupNodes[i];
                Guid lookupID = new Guid(lookupNode.Attributes["GUID"].Value);
                String path = lookupNode.Attributes["Path"].Value;
                // The lookup's kind is decided in the WBLookup constructor from the path prefix;
                // its positional name, e.g. Lookup_0, also fixes its data field name.
                WBLookup lookup = new WBLookup(lookupID, "Lookup_" + i.ToString(), path,wbWorkflow);
                wbWorkflow.WorkflowLookups.Add(lookup);
            }


            //state fields permissions settings
            XmlNodeList stateFieldPermissionNodes = sourceXamlDocument.SelectNodes("/w:WBWorkflow/w:WBAttributeCollection/w:WBStateFieldPermissionCollection/w:WBStateFieldPermission ",manager);
            // State-level field permissions, applied per field name and actor to the display or
            // edit form.
            for (i = 0; i < stateFieldPermissionNodes.Count; i++)
            {
                XmlNode stateFieldPermissionNode = stateFieldPermissionNodes[i];
                Guid stateGuid= new Guid(stateFieldPermissionNode.Attributes["StateGUID"].Value);
                String fieldName= stateFieldPermissionNode.Attributes["FieldName"].Value;
                String actorName= stateFieldPermissionNode.Attributes["ActorName"].Value;
                String permissionType= stateFieldPermissionNode.Attributes["PermissionType"].Value;
                String actionType = stateFieldPermissionNode.Attributes["ActionType"].Value;

                // The state must exist; an unknown StateGUID gives null and the next line throws.
                WBState state = wbWorkflow.WorkflowStates[stateGuid];
                // The string indexer creates an empty permission entry the first time a field name
                // appears, so fields need no separate declaration.
                WBState.ListFieldPermission field = state.ListFieldsPermissions[fieldName];
                // Only Display/Edit combined with Allow/Deny are recorded; any other value is
                // dropped silently, unlike action permissions, where every non-"Allow" value
                // counts as a denial.
                switch (actionType)
                {
                    case "Display":
                        switch (permissionType)
                        {
                            case "Allow":
                                field.AllowDisplay.Add(actorName);
                                break;
                            case "Deny":
                                field.DisallowDisplay.Add(actorName);
                                break;
                        }
                        break;
                    case "Edit":
                        switch (permissionType)
                        {
                            case "Allow":
                                field.AllowEdit.Add(actorName);
                                break;
                            case "Deny":
                                field.DisallowEdit.Add(actorName);
                                break;
                        }
                        break;
                }
            }

            // Generation returns the XOML and, as a side effect, fills rulesGenerator with one
            // rule per state action.
            return wbWorkflow.Generate();

        }

        /// <summary>
        /// Linear search for a GUID using Guid.Equals; returns false for an empty list.
        /// </summary>
        private bool contains(Guid g,List<Guid> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (g.Equals(list[i]))
                {
                    return true;
                }
            }
            return false;
        }

    /// <summary>
    /// Root of the model: owns the GUID-indexed collections that every state, action, lookup and
    /// activity searches through its back reference, and renders the complete XOML.
    /// </summary>
    public class WBWorkflow
    {
        public Guid ID;
        public Sysabex.WorkBox.Common.WBActivitiesXMLParser ActivitiesXMLParser;
        public WBFieldCollection WorkflowFields;
        public WBStateCollection WorkflowStates;
        public WBActionCollection WorkflowActions;
        public WBActivityCollection WorkflowActivities;
        public WBLookupCollection WorkflowLookups;
        public List<WBAdditionalWorkflowParameter> WorkflowAdditionalParameters;
        /// <summary>
        /// Maps namespace URIs to nsN prefixes; the constructor's two fixed entries provide the ns0
        /// and ns1 prefixes the generated markup uses directly.
        /// </summary>
        public WBNameSpaceCollection NameSpaceCollection;
        public String Title;
        public String WorkflowFieldInternalName;
        public Microsoft.SharePoint.SPList WorkflowItemlist;
        public RulesGenerator rulesGenerator;
        /// <summary>
        /// These stay Guid.Empty unless a state typed Start or End is read; Generate then cannot
        /// find the state and fails when building the header.
        /// </summary>
        public Guid StartStateID;
        public Guid EndStateID;
        public WBWorkflow(Guid _ID, RulesGenerator _rulesGenerator, Microsoft.SharePoint.SPList workflowItemList)
        {
            ID = _ID;
            WorkflowFields = new WBFieldCollection();
            WorkflowStates = new WBStateCollection();
            WorkflowActions = new WBActionCollection();
            WorkflowActivities = new WBActivityCollection();
            WorkflowLookups = new WBLookupCollection();
            rulesGenerator = _rulesGenerator;
            WorkflowItemlist = workflowItemList;
            WorkflowAdditionalParameters = new List<WBAdditionalWorkflowParameter>();
            NameSpaceCollection = new WBNameSpaceCollection();
            ActivitiesXMLParser = new Sysabex.WorkBox.Common.WBActivitiesXMLParser();
            

        }

        /// <summary>
        /// States are rendered before the header and field list are assembled, so anything state
        /// rendering records on the workflow, such as a lookup's VariableType set by
        /// WBLookup.Generate or a newly registered namespace, is already in place when those parts
        /// are written.
        /// </summary>
        public String Generate()
        {

            String result = String.Empty;
            String stateString = String.Empty;
            int i=0;
            for (i = 0; i < WorkflowStates.Count; i++)
            {
                  stateString+= WorkflowStates[i].Generate();
            }
            // The closing root tag is appended to the state text because that text goes last in
            // the returned string.
            stateString+="\r\n\r\n</ns0:WBStateMachineWorkflowActivityWithData>";
        
            // InitialStateName and CompletedStateName use the generated state names; with no Start
            // or End state the indexer returns null and reading .Name throws.
            result+= "<ns0:WBStateMachineWorkflowActivityWithData x:Class=\"Microsoft.SharePoint.Workflow.ROOT\"\r\n        x:Name=\"ROOT\"        xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\"\r\n        xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"\r\n        InitialStateName=\""+WorkflowStates[StartStateID].Name+"\"\r\n        CompletedStateName=\""+WorkflowStates[EndStateID].Name+"\"";

            // These IDs are read from the SharePoint list object, so the list must belong to a web
            // and site at this point.
            result+="\r\nListId=\""+WorkflowItemlist.ID.ToString()+"\"\r\nWebId=\""+WorkflowItemlist.ParentWeb.ID.ToString()+"\"\r\nSiteId=\""+WorkflowItemlist.ParentWeb.Site.ID.ToString()+"\"\r\n";

            // Each registered URI is declared with its assigned prefix, e.g. xmlns:ns0="…".
            foreach (String key in NameSpaceCollection.Keys)
            {
                result += "\r\n        xmlns:" + NameSpaceCollection[key] + "=\"" + key + "\"\r\n";
            }
    

        // Fixed data fields that generated activities bind to by name: __context, __item and
        // __initParams for activation, modify_guid, modify_contextdata and modify_user_id for
        // workflow modification, and choosenAction for the chosen branch.
        result += "\r\n        >\r\n<ns0:WBStateMachineWorkflowActivityWithData.WorkflowFields>\r\n<ns1:WorkflowDataField Name=\"__list\" Type=\"System.String\" />\r\n<ns1:WorkflowDataField Name=\"__item\" Type=\"System.Int32\" />\r\n<ns1:WorkflowDataField Name=\"__context\" Type=\"Microsoft.SharePoint.WorkflowActions.WorkflowContext\" />\r\n<ns1:WorkflowDataField Name=\"__initParams\" Type=\"Microsoft.SharePoint.Workflow.SPWorkflowActivationProperties\" />\r\n<ns1:WorkflowDataField Name=\"__workflowId\" Type=\"System.Guid\" />\r\n<ns1:WorkflowDataField Name=\"_x005f_Hashtable0\" Type=\"System.Collections.Hashtable\" />\r\n<ns1:WorkflowDataField Name=\"modify_guid\" Type=\"System.Guid\" />\r\n<ns1:WorkflowDataField Name=\"modify_contextdata\" Type=\"System.String\" />\r\n<ns1:WorkflowDataField Name=\"modify_user_id\" Type=\"System.Int32\" />\r\n<ns1:WorkflowDataField Name=\"choosenAction\" Type=\"System.String\" />";

            // One data field per workflow parameter, named by its positional id (WB_field_n) and
            // typed through WBVariableTypeHelper.
            for (i = 0; i < WorkflowFields.Count; i++)
            {
                result += "\r\n<ns1:WorkflowDataField Name=\"" + WorkflowFields[i].FieldName + "\" Type=\"" + Sysabex.WorkBox.Common.WBVariableTypeHelper.GetSharePointTypeString(WorkflowFields[i].FieldType) +"\" />";
            }

            // Each lookup declares its own LookupParameter_ field, typed by its current
            // VariableType.
            for (i = 0; i < WorkflowLookups.Count; i++)
            {
                result += WorkflowLookups[i].GenereateWorkflowParamsString();
            }

            for (i = 0; i < WorkflowAdditionalParameters.Count; i++)
            {
                result += "\r\n<ns1:WorkflowDataField Name=\"" + WorkflowAdditionalParameters[i].Name + "\" Type=\"" + Sysabex.WorkBox.Common.WBVariableTypeHelper.GetSharePointTypeString(WorkflowAdditionalParameters[i].VariableType) + "\" />";
            }

        result += "\r\n</ns0:WBStateMachineWorkflowActivityWithData.WorkflowFields>\r\n\r\n\r\n\r\n";
            



            // Header and field declarations come first, followed by the states and the closing
            // tag.
            return result+stateString;
        }


        /// <summary>
        /// Keys are namespace URIs and values are their prefixes; string keys use the dictionary's
        /// default case-sensitive comparison.
        /// </summary>
        public class WBNameSpaceCollection :Dictionary<String,String>
        {
            /// <summary>
            /// Increments only when a new URI is stored, so prefixes are dense: ns0, ns1, ns2 and
            /// so on in order of first registration.
            /// </summary>
            private int _number = 0;
            /// <summary>
            /// Registered first so they receive ns0 (the activity library) and ns1 (SharePoint
            /// workflow actions), the prefixes hard-coded throughout the generated markup.
            /// </summary>
            public WBNameSpaceCollection()
            {
                AddNameSpace("clr-namespace:Sysabex.WorkBox.Activities;Assembly=Sysabex.WorkBox.Activities, Version=1.0.0.0, Culture=neutral, PublicKeyToken=271166e142f58425");
                AddNameSpace("clr-namespace:Microsoft.SharePoint.WorkflowActions;Assembly=Microsoft.SharePoint.WorkflowActions, Version=12.0.0.0, Culture=neutral, PublicKeyToken=null");
            }

            /// <summary>
            /// A URI that is already present is ignored and keeps its prefix, and the counter does
            /// not move.
            /// </summary>
            public void AddNameSpace(String namespaceName)
            {
                if(!ContainsKey(namespaceName))
                {
                    Add(namespaceName,"ns"+_number.ToString());
                    _number++;
                }
            }
        }

        /// <summary>
        /// An extra workflow data field with an explicit type, declared after the lookup fields in
        /// WBWorkflow.Generate.
        /// </summary>
        public class WBAdditionalWorkflowParameter
        {
            public String Name;
            public Sysabex.WorkBox.Common.WBVariableType VariableType;

            /// <summary>
            /// The type text is converted by WBVariableTypeHelper.ParseFromXaml, the same parser
            /// WBField uses for its types.
            /// </summary>
            public WBAdditionalWorkflowParameter(String name, String type)
            {
                this.Name = name;
                VariableType = Sysabex.WorkBox.Common.WBVariableTypeHelper.ParseFromXaml(type);
            }

            public WBAdditionalWorkflowParameter(String name, Sysabex.WorkBox.Common.WBVariableType variableType)
            {
                this.Name = name;
                VariableType = variableType;
            }
        }
    }

    /// <summary>
    /// Ordered list of workflow parameters, searchable by GUID or by position.
    /// </summary>
    public class WBFieldCollection
    {
        private List<WBField> WBFieldList;
        /// <summary>
        /// Kept in step with the list only through Add.
        /// </summary>
        public int Count;
        public WBFieldCollection()
        {
            WBFieldList= new List<WBField>();

        }
        /// <summary>
        /// Linear search; returns null when no field has the GUID, which callers such as
        /// WBAction.GenerateWBXml then dereference.
        /// </summary>
        public WBField this[Guid _ID]
        {
            get
            {
                WBField f;
                for (int i = 0; i < WBFieldList.Count; i++)
                {
                    f=WBFieldList[i];
                    if(f.ID.Equals(_ID))
                    {
                        return f;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Position within insertion order; an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public WBField this[int i]
        {
            get
            {
                WBField f=WBFieldList[i];
                return f;
            }
        }
        public void Add(WBField wbField)
        {
            WBFieldList.Add(wbField);
            Count += 1;
        }


    }

    /// <summary>
    /// A workflow parameter: the generated FieldName is used for data fields and bindings, while
    /// the title and description are shown to users in the action context data.
    /// </summary>
    public class WBField
    {
        public Guid ID;
        
        public string FieldName;
        public Sysabex.WorkBox.Common.WBVariableType FieldType;
        public string FieldTitle;
        public string FieldDescription;
        
        public WBField(Guid _ID, string fieldName, string fieldType, string fieldTitle, string fieldDescription)
        {
            this.ID = _ID;
            this.FieldName = fieldName;
            // The type text is parsed once here; later output uses the parsed value.
            this.FieldType = Sysabex.WorkBox.Common.WBVariableTypeHelper.ParseFromXaml(fieldType);
            this.FieldTitle = fieldTitle;
            this.FieldDescription = fieldDescription;
        }
    }

    /// <summary>
    /// A value fetched at run time into its own data field, LookupParameter_&lt;Name&gt;, by an
    /// activity that Generate or GenerateForOutputParam emits.
    /// </summary>
    public class WBLookup
    {
        public Guid ID;
        public String Name;
        public WBWorkflow wbWorkflow;
        public String Path;
        /// <summary>
        /// Set only by Generate and GenerateForOutputParam; until one of them runs it holds the
        /// enum's default value, which is what the field declaration reflects.
        /// </summary>
        public Sysabex.WorkBox.Common.WBVariableType VariableType;
        /// <summary>
        /// Left at the enum's first member, SharePoint, when the path matches none of the known
        /// prefixes.
        /// </summary>
        public WBLookupType LookupType;
        public WBLookup(Guid id, String name, String path, WBWorkflow workflow)
        {
            ID = id;
            Name = name;            
            wbWorkflow = workflow;
            // The field keeps the path as given, including any leading slash; only the local copy
            // is trimmed for classification.
            Path = path;
            // An empty path makes Substring throw ArgumentOutOfRangeException; only one leading
            // slash is removed.
            if (path.Substring(0, 1) == "/") path = path.Substring(1);
            // Prefix tests ignore case: "/WorkflowParameters/<guid>" becomes WorkflowParams and
            // "SharePoint/…" becomes SharePoint; the prefixes do not overlap, so at most one test
            // matches.
            if (path.ToLower().IndexOf("sharepoint") == 0) LookupType = WBLookupType.SharePoint;
            if (path.ToLower().IndexOf("boxfunctions") == 0) LookupType = WBLookupType.BoxFunctions;
            if (path.ToLower().IndexOf("workflowdata") == 0) LookupType = WBLookupType.WorkflowData;
            if (path.ToLower().IndexOf("workflowparameters") == 0) LookupType = WBLookupType.WorkflowParams;
        }

        /// <summary>
        /// Declares the lookup's data field, e.g. Name "Lookup_0" gives a field named
        /// LookupParameter_Lookup_0.
        /// </summary>
        public String GenereateWorkflowParamsString()
        {
            String type = Sysabex.WorkBox.Common.WBVariableTypeHelper.GetSharePointTypeString(VariableType);
            String result = "\r\n<ns1:WorkflowDataField Name=\"" + GetWorkflowParamName() + "\" Type=\"" + type + "\" />";
            return result;

        }

        public String GetWorkflowParamName()
        {
            return "LookupParameter_" + Name;
        }

        /// <summary>
        /// Binding text for the lookup's field, e.g. {ActivityBind
        /// ROOT,Path=LookupParameter_Lookup_0}.
        /// </summary>
        public String GetBindingString()
        { 
           return "{ActivityBind ROOT,Path=" + GetWorkflowParamName() + "}";
        }

        /// <summary>
        /// Records the requested type, then emits the activity that fills the lookup field; the
        /// WorkflowData kind has no case and yields an empty string.
        /// </summary>
        public String Generate(Sysabex.WorkBox.Common.WBVariableType variableType, Boolean wbEncode)
        {
            VariableType = variableType;

            DotNETGenerator generator;

            String result=String.Empty;
            // This trims the stored Path itself, so later calls and GenerateForOutputParam see the
            // path without its leading slash.
            if(Path.Substring(0,1)=="/") Path=Path.Substring(1);
            switch (this.LookupType)
            {
                case WBLookupType.SharePoint:
                case WBLookupType.BoxFunctions:
                    generator = new DotNETGenerator(wbWorkflow);
                    String preXoml = String.Empty;
                    // The generator turns the path into a binding and may return extra markup
                    // through preXoml, which must come before the lookup activity that uses the
                    // binding.
                    String lookupPath = generator.RecognizeParamValue(this.Name, "Parameters", Path, DotNETGenerator.RecognizeReturnType.ActivityBind, Sysabex.WorkBox.Common.WBVariableType.Text, out preXoml,true);
                    result += preXoml;
                    result += "\r\n                    <ns0:WBLookupActivity x:Name=\"" + this.Name + "\" Path=\"" + lookupPath + "\" Param=\"" + this.GetBindingString() + "\" ReturnType=\"" + variableType.ToString() + "\" ListId=\"" + this.wbWorkflow.WorkflowItemlist.ID.ToString() + "\" Context=\"{ActivityBind ROOT,Path=__context}\" ItemId=\"{ActivityBind ROOT,Path=__item}\" WBEncode=\"" + wbEncode.ToString() + "\" " + DotNETGenerator.GetStandardParameters() + " />";
                    break;
                // The path names a workflow parameter, and the lookup copies that parameter's
                // value into its own field.
                case WBLookupType.WorkflowParams:
                    String path = this.Path;
                    // With empty entries removed, "WorkflowParameters/<guid>" splits into two
                    // parts, the GUID at index 1; a path with fewer segments throws
                    // IndexOutOfRangeException.
                    String[] pathSplit = path.Split(new String[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                    Guid fieldGuid = new Guid(pathSplit[1]);
                    // A GUID that matches no parameter gives null and the next line throws.
                    WBField field = this.wbWorkflow.WorkflowFields[fieldGuid];
                    result += "\r\n                    <ns0:WBLookupCopyFieldActivity x:Name=\"" + this.Name + "\"  FieldFrom=\"{ActivityBind ROOT,Path=" + field.FieldName + "}\" FieldTo=\"" + this.GetBindingString()+ "\" WBEncode=\"" + wbEncode.ToString() + "\" " + DotNETGenerator.GetStandardParameters() + " />";
                    break;

            }

            return result;
        }

        /// <summary>
        /// The reverse of the WorkflowParams case of Generate: copies the lookup field back into
        /// the workflow parameter named by the path, whatever LookupType is set.
        /// </summary>
        public String GenerateForOutputParam(Sysabex.WorkBox.Common.WBVariableType variableType)
        {
            VariableType = variableType;
            String path = this.Path;
            // Removing empty entries makes a leading slash harmless, so
            // "/WorkflowParameters/<guid>" and "WorkflowParameters/<guid>" give the same GUID.
            String[] pathSplit = path.Split(new String[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            Guid fieldGuid = new Guid(pathSplit[1]);
            WBField field = this.wbWorkflow.WorkflowFields[fieldGuid];
            String result = "\r\n                    <ns0:WBLookupCopyFieldActivity x:Name=\"" + this.Name + "\"  FieldTo=\"{ActivityBind ROOT,Path=" + field.FieldName + "}\" FieldFrom=\"" + this.GetBindingString() + "\" " + DotNETGenerator.GetStandardParameters() + " />";
            return result;
        }
    }

    /// <summary>
    /// Ordered lookups; the order is the order their fields are declared in the workflow header.
    /// </summary>
    public class WBLookupCollection
    {
        private List<WBLookup> WBLookupList;
        public int Count;
        public WBLookupCollection()
        {
            WBLookupList = new List<WBLookup>();

        }

        public WBLookup this[Guid _ID]
        {
            get
            {
                WBLookup f;
                for (int i = 0; i < WBLookupList.Count; i++)
                {
                    f = WBLookupList[i];
                    if (f.ID.Equals(_ID))
                    {
                        return f;
                    }
                }
                return null;
            }
        }

        public WBLookup this[int i]
        {
            get
            {
                WBLookup f = WBLookupList[i];
                return f;
            }
        }

        public void Add(WBLookup wbLookup)
        {
            WBLookupList.Add(wbLookup);
            Count += 1;
        }

        /// <summary>
        /// Inserting at the front makes this lookup's field declaration come before all lookups
        /// already present.
        /// </summary>
        public void AddFirst(WBLookup wbLookup)
        {
            WBLookupList.Insert(0, wbLookup);
            Count += 1;
        }
    }

    /// <summary>
    /// Ordered states: position decides rendering order and GUID lookup resolves action targets.
    /// </summary>
    public class WBStateCollection
    {
        private List<WBState> WBStateList;
        public int Count;
        public WBStateCollection()
        {
            WBStateList= new List<WBState>();
        }
        /// <summary>
        /// Linear search; returns null for an unknown GUID, including Guid.Empty when no Start or
        /// End state exists.
        /// </summary>
        public WBState this[Guid _ID]
        {
            get
            {
                WBState f;
                for (int i = 0; i < WBStateList.Count; i++)
                {
                    f=WBStateList[i];
                    if(f.ID.Equals(_ID))
                    {
                        return f;
                    }
                }
                return null;
            }
        }
        public WBState this[int i]
        {
            get
            {
                WBState f=WBStateList[i];
                return f;
            }
        }
        /// <summary>
        /// Count is raised before the list grows; since Add does nothing else, the two stay equal.
        /// </summary>
        public void Add(WBState wbState)
        {
            Count += 1;
            WBStateList.Add(wbState);

        }

    }

    /// <summary>
    /// Actions have no Count; they are reached through each state's ActionsGuids.
    /// </summary>
    public class WBActionCollection
    {
        private List<WBAction> WBActionList;
        public WBActionCollection()
        {
            WBActionList = new List<WBAction>();
        }
        /// <summary>
        /// Returns null for an unknown GUID; only callers in this model that look up state actions
        /// dereference it directly.
        /// </summary>
        public WBAction this[Guid _ID]
        {
            get
            {
                WBAction f;
                for (int i = 0; i < WBActionList.Count; i++)
                {
                    f = WBActionList[i];
                    if (f.ID.Equals(_ID))
                    {
                        return f;
                    }
                }
                return null;
            }
        }
        public WBAction this[int i]
        {
            get
            {
                WBAction f = WBActionList[i];
                return f;
            }
        }
        public void Add(WBAction wbAction)
        {

            WBActionList.Add(wbAction);

        }

    }

    /// <summary>
    /// Flat store of every activity; null from the GUID indexer is how activity chains and branches
    /// detect their end.
    /// </summary>
    public class WBActivityCollection
    {
        private List<WBActivity> WBActivityList;
        public WBActivityCollection()
        {
            WBActivityList = new List<WBActivity>();
        }
        /// <summary>
        /// Linear search; an unknown or all-zero GUID returns null, which WBAction and WBActivity
        /// treat as no further activity.
        /// </summary>
        public WBActivity this[Guid _ID]
        {
            get
            {
                WBActivity f;
                for (int i = 0; i < WBActivityList.Count; i++)
                {
                    f = WBActivityList[i];
                    if (f.ID.Equals(_ID))
                    {
                        return f;
                    }
                }
                return null;
            }
        }
        public WBActivity this[int i]
        {
            get
            {
                WBActivity f = WBActivityList[i];
                return f;
            }
        }
        public void Add(WBActivity wbActivity)
        {

            WBActivityList.Add(wbActivity);

        }

    }

    /// <summary>
    /// Start and Finish come from the source "Start" and "End" types; every other type is Typical.
    /// </summary>
    public enum StateType
    {
        Start, 
        Finish, 
        Typical
    }

    /// <summary>
    /// A workflow state; ActionsGuids holds its outgoing actions and ListFieldsPermissions its
    /// per-field form rights.
    /// </summary>
    public class WBState
    {
        public Guid ID;
        public WBWorkflow wbWorkflow;
        public StateType Type;
        /// <summary>
        /// Outgoing action GUIDs in document order; the index decides the branch number and the
        /// rule name suffix.
        /// </summary>
        public List<Guid> ActionsGuids;
        public ListFieldPermissionCollection ListFieldsPermissions;
        public String Name;
        public String Title ;

        public WBState(Guid _ID, StateType type, WBWorkflow workflow, String name, String title)
        {
            ID = _ID;
            Type = type;
            wbWorkflow = workflow;
            Name = name;
            Title = title;
            ActionsGuids = new List<Guid>();
            ListFieldsPermissions = new ListFieldPermissionCollection();
        }

        /// <summary>
        /// Returns the StateActivity markup for this state; the Typical case also registers one
        /// condition rule per outgoing action.
        /// </summary>
        public String Generate()
        {
            String result = String.Empty;
            switch (Type)
            {
                case StateType.Start:
                    // The start state handles activation and enables modification, then runs only
                    // its first outgoing action; a start state with no actions makes
                    // ActionsGuids[0] throw ArgumentOutOfRangeException.
                    result += "\r\n<StateActivity xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\"\r\nxmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"\r\nx:Name=\"" + this.Name + "\"\r\n>\r\n    <EventDrivenActivity>\r\n        <ns1:OnWorkflowActivated WorkflowProperties=\"{ActivityBind ROOT,Path=__initParams}\"\r\n        x:Name=\"" + this.Name + "_onWorkflowActivated\"\r\n        >\r\n            <ns1:OnWorkflowActivated.CorrelationToken>\r\n                <wf0:CorrelationToken Name=\"refObject\"\r\n                OwnerActivityName=\"ROOT\"\r\n                xmlns:wf0=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" />\r\n            </ns1:OnWorkflowActivated.CorrelationToken>\r\n        </ns1:OnWorkflowActivated>\r\n        <ns1:ApplyActivation __Context=\"{ActivityBind ROOT,Path=__context}\" x:Name=\"" + this.Name + "_applyActivation\" __WorkflowProperties=\"{ActivityBind ROOT,Path=__initParams}\" />\r\n        <ns1:LogToHistoryListActivity x:Name=\"" + this.Name + "_logToHistoryActivity1\" OtherData=\"{x:Null}\" HistoryDescription=\"State:Start\" HistoryOutcome=\"{x:Null}\" UserId=\"{ActivityBind ROOT,Path=__context.Web.CurrentUser.ID}\" Duration=\"00:00:00\" EventId=\"None\" />\r\n        <ns1:LogToHistoryListActivity x:Name=\"" + this.Name + "_logToHistoryActivity2\" OtherData=\"{x:Null}\" HistoryDescription=\"Action:Inicjalizacja\" HistoryOutcome=\"{x:Null}\" UserId=\"{ActivityBind ROOT,Path=__context.Web.CurrentUser.ID}\" Duration=\"00:00:00\" EventId=\"None\" />\r\n\r\n\t\t\t<ns1:EnableWorkflowModification ModificationId=\"{ActivityBind ROOT,Path=modify_guid}\" x:Name=\"" + this.Name + "_enableWorkflowModification\" ContextData=\"\">\r\n    \t\t    <ns1:EnableWorkflowModification.CorrelationToken>\r\n\t\t\t\t    <wf0:CorrelationToken Name=\"modifyToken\" OwnerActivityName=\"ROOT\" xmlns:wf0=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" />\r\n\t\t\t    </ns1:EnableWorkflowModification.CorrelationToken>\r\n\t\t\t</ns1:EnableWorkflowModification>\r\n\r\n        " + this.wbWorkflow.WorkflowActions[this.ActionsGuids[0]].GenerateXoml();

                    // If that action leads directly to the end state, the item is shown as
                    // finished right away.
                    if (this.wbWorkflow.WorkflowActions[this.ActionsGuids[0]].NextState.Equals(this.wbWorkflow.EndStateID))
                    {
                        result += "\r\n                                <ns0:WBShowState ListGuid=\"{}{" + this.wbWorkflow.WorkflowItemlist.ID.ToString() + "}\" ListItemId=\"{ActivityBind ROOT,Path=__item}\" StateName=\"" + WorkBoxWebServiceTest_Resource.FinishedStateTitle +"\" WorkflowName=\"" + System.Web.HttpUtility.HtmlEncode(this.wbWorkflow.Title) + "\" WorkflowFieldInternalName=\"" + this.wbWorkflow.WorkflowFieldInternalName + "\" x:Name=\"" + this.Name + "__workBoxShowState_finish_" + this.wbWorkflow.WorkflowActions[this.ActionsGuids[0]].Name + "\" " + DotNETGenerator.GetStandardParameters() + " />\r\n";
                    }
                    // Moves unconditionally to the first action's target state.
                    result += "\r\n \r\n        <SetStateActivity x:Name=\"" + this.Name + "_setStateActivity_InStart\" TargetStateName=\"" + this.wbWorkflow.WorkflowStates[this.wbWorkflow.WorkflowActions[this.ActionsGuids[0]].NextState].Name + "\" />\r\n    </EventDrivenActivity>\r\n</StateActivity>";
                    break;

                case StateType.Finish:
                    // The end state is empty; the fixed-name helper state emitted with it only
                    // listens for modification events.
                    result += "\r\n<StateActivity xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\"\r\nxmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"\r\nx:Name=\"" + this.Name + "\"\r\n>\r\n</StateActivity>\r\n\r\n<StateActivity x:Name=\"WorkBoxState_Helper\">\r\n\t<EventDrivenActivity x:Name=\"WorkBoxState_Helper_eventDrivenActivity\">\r\n\t\t<ns1:OnWorkflowModified ModificationId=\"{ActivityBind ROOT,Path=modify_guid}\" x:Name=\"WorkBoxState_Helper_onWorkflowModified\" ContextData=\"{ActivityBind ROOT,Path=modify_contextdata}\" >\r\n\t\t\t\t<ns1:OnWorkflowModified.CorrelationToken>\r\n\t\t\t\t\t<wf0:CorrelationToken Name=\"modifyToken\" OwnerActivityName=\"ROOT\" xmlns:wf0=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" />\r\n\t\t\t\t</ns1:OnWorkflowModified.CorrelationToken>\r\n\t\t\t</ns1:OnWorkflowModified>\r\n\t</EventDrivenActivity>\r\n</StateActivity>\r\n";
                    break;

                case StateType.Typical:

                    // On entry, shows the state title on the item and logs it; HTML-encoding keeps
                    // quotes in titles from breaking the attributes.
                    result += "\r\n<StateActivity x:Name=\"" + this.Name + "\">\r\n\t\t<StateInitializationActivity x:Name=\"" + this.Name + "_stateInitializationActivity\">\r\n\t\t\t<ns0:WBShowState ListGuid=\"{}{" + this.wbWorkflow.WorkflowItemlist.ID.ToString() + "}\" ListItemId=\"{ActivityBind ROOT,Path=__item}\" StateName=\"" + System.Web.HttpUtility.HtmlEncode(this.Title) + "\" WorkflowName=\"" + System.Web.HttpUtility.HtmlEncode(this.wbWorkflow.Title) + "\" WorkflowFieldInternalName=\"" + this.wbWorkflow.WorkflowFieldInternalName + "\" x:Name=\"" + this.Name + "__workBoxShowState\" " + DotNETGenerator.GetStandardParameters() + " />\r\n\t\t\t<ns1:LogToHistoryListActivity x:Name=\"" + this.Name + "_logToHistoryListActivity\" OtherData=\"{x:Null}\" HistoryDescription=\"State:" + System.Web.HttpUtility.HtmlEncode(this.Title) + "\" HistoryOutcome=\"{x:Null}\" UserId=\"{ActivityBind ROOT,Path=modify_user_id}\" Duration=\"00:00:00\" EventId=\"None\" />";

                    // The ContextData attribute starts with "WorkBox:" followed by the encoded
                    // state description built below; the attribute's closing quote is added
                    // further down.
                    result += "\r\n                        <ns0:WBSaveDataToFile __ActivationProperties=\"{ActivityBind ROOT,Path=__initParams}\" x:Name=\"" + this.Name + "_workBoxSaveDataToFile\" WorkflowID=\"{ActivityBind ROOT,Path=__workflowId}\"  " + DotNETGenerator.GetStandardParameters()+" ContextData=\"WorkBox:";
                    // The description lists this state's actions, empty placeholders for the
                    // chosen action and user, and the field permissions.
                    String contextData = "<State><StateName>" + System.Web.HttpUtility.HtmlEncode(this.Name) + "</StateName><Actions>";
                    int actionNumber = 0;
                    int j = 0;
                    // Each outgoing action contributes its Action element, with fields and allowed
                    // or denied actors, via GenerateWBXml.
                    for (actionNumber = 0; actionNumber < this.ActionsGuids.Count; actionNumber++)
                    {
                        contextData += this.wbWorkflow.WorkflowActions[this.ActionsGuids[actionNumber]].GenerateWBXml();
                    }
                    contextData += "</Actions><ChoosenAction></ChoosenAction><User><UserName></UserName><UserId></UserId></User>";
                    //dodajemy info o prawach do poszczegolnych pol
                    contextData += "<ListFields>";
                    // The actionNumber variable is reused here as the index into the field
                    // permissions.
                    for (actionNumber = 0; actionNumber < ListFieldsPermissions.Count; actionNumber++)
                    {
                        ListFieldPermission cPermission = ListFieldsPermissions[actionNumber];
                        contextData += cPermission.GenerateWBXml();
                    }
                    contextData += "</ListFields>";

                    contextData+="</State>";
                    // The whole description is encoded with WBHtmlEncode before it goes inside the
                    // double-quoted attribute.
                    contextData =Sysabex.WorkBox.Common.WorkBoxXMLParser.WBHtmlEncode(contextData);
                    
                    result+=contextData;
                
                    // Waits for a workflow modification, takes the acting user id from its context
                    // data, and binds the ChoosenAction value into the choosenAction field that
                    // the branch rules read.
                    result+="\"/>\r\n\r\n\t\t</StateInitializationActivity>\r\n\t\t<EventDrivenActivity x:Name=\""+this.Name + "_eventDrivenActivity\">\r\n\t\t\t<ns1:OnWorkflowModified ModificationId=\"{ActivityBind ROOT,Path=modify_guid}\" x:Name=\"" + this.Name + "_onWorkflowModified\" ContextData=\"{ActivityBind ROOT,Path=modify_contextdata}\" >\r\n\t\t\t\t<ns1:OnWorkflowModified.CorrelationToken>\r\n\t\t\t\t\t<wf0:CorrelationToken Name=\"modifyToken\" OwnerActivityName=\"ROOT\" xmlns:wf0=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" />\r\n\t\t\t\t</ns1:OnWorkflowModified.CorrelationToken>\r\n\t\t\t</ns1:OnWorkflowModified>\r\n\t\t\t<ns0:WBUserIdFromModifyContext ContextData=\"{ActivityBind ROOT,Path=modify_contextdata}\" UserId=\"{ActivityBind ROOT,Path=modify_user_id}\" x:Name=\"" + this.Name + "_workBoxUserIdFromModifyContext\" "+DotNETGenerator.GetStandardParameters()+" />\r\n\t\t\t<ns0:WBBindParams x:Name=\"" + this.Name + "_workBoxBindParams_Action\" Param=\"{ActivityBind ROOT,Path=choosenAction}\" ParamName=\"ChoosenAction\" ParamType=\"String\" ContextData=\"{ActivityBind ROOT,Path=modify_contextdata}\" " + DotNETGenerator.GetStandardParameters() + " />";

                    result += "\r\n\t   \t\t<IfElseActivity x:Name=\"" + this.Name + "_ifElseActivity\">";
                    // One if/else branch per outgoing action, in ActionsGuids order.
                    for (actionNumber = 0; actionNumber < ActionsGuids.Count; actionNumber++)
                    {
                        WBAction wbAction = this.wbWorkflow.WorkflowActions[this.ActionsGuids[actionNumber]];
                        // E.g. state WorkBoxState_2 with action WB_action_5 at index 1 gives rule
                        // WorkBoxState_2_rule1, registered against the name WB_action_5.
                        String ruleName = this.Name + "_rule" + actionNumber.ToString();
                        wbWorkflow.rulesGenerator.AddActionRule(ruleName, wbAction.Name);
                        result += "\r\n\t          \t<IfElseBranchActivity x:Name=\"" + this.Name + "_ifElseBranchActivity" + actionNumber.ToString() + "\">\r\n\t\t\t\t\t<IfElseBranchActivity.Condition>\r\n\t  \t\t\t\t\t<RuleConditionReference ConditionName=\"" + ruleName + "\" />\r\n\t          \t\t</IfElseBranchActivity.Condition>\r\n\t          \t\t<ns1:LogToHistoryListActivity x:Name=\"" + this.Name + "_logToHistoryListActivityInBranch" + actionNumber.ToString() + "\" OtherData=\"{x:Null}\" HistoryDescription=\"Action:" + System.Web.HttpUtility.HtmlEncode(wbAction.Title) + "\" HistoryOutcome=\"{x:Null}\" UserId=\"{ActivityBind ROOT,Path=modify_user_id}\" Duration=\"00:00:00\" EventId=\"None\" />";
                        // Binds each of the action's parameters from the modification context into
                        // its data field before the action's activities run; a parameter GUID with
                        // no field makes the field access throw.
                        for (j = 0; j < wbAction.Fields.Count; j++)
                        {
                            WBField field = wbWorkflow.WorkflowFields[wbAction.Fields[j]];
                            result += "\r\n\t\t\t<ns0:WBBindParams x:Name=\"" + this.Name + "_workBoxBindParams_" + wbAction.Name + "_" + j.ToString() + "\" Param=\"{ActivityBind ROOT,Path=" + field.FieldName + "}\" ParamType=\"" + field.FieldType.ToString() + "\" ParamName=\"" + field.FieldName + "\" ContextData=\"{ActivityBind ROOT,Path=modify_contextdata}\" " + DotNETGenerator.GetStandardParameters() + " />";
                        }
                        result += wbAction.GenerateXoml();
                        // Leaving for the end state also shows the finished title and deletes the
                        // data file written by WBSaveDataToFile.
                        if (wbAction.NextState.Equals(this.wbWorkflow.EndStateID))
                        {
                            result += "\r\n                                <ns0:WBShowState ListGuid=\"{}{" + this.wbWorkflow.WorkflowItemlist.ID.ToString() + "}\" ListItemId=\"{ActivityBind ROOT,Path=__item}\" StateName=\"" + WorkBoxWebServiceTest_Resource.FinishedStateTitle + "\" WorkflowName=\"" + System.Web.HttpUtility.HtmlEncode(this.wbWorkflow.Title) + "\" WorkflowFieldInternalName=\"" + this.wbWorkflow.WorkflowFieldInternalName + "\" x:Name=\"" + this.Name + "__workBoxShowState_finish_" + wbAction.Name + "\" " + DotNETGenerator.GetStandardParameters() + " />\r\n                                <ns0:WBDeleteDataFile __ActivationProperties=\"{ActivityBind ROOT,Path=__initParams}\" x:Name=\"" + this.Name + "_workBoxDeleteDataFile_" + wbAction.Name + "\"  " + DotNETGenerator.GetStandardParameters() + " />";
                        }
                        
                        // Each branch ends by moving to its action's target state.
                        result += "\r\n\t      \t    \t<SetStateActivity x:Name=\"" + this.Name + "_setStateActivityBranch" + actionNumber.ToString() + "\" TargetStateName=\"" + wbWorkflow.WorkflowStates[wbAction.NextState].Name + "\" />\r\n                    </IfElseBranchActivity>";
                    }
                    result += "\r\n\t    </IfElseActivity>\r\n\t</EventDrivenActivity>\r\n</StateActivity>";
                    break;
            }
            return result;
            
        }

        /// <summary>
        /// List of field permissions that can also be read by field name.
        /// </summary>
        public class ListFieldPermissionCollection : List<ListFieldPermission>
        {
            /// <summary>
            /// Returns the entry whose Name matches exactly, case-sensitive; otherwise creates,
            /// appends and returns a new empty entry, so reading an unknown name grows the list.
            /// </summary>
            public ListFieldPermission this[String name ]
            {
                get 
                {
                    foreach (ListFieldPermission item in this)
	                {
                        if (item.Name.Equals(name))
                        {
                            return item;
                        }
	                }
                    ListFieldPermission field = new ListFieldPermission(name);
                    this.Add(field);
                    return field;

                }
            }
        }

        /// <summary>
        /// Actor names allowed or denied on the display and edit forms for one list field.
        /// </summary>
        public class ListFieldPermission
        {
            public String Name;
            public List<String> AllowDisplay;
            public List<String> DisallowDisplay;
            public List<String> AllowEdit;
            public List<String> DisallowEdit;

            public ListFieldPermission(String name)
            {
                Name = name;                
                AllowDisplay = new List<string>();
                DisallowDisplay = new List<string>(); 
                AllowEdit = new List<string>();
                DisallowEdit = new List<string>();
            }
            /// <summary>
            /// E.g. AllowEdit {"A","B"} and nothing else gives &lt;ListField
            /// Name="X"&gt;&lt;EditForm&gt;&lt;Allow&gt;A;B&lt;/Allow&gt;&lt;Disallow&gt;&lt;/Disallow&gt;&lt;/EditForm&gt;&lt;DispForm&gt;&lt;Allow&gt;&lt;/Allow&gt;&lt;Disallow&gt;&lt;/Disallow&gt;&lt;/DispForm&gt;&lt;/ListField&gt;.
            /// </summary>
            public String GenerateWBXml()
            {
                String result = String.Empty;

                result += "<ListField Name=\""+Name+"\">";
                result+="<EditForm><Allow>";
                int i=0;
                for(i=0;i<this.AllowEdit.Count;i++)
                {
                    result+=AllowEdit[i];
                    // The separator goes between names only, never after the last one.
                    if(i<AllowEdit.Count-1)
                    {
                        result+=";";
                    }
                }
                result+="</Allow><Disallow>";
                i=0;
                for(i=0;i<this.DisallowEdit.Count;i++)
                {
                    result+=DisallowEdit[i];
                    if(i<DisallowEdit.Count-1)
                    {
                        result+=";";
                    }
                }
                result+="</Disallow></EditForm><DispForm><Allow>";
                i=0;
                for(i=0;i<this.AllowDisplay.Count;i++)
                {
                    result+=AllowDisplay[i];
                    if(i<AllowDisplay.Count-1)
                    {
                        result+=";";
                    }
                }
                result+="</Allow><Disallow>";
                i=0;
                for(i=0;i<this.DisallowDisplay.Count;i++)
                {
                    result+=DisallowDisplay[i];
                    if(i<DisallowDisplay.Count-1)
                    {
                        result+=";";
                    }
                }
                result+="</Disallow></DispForm></ListField>";

                return result;

            }
        }

    }

    /// <summary>
    /// GUID-searchable list of workflows; it has no positional indexer or count.
    /// </summary>
    public class WBWorkflowCollection
    {
        private List<WBWorkflow> WBWorkflowList;
        public WBWorkflowCollection()
        {
            WBWorkflowList = new List<WBWorkflow>();

        }
        public WBWorkflow this[Guid _ID]
        {
            get
            {
                WBWorkflow f;
                for (int i = 0; i < WBWorkflowList.Count; i++)
                {
                    f=WBWorkflowList[i];
                    if(f.ID.Equals(_ID))
                    {
                        return f;
                    }
                }
                return null;
            }
        }


        public void Add(WBWorkflow wbWorkflow)
        {

            WBWorkflowList.Add(wbWorkflow);

        }

    }

    /// <summary>
    /// A transition out of a state: holds its parameters, its first activity, its target state and
    /// the actors allowed or denied to choose it.
    /// </summary>
    public class WBAction
    {
        public Guid ID;
        private WBWorkflow wbWorkflow;
        public List<Guid> Fields;
        public String Name;
        public String Title;
        public String Description;
        /// <summary>
        /// Start of this action's activity chain; a GUID matching no activity makes the action emit
        /// no activities.
        /// </summary>
        public Guid FirstActivityGuid;
        /// <summary>
        /// ID of the target state, compared with the workflow's EndStateID to detect finishing
        /// transitions.
        /// </summary>
        public Guid NextState;
        public List<String> Allow;
        public List<String> Disallow;
        public WBAction(Guid _ID, WBWorkflow workflow,String name, String title,String description)
        {
            ID = _ID;
            wbWorkflow = workflow;
            Fields = new List<Guid>();
            Allow= new List<string>();
            Disallow= new List<string>();
            Name = name;
            Title = title;
            Description = description;
        }


        /// <summary>
        /// Renders the chain starting at the first activity, with base name Name + "_activity" and
        /// counter 0, e.g. WB_action_1_activity0 for the first activity.
        /// </summary>
        public String GenerateXoml()
        {
            String result = String.Empty;
            WBActivity firstActivity = wbWorkflow.WorkflowActivities[FirstActivityGuid];
            if (firstActivity != null)
            {
                result += firstActivity.GenerateXoml(Name + "_activity", 0);
            }
            return result;
        }


        /// <summary>
        /// Builds the Action element placed in a state's context data; titles and descriptions are
        /// encoded with EncodeHtmlWithEnter, while names and actors are inserted as they are.
        /// </summary>
        public string GenerateWBXml()
        {
            String result = String.Empty;
            // The title joins the workflow and action titles, e.g. workflow "Leave" and action
            // "Approve" give "Leave: Approve".
            result += "<Action Name=\""+this.Name+"\" Title=\"" + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnter (wbWorkflow.Title)+ ": "+ Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnter(this.Title) + "\" Description=\""+Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnter(this.Description) +"\" >";
            result+="<Fields>";
            int i=0;
            for(i=0;i<this.Fields.Count;i++)
            {
                WBField field = wbWorkflow.WorkflowFields[Fields[i]];
                // Each field's title gets a trailing colon; FieldValue is left empty.
                result+="<Field Name=\""+field.FieldName+"\" Title=\""+Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnter (field.FieldTitle)+":\">";
                result+="<FieldValue></FieldValue>";
                result+="<FieldType>"+field.FieldType.ToString()+"</FieldType>";
                result+="</Field>";
            }
            result+="</Fields>";
            result += "<Allow>";
            i = 0;
            // Actors are joined with ";" and no trailing separator, as in
            // ListFieldPermission.GenerateWBXml.
            for (i = 0; i < this.Allow.Count; i++)
            {
                result += Allow[i];
                if (i < Allow.Count - 1)
                {
                    result += ";";
                }
            }
            result += "</Allow>";
            result += "<Disallow>";
            i = 0;
            for (i = 0; i < this.Disallow.Count; i++)
            {
                result += Disallow[i];
                if (i < Disallow.Count - 1)
                {
                    result += ";";
                }
            }
            result += "</Disallow>";
            result+="</Action>";
            return result;

        }
    }

    /// <summary>
    /// One step of an action: either a concrete activity of the named type or, when it has exactly
    /// two children, an if/else over its Condition parameter; NextActivityGuid continues the
    /// sequence.
    /// </summary>
    public class WBActivity
    {
        public Guid ID;
        private WBWorkflow wbWorkflow;
        public String Type;
        public String TypeNamespace;
        public DotNETGenerator.ActivityParamCollection ActivityParams;
        public Guid NextActivityGuid;
        /// <summary>
        /// Exactly two entries make this activity a condition; any other count is ignored for
        /// branching.
        /// </summary>
        public List<Guid> ChildListGuids;

        public WBActivity(Guid _ID, WBWorkflow workflow, DotNETGenerator.ActivityParamCollection activityParams, String type, String typeNamespace, Guid nextActivityGuid, List<Guid> childListGuids)
        {
            ID = _ID;
            wbWorkflow = workflow;
            ActivityParams = activityParams;
            Type = type;
            TypeNamespace = typeNamespace;
            NextActivityGuid = nextActivityGuid;
            ChildListGuids = childListGuids;
        }

        /// <summary>
        /// Renders this activity, its branches if any, and then recursively the rest of the chain;
        /// number makes names unique along the chain, and a cycle in next or child links would
        /// recurse without end.
        /// </summary>
        public String GenerateXoml(String activityName, int number)
        {
            String result = String.Empty;
            DotNETGenerator generator = new DotNETGenerator(wbWorkflow);
            // A conditional activity emits no activity of its own type; it acts only as the
            // if/else condition.
            if (ChildListGuids.Count != 2)
            {
                switch (Type)
                {
                    case "WBActivity_SaveParameterToItem":
                        result += generator.GenerateSaveParameterToItem(activityName, ActivityParams);
                        break;
                    case "WBActivity_SendMail":
                        result += generator.GenerateSendMail(activityName, ActivityParams);
                        break;

                    case "WBActivity_SaveParameterToItemEL":
                        result += generator.GenerateSaveParameterToItemEL(activityName, ActivityParams);
                        break;
                    default:
                        // Unlike the three special types, the default name includes the counter,
                        // e.g. WB_action_1_activity0.
                        result += generator.GenerateActivity(Type, TypeNamespace, ActivityParams, activityName + number.ToString());
                        break;
                }
            }
            // The counter moves on even for a conditional activity, so it names the if/else and
            // its successor.
            number += 1;
            

            // With the counter at 2 and base WB_action_1_activity, this emits
            // WB_action_1_activity_IfElse_2 with branches _IfElse_2_0 and _IfElse_2_1.
            if (ChildListGuids.Count == 2)
            {
                String preXoml = String.Empty;
                String allCode = String.Empty;
                allCode += "\r\n        <IfElseActivity x:Name=\"" + activityName + "_IfElse_" + number.ToString() + "\">\r\n";
                // Requires a parameter named "Condition". The extra markup returned through
                // preXoml is placed ahead of the if/else.
                String valueWithBinding = generator.RecognizeActivityParamValue(activityName + "_IfElse_" + number.ToString(), ActivityParams["Condition"], DotNETGenerator.RecognizeReturnType.ActivityBind, Sysabex.WorkBox.Common.WBVariableType.Text, out preXoml, true); ;                
                Boolean conditionTrueMode = true;
                int i = 0;
                // Branch 0 runs when the condition is true and branch 1 when it is false.
                for (i = 0; i < ChildListGuids.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            conditionTrueMode = true;
                            break;
                        case 1:
                            conditionTrueMode = false;
                            break;
                    }
                    allCode += "\r\n                        <IfElseBranchActivity x:Name=\"" + activityName + "_IfElse_" + number.ToString() + "_" + i.ToString() + "\">\r\n\t\t\t\t\t<IfElseBranchActivity.Condition>\r\n";
                    // Both branches share the same condition value and differ only in
                    // ConditionBehaviour.
                    allCode += "<ns0:WBIfElseCondition ConditionValue=\"" + valueWithBinding + "\" ConditionBehaviour=\"" + conditionTrueMode.ToString() + "\"  " + DotNETGenerator.GetStandardParameters() + " />";
                    allCode += "\r\n\t          \t\t</IfElseBranchActivity.Condition>\r\n";
                    WBActivity activity = wbWorkflow.WorkflowActivities[ChildListGuids[i]];
                    if (activity != null)
                    {   
                        // Each child chain starts a fresh counter under its own base, e.g.
                        // WB_action_1_activity2_0, so its first default activity becomes
                        // WB_action_1_activity2_00.
                        allCode += activity.GenerateXoml(activityName + number.ToString() + "_" + i.ToString(), 0);
                    }
                    allCode += "\r\n</IfElseBranchActivity>\r\n";
                }

                allCode += "      \t          \t\r\n\t    </IfElseActivity>\r\n";
                // Markup returned while resolving the condition must come before the if/else that
                // binds to it.
                result += preXoml;
                result += allCode;
            }
            // The successor reuses the same base name with the incremented counter; an unknown
            // GUID ends the chain.
            WBActivity nextActivity = wbWorkflow.WorkflowActivities[NextActivityGuid];
            if (nextActivity != null)
            {
                result += nextActivity.GenerateXoml(activityName, number);
            }
            return result;
        }
    }

    /// <summary>
    /// SharePoint, as the first member, is also the value a lookup keeps when its path has no
    /// recognised prefix.
    /// </summary>
    public enum WBLookupType { SharePoint, WorkflowParams, WorkflowData,BoxFunctions }
    }
}
