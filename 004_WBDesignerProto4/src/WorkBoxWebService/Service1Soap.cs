namespace WBDesignerProto4.WorkBoxWebService
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.ServiceModel;



    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WorkBoxWebService.Service1Soap")]
    public interface Service1Soap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/HelloWorld", ReplyAction="*")]
        System.IAsyncResult BeginHelloWorld(HelloWorldRequest request, System.AsyncCallback callback, object asyncState);
        
        HelloWorldResponse EndHelloWorld(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetWorkflowParameters", ReplyAction="*")]
        System.IAsyncResult BeginGetWorkflowParameters(GetWorkflowParametersRequest request, System.AsyncCallback callback, object asyncState);
        
        GetWorkflowParametersResponse EndGetWorkflowParameters(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SaveWorkflow", ReplyAction="*")]
        System.IAsyncResult BeginSaveWorkflow(SaveWorkflowRequest request, System.AsyncCallback callback, object asyncState);
        
        SaveWorkflowResponse EndSaveWorkflow(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/LoadWorkflow", ReplyAction="*")]
        System.IAsyncResult BeginLoadWorkflow(LoadWorkflowRequest request, System.AsyncCallback callback, object asyncState);
        
        LoadWorkflowResponse EndLoadWorkflow(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetActivities", ReplyAction="*")]
        System.IAsyncResult BeginGetActivities(GetActivitiesRequest request, System.AsyncCallback callback, object asyncState);
        
        GetActivitiesResponse EndGetActivities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/AssociateWorkflow", ReplyAction="*")]
        System.IAsyncResult BeginAssociateWorkflow(AssociateWorkflowRequest request, System.AsyncCallback callback, object asyncState);
        
        AssociateWorkflowResponse EndAssociateWorkflow(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetSharePointUsersAndGroups", ReplyAction="*")]
        System.IAsyncResult BeginGetSharePointUsersAndGroups(GetSharePointUsersAndGroupsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetSharePointUsersAndGroupsResponse EndGetSharePointUsersAndGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetExternalLookupFunctionsInXml", ReplyAction="*")]
        System.IAsyncResult BeginGetExternalLookupFunctionsInXml(GetExternalLookupFunctionsInXmlRequest request, System.AsyncCallback callback, object asyncState);
        
        GetExternalLookupFunctionsInXmlResponse EndGetExternalLookupFunctionsInXml(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetListFields", ReplyAction="*")]
        System.IAsyncResult BeginGetListFields(GetListFieldsRequest request, System.AsyncCallback callback, object asyncState);
        
        GetListFieldsResponse EndGetListFields(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetLookupNodeChildren", ReplyAction="*")]
        System.IAsyncResult BeginGetLookupNodeChildren(GetLookupNodeChildrenRequest request, System.AsyncCallback callback, object asyncState);
        
        GetLookupNodeChildrenResponse EndGetLookupNodeChildren(System.IAsyncResult result);
    }
}
