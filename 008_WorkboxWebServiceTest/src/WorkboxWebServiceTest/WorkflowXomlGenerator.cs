/*
 * Builds XOML markup for workflow activities, as strings, from the WBWorkflow definition the
 * generator holds. Each Generate method concatenates one element. Parameter values that contain
 * "[€L:guid]" lookup tokens are resolved through the workflow's lookup table into bindings. The
 * markup those lookups need comes back through out parameters and is placed before the activity
 * for inputs or after it for outputs. Values that mix text with several tokens are combined by an
 * extra WBMergeParams activity, whose result parameter is registered on the shared workflow
 * object.
 */
namespace WorkboxWebServiceTest {
    using System;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using WorkflowDefinition = WorkboxWebServiceTest.RulesConverter;

internal class WorkflowXomlGenerator {
    
    /// <summary>
    /// Shared workflow model that every method reads for namespaces, lookups, fields, the item list
    /// and activity metadata. ResolveParamValue also adds merge parameters to it, so generation
    /// changes this object.
    /// </summary>
    private WorkflowDefinition.WBWorkflow wbWorkflow;
    
    public WorkflowXomlGenerator(WorkflowDefinition.WBWorkflow _wbWorkflow) {
        this.wbWorkflow = _wbWorkflow;
    }
    
    /// <summary>
    /// Every attribute is wrapped in spaces, so the string can be spliced between other attributes
    /// without extra separators. All five attributes bind to fields of ROOT.
    /// </summary>
    public static string GetStandardParameters() {
        string parameters = string.Empty;
        parameters += " __List=\"{ActivityBind ROOT,Path=__list}\" ";
        parameters += " __ItemId=\"{ActivityBind ROOT,Path=__item}\" ";
        parameters += " __Context=\"{ActivityBind ROOT,Path=__context}\" ";
        parameters += " __InitParams=\"{ActivityBind ROOT,Path=__initParams}\" ";
        parameters += " __WorkflowId=\"{ActivityBind ROOT,Path=__workflowId}\" ";
        return parameters;
    }
    
    /// <summary>
    /// Parameters fall into three cases. An empty value becomes the activity's configured
    /// "EmptyValue". An output parameter becomes a lookup binding whose follow-up markup is
    /// collected in postXomlAll. Any other value is resolved as an input, and its lookup markup is
    /// collected in preXomlAll.
    /// </summary>
    public string GenerateActivity(string name, string nameSpacename, WorkflowXomlGenerator.ActivityParamCollection activityParams, string xName) {
        string result = string.Empty;
        string preXomlAll = string.Empty;
        string postXomlAll = string.Empty;
        // The element prefix comes from NameSpaceCollection keyed by nameSpacename. For example,
        // prefix "ns1" and name "Foo" open the tag "<ns1:Foo".
        result = (result + ("\r\n                    <" 
                    + (this.wbWorkflow.NameSpaceCollection[nameSpacename] + (":" + (name + " ")))));
        result = (result + (" x:Name=\"" 
                    + (xName + "\" ")));
        result = (result + GetStandardParameters());
        ActivityParam activityParam;
        foreach (WorkflowXomlGenerator.ActivityParam param in activityParams) {
            activityParam = param;
            // An empty value skips lookup resolution entirely. The attribute gets the "EmptyValue"
            // attribute that the activity XML parser holds for this parameter.
            if (activityParam.Value.Equals(string.Empty)) {
                result = (result + (activityParam.Name 
                            + ("=\"" 
                            + (this.wbWorkflow.ActivitiesXMLParser.GetActivityParameterAttribute(name, activityParam.Name, "EmptyValue") + "\" "))));
                continue;
            }
            // The direction comparison is lower-cased first, so "Output" and "OUTPUT" both take
            // this path.
            if (this.wbWorkflow.ActivitiesXMLParser.GetActivityParameterAttribute(name, activityParam.Name, "Direction").ToLower().Equals("output")) {
                string postXoml = string.Empty;
                result = (result + (activityParam.Name 
                            + ("=\"" 
                            + (this.RecognizeActivityOutputParamValue(xName, activityParam, this.wbWorkflow.ActivitiesXMLParser.GetActivityParameterType(name, activityParam.Name), out postXoml) + "\" "))));
                postXomlAll = (postXomlAll + postXoml);
                continue;
            }
            string preXoml = string.Empty;
            // Input values are returned as ActivityBind expressions when they contain lookup
            // tokens; plain text is HTML-encoded. The lookup markup that produces those bindings
            // is collected in preXoml.
            result = (result + (activityParam.Name + ("=\"" + (this.RecognizeActivityParamValue(xName, activityParam, RecognizeReturnType.ActivityBind, this.wbWorkflow.ActivitiesXMLParser.GetActivityParameterType(name, activityParam.Name), out preXoml, false) + "\" "))));
            preXomlAll = (preXomlAll + preXoml);
        }
        result = (result + ">");
        // we need to generate a CorrelationToken when the activity is an ExternalActivity
        if (this.wbWorkflow.ActivitiesXMLParser.GetActivityAttributeValue(name, "IsCallExternalActivity").ToLower().Equals("true")) {
            result = result + "\r\n                            <" 
                        + this.wbWorkflow.NameSpaceCollection[nameSpacename] + ":" 
                        + name + ".CorrelationToken>\r\n                                <wf0:CorrelationToken Name=\"" 
                        + xName + "_token\" OwnerActivityName=\"ROOT\" xmlns:wf0=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" />\r\n                            </" 
                        + this.wbWorkflow.NameSpaceCollection[nameSpacename] + ":" + name + ".CorrelationToken>\r\n";
        }
        result = result + "\r\n                    </" 
                    + this.wbWorkflow.NameSpaceCollection[nameSpacename] + ":" 
                    + name + ">";
        // The order is input lookup markup, then the activity, then output lookup markup. Inputs
        // are therefore computed before the activity runs, and outputs are processed after it.
        result = (preXomlAll + result);
        result = (result + postXomlAll);
        return result;
    }
    
