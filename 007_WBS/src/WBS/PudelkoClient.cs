namespace WBS {
    /// <summary>
    /// Pudelko service proxy
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PudelkoClient : System.ServiceModel.ClientBase<IPudelko>, IPudelko {
        
        public PudelkoClient() {
        }
        
        public PudelkoClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PudelkoClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PudelkoClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PudelkoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public object Ask(string functionName, System.Collections.Generic.Dictionary<object, object> parameters) {
            return base.Channel.Ask(functionName, parameters);
        }
        
        public string GetFunctionList() {
            return base.Channel.GetFunctionList();
        }
    }
}
