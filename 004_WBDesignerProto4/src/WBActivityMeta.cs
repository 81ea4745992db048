/*
 * Holds one workflow activity's data: its type, a name-to-value parameter dictionary, the guids of
 * its child containers, the guid of the next activity and a parent guid. It can also link to its
 * on-screen control. One constructor takes only a type and lets WBActivityTypeGenerator fill in
 * the parameters. Another rebuilds the activity from deserialized records: it looks up the type by
 * name and namespace and then overwrites the generated defaults. GetXAML writes the activity back
 * as one namespaced element, and filter parameters come out as a lookup path plus a filter guid.
 * Remove relies on ActivityControl to reach the diagram, so CreateActivityControl must have run
 * first.
 */
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Browser;
using System.Xml.Serialization;

namespace WBDesignerProto4
{
    /// <summary>
    /// Represents the data structure storing activity data in workbench domain
    /// </summary>
    public class WBActivityMeta : WBMetaBaseObject
    {
        /// <summary>
        /// List of the elements the next activities will be placed in
        /// </summary>
        public List<Guid> ChildListGuids;

        /// <summary>
        /// Guid of the Next Activity
        /// </summary>
        public Guid NextActivityGuid = Guid.Empty;  

        // object data
        public Dictionary<string, string> Parameters;   // activity data
        /// <summary>
        /// May be null; GetXAML writes empty type and namespace names in that case.
        /// </summary>
        public WBActivityType ActivityType;
          
     
        /*																											
         * Object settings			
         */
        public WBActivityControl ActivityControl;

        /// <summary>
        /// Written out by GetXAML as the parent GUID attribute and read back by the XML
        /// constructor.
        /// </summary>
        public Guid ParentObjectGUID {get; set;}

        /// <summary>
        /// WorkBench Activity Constructor
        /// </summary>
        public WBActivityMeta()
        {
         
        }

        /// <summary>
        /// Creates a WBActivity which does not contain any object references
        /// </summary>
        /// <returns></returns>
        public WBActivityMeta CopyWithOutRefs()
        {
            // The copy gets new child-guid and parameter collections, so adding or removing
            // entries on it leaves this object unchanged. ActivityControl is not set and stays
            // null.
            WBActivityMeta activity = new WBActivityMeta();

            activity.ParentObjectGUID = this.ParentObjectGUID;
            activity.GUID = this.GUID;
            activity.NextActivityGuid = this.NextActivityGuid;

            activity.ChildListGuids = new List<Guid>();
            
            // ChildListGuids and Parameters must both be non-null here, or the foreach throws a
            // NullReferenceException.
            foreach (Guid childId in this.ChildListGuids)
            {
                activity.ChildListGuids.Add(childId);
            }

            activity.Parameters = new Dictionary<string, string>();

            foreach (string key in this.Parameters.Keys)
            {
                activity.Parameters.Add(key, Parameters[key]);
            }
            
            activity.ActivityType = this.ActivityType;

            return activity;
        }
        /// <summary>
        /// WorkBench Activity Constructor
        /// </summary>
		public WBActivityMeta(WBActivityType activityType)
        {
            this.ActivityType = activityType;
            // The XML constructor depends on this call to create ChildListGuids and Parameters,
            // because it assigns into them instead of creating them.
            WBActivityTypeGenerator.SetActivityParameters(this.ActivityType, this);          
        }

        /// <summary>
        /// WorkBench Activity Constructor (XML ported)
        /// </summary>
		public WBActivityMeta(
            WBActivity activity, 
            List<WBActivityChildGuid> activityChildGuidList, 
            List<WBActivityParameter> activityParameterList)
        {
            // Base Object Settings
            this.GUID = WBHelper.CreateGuidFromString(activity.GUID);  

            // Activity Type
            this.ActivityType = WBObjectManager.wbActivityTypeCollection[activity.TypeName, activity.TypeNamespaceName];
            // Child guids are assigned by index, not added. ChildListGuids must already hold at
            // least as many entries as activityChildGuidList, or the list indexer throws an
            // ArgumentOutOfRangeException.
            WBActivityTypeGenerator.SetActivityParameters(this.ActivityType, this);                      

            // Copying Child List     
            int i = 0;

		  // Setting Child List
		    for (i = 0; i < activityChildGuidList.Count; i++)
            {   
			 // Adding GUID
                this.ChildListGuids[i] = new Guid(activityChildGuidList[i].GUID);                                     
            }	
			

            // Copying Parameters
            for (i = 0; i < activityParameterList.Count; i++)
            {
                // A parameter with a non-empty FilterGUID gets its value rewritten to "[" +
                // cFilter + ":" + guid + "]", the same token form that GetXAML's regex searches
                // for. This changes the record in the caller's list, not just this object.
                if ((activityParameterList[i].FilterGUID != null) && (activityParameterList[i].FilterGUID != ""))
                {
                    activityParameterList[i].ParameterValue = @"[" + WBHelper.cFilter + @":" + activityParameterList[i].FilterGUID + @"]";
                }

                //add parameter
                this.Parameters[activityParameterList[i].ParameterName] = activityParameterList[i].ParameterValue;
            }                       

            // The parent and next guids are read last, after the type defaults and parameters are
            // in place.
            this.ParentObjectGUID = WBHelper.CreateGuidFromString(activity.ParentObjectGUID);
            
            this.NextActivityGuid = WBHelper.CreateGuidFromString(activity.NextActivityGuid);
        }