    /// <summary>
    /// Finds the workflow field whose FieldTitle exactly equals the "Parameter Name" value, and
    /// uses that field's FieldName as the binding path. If no title matches, fieldName keeps its
    /// initial empty value.
    /// </summary>
    public string GenerateSaveParameterToItem(string name, WorkflowXomlGenerator.ActivityParamCollection activityParams) {
        string result = string.Empty;
        string fieldName = string.Empty;
        int index = 0;
        while ((index < this.wbWorkflow.WorkflowFields.Count)) {
            if (this.wbWorkflow.WorkflowFields[index].FieldTitle.Equals(activityParams["Parameter Name"].Value)) {
                fieldName = this.wbWorkflow.WorkflowFields[index].FieldName;
                break;
            }
            index = (index + 1);
        }
        // Emits three steps that share the ROOT hashtable field. First the hashtable is cleared,
        // then the key "Item Name" is added bound to the field, then UpdateItemActivity writes the
        // hashtable to the current item in the workflow's item list.
        result = result + "\r\n                    <ns1:ClearHashtableActivity Collection=\"{ActivityBind ROOT,Path=_x005f_Hashtable0}\" x:Name=\"" 
                    + name + "_clearHastable\" />\r\n\t\t\t            <ns1:AddToHashtableActivity x:Name=\"" 
                    + name + "\" Collection=\"{ActivityBind ROOT,Path=_x005f_Hashtable0}\" Key=\"" 
                    + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(activityParams["Item Name"].Value) + "\" ValueType=\"System.String\">\r\n\t\t\t\t            <ns1:AddToHashtableActivity.Value>\r\n\t\t\t\t\t            <ActivityBind Name=\"ROOT\" Path=\"" 
                    + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(fieldName) + "\" />\r\n\t\t\t\t            </ns1:AddToHashtableActivity.Value>\r\n\t\t\t            </ns1:AddToHashtableActivity>\r\n\t\t\t        <ns1:UpdateItemActivity __Context=\"{ActivityBind ROOT,Path=__context}\" ListItem=\"{ActivityBind ROOT,Path=__item}\" ItemProperties=\"{ActivityBind ROOT,Path=_x005f_Hashtable0}\" ListId=\"{}{" 
                    + this.wbWorkflow.WorkflowItemlist.ID.ToString() + "}\" x:Name=\"" 
                    + name + "_update\" />\r\n\t\t\t   \t\t\t\t\t\r\n";
        return result;
    }
    
