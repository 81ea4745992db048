namespace WBDesignerProto4.WorkBoxWebService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HelloWorldRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorld", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.HelloWorldRequestBody Body;
        
        public HelloWorldRequest() {
        }
        
        public HelloWorldRequest(WBDesignerProto4.WorkBoxWebService.HelloWorldRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class HelloWorldRequestBody {
        
        public HelloWorldRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class HelloWorldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="HelloWorldResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.HelloWorldResponseBody Body;
        
        public HelloWorldResponse() {
        }
        
        public HelloWorldResponse(WBDesignerProto4.WorkBoxWebService.HelloWorldResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class HelloWorldResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string HelloWorldResult;
        
        public HelloWorldResponseBody() {
        }
        
        public HelloWorldResponseBody(string HelloWorldResult) {
            this.HelloWorldResult = HelloWorldResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetWorkflowParametersRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetWorkflowParameters", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetWorkflowParametersRequestBody Body;
        
        public GetWorkflowParametersRequest() {
        }
        
        public GetWorkflowParametersRequest(WBDesignerProto4.WorkBoxWebService.GetWorkflowParametersRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetWorkflowParametersRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowGuid;
        
        public GetWorkflowParametersRequestBody() {
        }
        
        public GetWorkflowParametersRequestBody(string workflowGuid) {
            this.workflowGuid = workflowGuid;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetWorkflowParametersResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetWorkflowParametersResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetWorkflowParametersResponseBody Body;
        
        public GetWorkflowParametersResponse() {
        }
        
        public GetWorkflowParametersResponse(WBDesignerProto4.WorkBoxWebService.GetWorkflowParametersResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetWorkflowParametersResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetWorkflowParametersResult;
        
        public GetWorkflowParametersResponseBody() {
        }
        
        public GetWorkflowParametersResponseBody(string GetWorkflowParametersResult) {
            this.GetWorkflowParametersResult = GetWorkflowParametersResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveWorkflowRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveWorkflow", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.SaveWorkflowRequestBody Body;
        
        public SaveWorkflowRequest() {
        }
        
        public SaveWorkflowRequest(WBDesignerProto4.WorkBoxWebService.SaveWorkflowRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveWorkflowRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string workflowStates;
        
        public SaveWorkflowRequestBody() {
        }
        
        public SaveWorkflowRequestBody(string workflowParams, string workflowStates) {
            this.workflowParams = workflowParams;
            this.workflowStates = workflowStates;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveWorkflowResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveWorkflowResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.SaveWorkflowResponseBody Body;
        
        public SaveWorkflowResponse() {
        }
        
        public SaveWorkflowResponse(WBDesignerProto4.WorkBoxWebService.SaveWorkflowResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveWorkflowResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SaveWorkflowResult;
        
        public SaveWorkflowResponseBody() {
        }
        
        public SaveWorkflowResponseBody(string SaveWorkflowResult) {
            this.SaveWorkflowResult = SaveWorkflowResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LoadWorkflowRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadWorkflow", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.LoadWorkflowRequestBody Body;
        
        public LoadWorkflowRequest() {
        }
        
        public LoadWorkflowRequest(WBDesignerProto4.WorkBoxWebService.LoadWorkflowRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class LoadWorkflowRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        public LoadWorkflowRequestBody() {
        }
        
        public LoadWorkflowRequestBody(string workflowParams) {
            this.workflowParams = workflowParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LoadWorkflowResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadWorkflowResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.LoadWorkflowResponseBody Body;
        
        public LoadWorkflowResponse() {
        }
        
        public LoadWorkflowResponse(WBDesignerProto4.WorkBoxWebService.LoadWorkflowResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class LoadWorkflowResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string LoadWorkflowResult;
        
        public LoadWorkflowResponseBody() {
        }
        
        public LoadWorkflowResponseBody(string LoadWorkflowResult) {
            this.LoadWorkflowResult = LoadWorkflowResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetActivitiesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetActivities", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetActivitiesRequestBody Body;
        
        public GetActivitiesRequest() {
        }
        
        public GetActivitiesRequest(WBDesignerProto4.WorkBoxWebService.GetActivitiesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetActivitiesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        public GetActivitiesRequestBody() {
        }
        
        public GetActivitiesRequestBody(string workflowParams) {
            this.workflowParams = workflowParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetActivitiesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetActivitiesResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetActivitiesResponseBody Body;
        
        public GetActivitiesResponse() {
        }
        
        public GetActivitiesResponse(WBDesignerProto4.WorkBoxWebService.GetActivitiesResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetActivitiesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetActivitiesResult;
        
        public GetActivitiesResponseBody() {
        }
        
        public GetActivitiesResponseBody(string GetActivitiesResult) {
            this.GetActivitiesResult = GetActivitiesResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AssociateWorkflowRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AssociateWorkflow", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.AssociateWorkflowRequestBody Body;
        
        public AssociateWorkflowRequest() {
        }
        
        public AssociateWorkflowRequest(WBDesignerProto4.WorkBoxWebService.AssociateWorkflowRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class AssociateWorkflowRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        public AssociateWorkflowRequestBody() {
        }
        
        public AssociateWorkflowRequestBody(string workflowParams) {
            this.workflowParams = workflowParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AssociateWorkflowResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AssociateWorkflowResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.AssociateWorkflowResponseBody Body;
        
        public AssociateWorkflowResponse() {
        }
        
        public AssociateWorkflowResponse(WBDesignerProto4.WorkBoxWebService.AssociateWorkflowResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class AssociateWorkflowResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string AssociateWorkflowResult;
        
        public AssociateWorkflowResponseBody() {
        }
        
        public AssociateWorkflowResponseBody(string AssociateWorkflowResult) {
            this.AssociateWorkflowResult = AssociateWorkflowResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSharePointUsersAndGroupsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSharePointUsersAndGroups", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetSharePointUsersAndGroupsRequestBody Body;
        
        public GetSharePointUsersAndGroupsRequest() {
        }
        
        public GetSharePointUsersAndGroupsRequest(WBDesignerProto4.WorkBoxWebService.GetSharePointUsersAndGroupsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSharePointUsersAndGroupsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        public GetSharePointUsersAndGroupsRequestBody() {
        }
        
        public GetSharePointUsersAndGroupsRequestBody(string workflowParams) {
            this.workflowParams = workflowParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSharePointUsersAndGroupsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSharePointUsersAndGroupsResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetSharePointUsersAndGroupsResponseBody Body;
        
        public GetSharePointUsersAndGroupsResponse() {
        }
        
        public GetSharePointUsersAndGroupsResponse(WBDesignerProto4.WorkBoxWebService.GetSharePointUsersAndGroupsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSharePointUsersAndGroupsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSharePointUsersAndGroupsResult;
        
        public GetSharePointUsersAndGroupsResponseBody() {
        }
        
        public GetSharePointUsersAndGroupsResponseBody(string GetSharePointUsersAndGroupsResult) {
            this.GetSharePointUsersAndGroupsResult = GetSharePointUsersAndGroupsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetExternalLookupFunctionsInXmlRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetExternalLookupFunctionsInXml", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetExternalLookupFunctionsInXmlRequestBody Body;
        
        public GetExternalLookupFunctionsInXmlRequest() {
        }
        
        public GetExternalLookupFunctionsInXmlRequest(WBDesignerProto4.WorkBoxWebService.GetExternalLookupFunctionsInXmlRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetExternalLookupFunctionsInXmlRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        public GetExternalLookupFunctionsInXmlRequestBody() {
        }
        
        public GetExternalLookupFunctionsInXmlRequestBody(string workflowParams) {
            this.workflowParams = workflowParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetExternalLookupFunctionsInXmlResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetExternalLookupFunctionsInXmlResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetExternalLookupFunctionsInXmlResponseBody Body;
        
        public GetExternalLookupFunctionsInXmlResponse() {
        }
        
        public GetExternalLookupFunctionsInXmlResponse(WBDesignerProto4.WorkBoxWebService.GetExternalLookupFunctionsInXmlResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetExternalLookupFunctionsInXmlResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetExternalLookupFunctionsInXmlResult;
        
        public GetExternalLookupFunctionsInXmlResponseBody() {
        }
        
        public GetExternalLookupFunctionsInXmlResponseBody(string GetExternalLookupFunctionsInXmlResult) {
            this.GetExternalLookupFunctionsInXmlResult = GetExternalLookupFunctionsInXmlResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetListFieldsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetListFields", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetListFieldsRequestBody Body;
        
        public GetListFieldsRequest() {
        }
        
        public GetListFieldsRequest(WBDesignerProto4.WorkBoxWebService.GetListFieldsRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetListFieldsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string workflowParams;
        
        public GetListFieldsRequestBody() {
        }
        
        public GetListFieldsRequestBody(string workflowParams) {
            this.workflowParams = workflowParams;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetListFieldsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetListFieldsResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetListFieldsResponseBody Body;
        
        public GetListFieldsResponse() {
        }
        
        public GetListFieldsResponse(WBDesignerProto4.WorkBoxWebService.GetListFieldsResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetListFieldsResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetListFieldsResult;
        
        public GetListFieldsResponseBody() {
        }
        
        public GetListFieldsResponseBody(string GetListFieldsResult) {
            this.GetListFieldsResult = GetListFieldsResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetLookupNodeChildrenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLookupNodeChildren", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetLookupNodeChildrenRequestBody Body;
        
        public GetLookupNodeChildrenRequest() {
        }
        
        public GetLookupNodeChildrenRequest(WBDesignerProto4.WorkBoxWebService.GetLookupNodeChildrenRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetLookupNodeChildrenRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string lookupString;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string listID;
        
        public GetLookupNodeChildrenRequestBody() {
        }
        
        public GetLookupNodeChildrenRequestBody(string lookupString, string listID) {
            this.lookupString = lookupString;
            this.listID = listID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetLookupNodeChildrenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLookupNodeChildrenResponse", Namespace="http://tempuri.org/", Order=0)]
        public WBDesignerProto4.WorkBoxWebService.GetLookupNodeChildrenResponseBody Body;
        
        public GetLookupNodeChildrenResponse() {
        }
        
        public GetLookupNodeChildrenResponse(WBDesignerProto4.WorkBoxWebService.GetLookupNodeChildrenResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetLookupNodeChildrenResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetLookupNodeChildrenResult;
        
        public GetLookupNodeChildrenResponseBody() {
        }
        
        public GetLookupNodeChildrenResponseBody(string GetLookupNodeChildrenResult) {
            this.GetLookupNodeChildrenResult = GetLookupNodeChildrenResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class HelloWorldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public HelloWorldCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetWorkflowParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetWorkflowParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class SaveWorkflowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SaveWorkflowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class LoadWorkflowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LoadWorkflowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetActivitiesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetActivitiesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class AssociateWorkflowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AssociateWorkflowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetSharePointUsersAndGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetSharePointUsersAndGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetExternalLookupFunctionsInXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetExternalLookupFunctionsInXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetListFieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetListFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetLookupNodeChildrenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLookupNodeChildrenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