        /// <summary>
        /// serializes the metamodel WBActivityMeta
        /// </summary>
        public string GetXAML()
        {
            // Built by plain concatenation into one element. It holds attributes for GUID, parent
            // GUID, type name, type namespace and next activity, then a child-guid collection
            // element and a parameter collection element, in that order.
            string result = "";
            result += @"<" + WBHelper.cNamespaceName + ":" + WBHelper.cWBActivity;

            result += @" " + WBHelper.cGUIDPropertyName + @"=""" + this.GUID.ToString() + @"""";

            result += @" " + WBHelper.cParentGUIDPropertyName + @"=""" + this.ParentObjectGUID.ToString() + @"""";
            

            if (this.ActivityType != null)
            {
                result += @" " + WBHelper.cTypeNamePropertyName + @"=""" + this.ActivityType.Name + @"""";
            }
            else
            {
                result += @" " + WBHelper.cTypeNamePropertyName + @"=""""";
            }            

            // Like the type name above, a null type writes an empty namespace name.
            result += @" TypeNamespaceName=""" + (this.ActivityType != null ? this.ActivityType.NamespaceName : "") + @"""";

            result += @" " + WBHelper.cNextActivityGuid + @"=""" + this.NextActivityGuid.ToString() + @"""";

			// The opening tag closes here; the child elements that follow must stay in this order
			// for the reading side to find the collections.
			result += " >";

	        result += @"<" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivityChildGUIDCollection + ">";
	       
	        // loop children and parse each one to XAML
	        for (int i = 0; i < this.ChildListGuids.Count; i++)
	        {
		        // Each child guid becomes one self-closing element with just a GUID attribute.
		        result += @"<" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivityChildGUID;
		        result += @" " + WBHelper.cGUIDPropertyName + @"=""" + this.ChildListGuids[i].ToString() + @"""";				
		        result += @" />";
	        }

	        result += @"</" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivityChildGUIDCollection + ">";
			

            result += @"<" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivityParameterCollection + ">";

            // Add all parameters
            foreach (KeyValuePair<string, string> parameter in this.Parameters)
            {
                result += @"<" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivityParameter;

                // Keys are newline-encoded first and then HTML-encoded, so quotes and angle
                // brackets cannot break the attribute.
                result += @" " + WBHelper.cParameterNamePropertyName + @"=""" +
                    System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(parameter.Key.ToString())) + @"""";

                // check if the parameter is a filter and if so, provide correct filterguid
                string result2 = "";
                string resultFilter = "";
                bool isFilter = false;

                // A parameter is treated as a filter only when its key matches a type parameter
                // whose DataType is Filter and its value is non-empty. With no type, every
                // parameter takes the plain-value path.
                if (this.ActivityType != null)
                foreach (WBActivityTypeParameter activityTypeParameter in this.ActivityType.ParameterList)
                {
                    if (activityTypeParameter.Name == parameter.Key)
                    {
                        if (activityTypeParameter.DataType == WBActivityParameterDataType.Filter)
                        {
                            if (parameter.Value != "")
                            {
                                // Matches "[" + cFilter, an optional colon, a hyphenated
                                // 8-4-4-4-12 hex guid, an optional "}" and "]". For example, "[" +
                                // cFilter + ":" + g + "]" inside a longer value is found, where g
                                // is a guid string.
                                string pattern = @"\[" + WBHelper.cFilter + @":?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?\]";
                                System.Text.RegularExpressions.MatchCollection guidStrings = System.Text.RegularExpressions.Regex.Matches(parameter.Value, pattern);
                                if (guidStrings.Count > 0)
                                {
                                    for (int j = 0; j < guidStrings.Count; j ++)
                                    {
                                        // Removing the "[" + cFilter + ":" prefix and every "]"
                                        // leaves the bare guid text for the Guid constructor. A
                                        // match without the colon keeps the prefix and fails to
                                        // parse.
                                        string tempfilterGuidStr = ((System.Text.RegularExpressions.Capture)(guidStrings[j])).Value.Replace(@"[" + WBHelper.cFilter + @":", "");
                                        tempfilterGuidStr = tempfilterGuidStr.Replace("]", "");
                                        Guid tempfilterGuid = new Guid(tempfilterGuidStr);

                                        // The first match whose guid resolves to a lookup wins.
                                        // The value attribute becomes the lookup's Path, and the
                                        // guid goes into a separate filter-GUID attribute.
                                        WBLookupMeta tempFilterObject = WBWorkflowManager.LookupMetaCollection.FindLookup(tempfilterGuid);
                                        if (tempFilterObject != null)
                                        {
                                            result2 = @" " + WBHelper.cParameterValuePropertyName + @"=""" + WBHelper.EncodeNewLineChar(tempFilterObject.Path) + @"""";
                                            resultFilter += @" " + WBHelper.cParameterFilterGUIDPropertyName + @"=""" + tempfilterGuidStr + @"""";
                                            isFilter = true;
                                            break;
                                        }                                        
                                    }
                                    // This exits the type-parameter loop after the first type
                                    // parameter whose value had any regex match, even if no lookup
                                    // was found. In that case isFilter stays false and the raw
                                    // value is written below.
                                    break;
                                }
                            }
                        }
                    }
                }
                // This is the fallback for all non-filter parameters and for filters that could
                // not be resolved; the value is newline-encoded and then HTML-encoded like the
                // key.
                if (!isFilter)
                {
                    result2 = @" " + WBHelper.cParameterValuePropertyName + @"=""" +
                        System.Windows.Browser.HttpUtility.HtmlEncode(WBHelper.EncodeNewLineChar(parameter.Value.ToString())) + @"""";
                }

                result += result2;

                // resultFilter is empty unless a lookup resolved, so the filter-GUID attribute
                // appears only for resolved filters.
                result += resultFilter;

                result += @" />";
            }

            result += @"</" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivityParameterCollection + ">";

            result += @"</" + WBHelper.cNamespaceName + @":" + WBHelper.cWBActivity + ">";

            return result;
        }



        /// <summary>
        /// Creates the control for the activity and adds it to the parent ActivityDiagram
        /// </summary>
        /// <param name="activityDiagram"></param>
        public void CreateActivityControl(WBActivityDiagram activityDiagram)
        {
            // create control
            WBActivityControl activityControl = new WBActivityControl(this, activityDiagram);
            // Remove reaches the diagram through this reference, so it must be set before Remove
            // is called.
            this.ActivityControl = activityControl;            
        }

        /// <summary>
        /// Removes the control for the activity from the parent ActivityDiagram
        /// </summary>
        public void RemoveActivityControl()
        {
            // remove control
            this.ActivityControl = null;            
        }

        /// <summary>
        /// Removes the activity and its children from the activity collection of the parent ActivityDiagram
        /// </summary>
        public void Remove()
        {
            // If this activity heads the chain, the collection's FirstActivity moves to the
            // activity named by NextActivityGuid.
            if (this.ActivityControl.ActivityDiagram.ActivityMetaCollection.FirstActivity.GUID == this.GUID)
            {
                this.ActivityControl.ActivityDiagram.ActivityMetaCollection.FirstActivity = (WBActivityMeta)this.ActivityControl.ActivityDiagram.ActivityMetaCollection[this.NextActivityGuid];
            }
                
            // Only activities whose guids are listed directly in ChildListGuids are removed here;
            // entries missing from the collection are skipped.
            if (this.ChildListGuids != null)
            {
                for (int i = 0; i < this.ChildListGuids.Count; i++)
                {
                    if (this.ActivityControl.ActivityDiagram.ActivityMetaCollection[ChildListGuids[i]] != null)
                    {
                        this.ActivityControl.ActivityDiagram.ActivityMetaCollection.Remove(this.ActivityControl.ActivityDiagram.ActivityMetaCollection[ChildListGuids[i]]);
                    }
                }
                this.ActivityControl.ActivityDiagram.Render();
            }


            // find and remove references            
            foreach (WBActivityMeta tempActivity in this.ActivityControl.ActivityDiagram.ActivityMetaCollection)
            {
                // search for that actvity that has this activity set as next activity
                if (this.GUID == tempActivity.NextActivityGuid)
                {
                    // set next activityid
                    tempActivity.NextActivityGuid = this.NextActivityGuid;
                }
            }
            
            // remove activity from collection
            if (this.ActivityControl.ActivityDiagram.ActivityMetaCollection[this.GUID] != null)
            {
                // The entry is looked up again by GUID before removal, so a missing entry is
                // skipped without error. Any activity that pointed to this one already points past
                // it to its next activity.
                this.ActivityControl.ActivityDiagram.ActivityMetaCollection.Remove(this.ActivityControl.ActivityDiagram.ActivityMetaCollection[this.GUID]);
            }

            // The diagram is redrawn after the links and the collection are updated, so it
            // reflects the removal.
            this.ActivityControl.ActivityDiagram.Render();
        }
        
    }
}