    /// <summary>
    /// Only To, Subject and Message are taken from the parameters, and each is HTML-encoded. From,
    /// CC and BCC are always null. The correlation token is always named "refObject", so every mail
    /// activity emitted here shares it.
    /// </summary>
    public string GenerateSendMail(string name, WorkflowXomlGenerator.ActivityParamCollection activityParams) {
        string result = string.Empty;
        result = result + "\r\n                    <ns1:SendEmail BCC=\"{x:Null}\" From=\"{x:Null}\" CC=\"{x:Null}\" Body=\"" 
                    + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(activityParams["Message"].Value) + "\" To=\"" 
                    + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(activityParams["To"].Value) + "\" Subject=\"" 
                    + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(activityParams["Subject"].Value) + "\" x:Name=\"" 
                    + name + "\">\r\n                        <ns1:SendEmail.CorrelationToken>\r\n                            <wf0:CorrelationToken Name=\"refObject\" OwnerActivityName=\"ROOT\" xmlns:wf0=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\" />\r\n                        </ns1:SendEmail.CorrelationToken>\r\n                    </ns1:SendEmail>\r\n";
        return result;
    }

    /// <summary>
    /// Uses the same clear/add/update sequence as GenerateSaveParameterToItem, but the bound path
    /// comes from resolving the "Text" parameter. That parameter resolves to a bare workflow
    /// parameter name, and the markup producing it is prepended.
    /// </summary>
    public string GenerateSaveParameterToItemEL(string name, WorkflowXomlGenerator.ActivityParamCollection activityParams) {
        string result = string.Empty;
        string preXoml = string.Empty;
        result = result + "\r\n                    <ns1:ClearHashtableActivity Collection=\"{ActivityBind ROOT,Path=_x005f_Hashtable0}\" x:Name=\"" 
                    + name + "_clearHastable\" />\r\n\t\t\t            <ns1:AddToHashtableActivity x:Name=\"" 
                    + name + "\" Collection=\"{ActivityBind ROOT,Path=_x005f_Hashtable0}\" Key=\"" 
                    + Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(activityParams["Item Name"].Value) + "\" ValueType=\"System.String\">\r\n\t\t\t\t            <ns1:AddToHashtableActivity.Value>\r\n\t\t\t\t\t            <ActivityBind Name=\"ROOT\" Path=\"" 
                    + this.RecognizeActivityParamValue(name, activityParams["Text"], RecognizeReturnType.WorkflowParameterName, Sysabex.WorkBox.Common.WBVariableType.None, out preXoml, false) + "\" />\r\n\t\t\t\t            </ns1:AddToHashtableActivity.Value>\r\n\t\t\t            </ns1:AddToHashtableActivity>\r\n\t\t\t        <ns1:UpdateItemActivity __Context=\"{ActivityBind ROOT,Path=__context}\" ListItem=\"{ActivityBind ROOT,Path=__item}\" ItemProperties=\"{ActivityBind ROOT,Path=_x005f_Hashtable0}\" ListId=\"{}{" 
                    + this.wbWorkflow.WorkflowItemlist.ID.ToString() + "}\" x:Name=\"" 
                    + name + "_update\" />\r\n\t\t\t   \t\t\t\t\t\r\n";
        return preXoml + result;
    }
    
