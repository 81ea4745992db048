namespace WBS {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Sysabex.Internal.WorkBox.WBWindowsService", ConfigurationName="IPudelko")]
    public interface IPudelko {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Sysabex.Internal.WorkBox.WBWindowsService/IPudelko/Ask", ReplyAction="http://Sysabex.Internal.WorkBox.WBWindowsService/IPudelko/AskResponse")]
        object Ask(string functionName, System.Collections.Generic.Dictionary<object, object> parameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Sysabex.Internal.WorkBox.WBWindowsService/IPudelko/GetFunctionList", ReplyAction="http://Sysabex.Internal.WorkBox.WBWindowsService/IPudelko/GetFunctionListResponse")]
        string GetFunctionList();
    }
}