    /// <summary>
    /// Only a single token is handled here. The GUID is taken as the text after the first ':' up
    /// to, but not including, the last character. For example, "[€L:&lt;guid&gt;]" yields
    /// "&lt;guid&gt;". Any value without a token is returned HTML-encoded, and postXoml stays
    /// empty.
    /// </summary>
    public string RecognizeActivityOutputParamValue(string activityName, WorkflowXomlGenerator.ActivityParam param, Sysabex.WorkBox.Common.WBVariableType variableType, out string postXoml) {
        postXoml = string.Empty;
        string value = param.Value;

        System.Guid lookupId;
        WorkflowDefinition.WBLookup lookup;
        if (value.IndexOf("[€L:") >= 0) {
            string guidString = value.Substring((value.IndexOf(":") + 1));
            guidString = guidString.Substring(0, (guidString.Length - 1));
            lookupId = new Guid(guidString);
            lookup = this.wbWorkflow.WorkflowLookups[lookupId];
            // The lookup's output markup is returned through postXoml, so the caller can place it
            // after the activity that fills the binding.
            postXoml = lookup.GenerateForOutputParam(variableType);
            return lookup.GetBindingString();
        }

        return Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(value);
    }

    /// <summary>
    /// A thin wrapper: it resolves the parameter's name and value through ResolveParamValue and
    /// HTML-encodes the result. RecognizeParamValue does the same for a name and value passed
    /// separately.
    /// </summary>
    public string RecognizeActivityParamValue(string activityName, WorkflowXomlGenerator.ActivityParam param, RecognizeReturnType recognizeReturnType, Sysabex.WorkBox.Common.WBVariableType variableType, out string preXoml, bool wbEncode)
    {
        return Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(this.ResolveParamValue(activityName, param.Name, param.Value, recognizeReturnType, variableType, out preXoml, wbEncode));
    }

    public string RecognizeParamValue(string activityName, string paramName, string paramValue, RecognizeReturnType recognizeReturnType, Sysabex.WorkBox.Common.WBVariableType variableType, out string preXoml, bool wbEncode)
    {
        return Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(this.ResolveParamValue(activityName, paramName, paramValue, recognizeReturnType, variableType, out preXoml, wbEncode));
    }

    /// <summary>
    /// There are three outcomes. A value without tokens is returned unchanged. A value that is
    /// exactly one token is resolved directly. A mixed value has each token replaced by its
    /// "[%name%]" reference and is then fed to a merge activity, whose result parameter is
    /// returned.
    /// </summary>
    private string ResolveParamValue(string activityName, string paramName, string paramValue, RecognizeReturnType recognizeReturnType, Sysabex.WorkBox.Common.WBVariableType variableType, out string preXoml, bool wbEncode)
    {
        preXoml = string.Empty;
        string retVal = paramValue;
        string tmpPreForEach = string.Empty;
        string tmpValue;
        string tmpSubValue;
        string tmp;
        string tmpRest;
        if (paramValue.IndexOf("[€L:") >= 0)
        {
            // A value that is exactly one token is "[€L:" plus a 36-character hyphenated GUID plus
            // "]". That is 41 characters, with "]" at index 40.
            if ((paramValue.IndexOf("[€L:") == 0) && (paramValue.IndexOf("]") == 40) && (paramValue.Length == 41))
            {
                return this.RecognizeSingleParamValue(paramValue, recognizeReturnType, variableType, out preXoml, wbEncode);
            }

            // Each pass replaces the first remaining token with its square-bracket reference and
            // appends that lookup's markup to preXoml.
            while (paramValue.IndexOf("[€L:") >= 0)
            {
                try
                {
                    tmpValue = paramValue;
                    tmp = tmpValue.Substring(0, tmpValue.IndexOf("[€L:"));
                    tmpValue = tmpValue.Substring(tmpValue.IndexOf("[€L:"));
                    tmpSubValue = tmpValue.Substring(0, tmpValue.IndexOf("]") + 1);
                    tmpValue = tmpValue.Substring(tmpValue.IndexOf("]") + 1);
                    tmpRest = tmpValue;
                    tmpValue = this.RecognizeSingleParamValue(tmpSubValue, RecognizeReturnType.SquareBrackets, Sysabex.WorkBox.Common.WBVariableType.None, out tmpPreForEach, wbEncode);
                    paramValue = tmp + tmpValue + tmpRest;
                    preXoml += tmpPreForEach;
                }
                catch
                {
                    break;
                }
            }

            // Each call adds a new additional parameter named "<activity>_<param>_Merge" to the
            // workflow, so repeating a call for the same pair adds it again.
            string tmpParamName = activityName + "_" + paramName + "_Merge";
            this.wbWorkflow.WorkflowAdditionalParameters.Add(new WorkflowDefinition.WBWorkflow.WBAdditionalWorkflowParameter(tmpParamName, variableType));
            paramValue = Sysabex.WorkBox.Common.WBEncoding.EncodeHtmlWithEnterAndBackslash(paramValue);
            // The merge activity receives the encoded text with "[%name%]" references. It writes
            // its result into the new parameter, and the lookup markup collected above runs before
            // it.
            tmpPreForEach = "\r\n                <ns0:WBMergeParams Params=\"" + paramValue + "\" ReturnParam=\"{ActivityBind ROOT,Path=" + tmpParamName + "}\" x:Name=\"" + activityName + "_" + paramName + "_MergeActivity\" " + GetStandardParameters() + " />";

            string retVal2 = string.Empty;

            switch (recognizeReturnType)
            {
                case RecognizeReturnType.ActivityBind:
                    retVal2 = "{ActivityBind ROOT,Path=" + tmpParamName + "}";
                    break;

                case RecognizeReturnType.SquareBrackets:
                    retVal2 = "[%" + tmpParamName + "%]";
                    break;

                case RecognizeReturnType.WorkflowParameterName:
                    retVal2 = tmpParamName;
                    break;
            }

            preXoml += tmpPreForEach;

            return retVal2;
        }

        return retVal;
    }

    /// <summary>
    /// The GUID is cut from the text between the first ':' and the last character, then looked up
    /// in WorkflowLookups. The lookup generates the markup, which is returned through preXoml, and
    /// its workflow parameter name is returned in the requested form.
    /// </summary>
    private string RecognizeSingleParamValue(string paramValue, RecognizeReturnType recognizeReturnType, Sysabex.WorkBox.Common.WBVariableType variableType, out string preXoml, bool wbEncode)
    {
        preXoml = string.Empty;
        System.Guid lookupId;
        WorkflowDefinition.WBLookup lookup;
        string guidString = string.Empty;
        guidString = paramValue.Substring((paramValue.IndexOf(":") + 1));
        guidString = guidString.Substring(0, (guidString.Length - 1));
        lookupId = new Guid(guidString);
        lookup = this.wbWorkflow.WorkflowLookups[lookupId];
        preXoml = lookup.Generate(variableType, wbEncode);

        string returnValue = string.Empty;

        switch (recognizeReturnType)
        {
            case RecognizeReturnType.ActivityBind:
                returnValue = "{ActivityBind ROOT,Path=" + lookup.GetWorkflowParamName() + "}";
                break;

            case RecognizeReturnType.SquareBrackets:
                returnValue = "[%" + lookup.GetWorkflowParamName() + "%]";
                break;

            case RecognizeReturnType.WorkflowParameterName:
                returnValue = lookup.GetWorkflowParamName();
                break;
        }

        return returnValue;
    }

    #region Public Enumerations
    /// <summary>
    /// Chooses how a resolved parameter named P is returned. ActivityBind gives "{ActivityBind
    /// ROOT,Path=P}", WorkflowParameterName gives "P", and SquareBrackets gives "[%P%]".
    /// </summary>
    public enum RecognizeReturnType
    {
        ActivityBind,
        WorkflowParameterName,
        SquareBrackets
    }
    #endregion

    public class ActivityParam {

        public string Name;
        public string Value;

        public Sysabex.WorkBox.Common.WBVariableType VariableType;
    }

    public class ActivityParamCollection : System.Collections.Generic.List<ActivityParam> {

        /// <summary>
        /// A linear scan that returns the first entry whose Name matches exactly, with a
        /// case-sensitive comparison. It returns null when nothing matches.
        /// </summary>
        public ActivityParam this[string name] {
            get {
                for (int i = 0; (i < this.Count); i = (i + 1)) {
                    if (base[i].Name.Equals(name)) {
                        return base[i];
                    }
                }
                return null;
            }
        }
    }
}
}
