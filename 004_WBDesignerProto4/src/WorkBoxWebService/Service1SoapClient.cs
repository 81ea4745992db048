namespace WBDesignerProto4.WorkBoxWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Service1SoapClient : System.ServiceModel.ClientBase<Service1Soap>, Service1Soap {
        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginHelloWorldDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndHelloWorldDelegate;

        private System.Threading.SendOrPostCallback onHelloWorldCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginGetWorkflowParametersDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndGetWorkflowParametersDelegate;

        private System.Threading.SendOrPostCallback onGetWorkflowParametersCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginSaveWorkflowDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndSaveWorkflowDelegate;

        private System.Threading.SendOrPostCallback onSaveWorkflowCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginLoadWorkflowDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndLoadWorkflowDelegate;

        private System.Threading.SendOrPostCallback onLoadWorkflowCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginGetActivitiesDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndGetActivitiesDelegate;

        private System.Threading.SendOrPostCallback onGetActivitiesCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginAssociateWorkflowDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndAssociateWorkflowDelegate;

        private System.Threading.SendOrPostCallback onAssociateWorkflowCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginGetSharePointUsersAndGroupsDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndGetSharePointUsersAndGroupsDelegate;

        private System.Threading.SendOrPostCallback onGetSharePointUsersAndGroupsCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginGetExternalLookupFunctionsInXmlDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndGetExternalLookupFunctionsInXmlDelegate;

        private System.Threading.SendOrPostCallback onGetExternalLookupFunctionsInXmlCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginGetListFieldsDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndGetListFieldsDelegate;

        private System.Threading.SendOrPostCallback onGetListFieldsCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginGetLookupNodeChildrenDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndGetLookupNodeChildrenDelegate;

        private System.Threading.SendOrPostCallback onGetLookupNodeChildrenCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public Service1SoapClient() {
        }

        public Service1SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public Service1SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public Service1SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public Service1SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<HelloWorldCompletedEventArgs> HelloWorldCompleted;

        public event System.EventHandler<GetWorkflowParametersCompletedEventArgs> GetWorkflowParametersCompleted;

        public event System.EventHandler<SaveWorkflowCompletedEventArgs> SaveWorkflowCompleted;

        public event System.EventHandler<LoadWorkflowCompletedEventArgs> LoadWorkflowCompleted;

        public event System.EventHandler<GetActivitiesCompletedEventArgs> GetActivitiesCompleted;

        public event System.EventHandler<AssociateWorkflowCompletedEventArgs> AssociateWorkflowCompleted;

        public event System.EventHandler<GetSharePointUsersAndGroupsCompletedEventArgs> GetSharePointUsersAndGroupsCompleted;

        public event System.EventHandler<GetExternalLookupFunctionsInXmlCompletedEventArgs> GetExternalLookupFunctionsInXmlCompleted;

        public event System.EventHandler<GetListFieldsCompletedEventArgs> GetListFieldsCompleted;

        public event System.EventHandler<GetLookupNodeChildrenCompletedEventArgs> GetLookupNodeChildrenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginHelloWorld(HelloWorldRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHelloWorld(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginHelloWorld(System.AsyncCallback callback, object asyncState) {
            HelloWorldRequest inValue = new HelloWorldRequest();
            inValue.Body = new HelloWorldRequestBody();
            return ((Service1Soap)(this)).BeginHelloWorld(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        HelloWorldResponse Service1Soap.EndHelloWorld(System.IAsyncResult result) {
            return base.Channel.EndHelloWorld(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndHelloWorld(System.IAsyncResult result) {
            HelloWorldResponse retVal = ((Service1Soap)(this)).EndHelloWorld(result);
            return retVal.Body.HelloWorldResult;
        }

        private System.IAsyncResult OnBeginHelloWorld(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginHelloWorld(callback, asyncState);
        }

        private object[] OnEndHelloWorld(System.IAsyncResult result) {
            string retVal = this.EndHelloWorld(result);
            return new object[] {
                    retVal};
        }

        private void OnHelloWorldCompleted(object state) {
            if ((this.HelloWorldCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.HelloWorldCompleted(this, new HelloWorldCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void HelloWorldAsync() {
            this.HelloWorldAsync(null);
        }

        public void HelloWorldAsync(object userState) {
            if ((this.onBeginHelloWorldDelegate == null)) {
                this.onBeginHelloWorldDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginHelloWorld);
            }
            if ((this.onEndHelloWorldDelegate == null)) {
                this.onEndHelloWorldDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndHelloWorld);
            }
            if ((this.onHelloWorldCompletedDelegate == null)) {
                this.onHelloWorldCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHelloWorldCompleted);
            }
            base.InvokeAsync(this.onBeginHelloWorldDelegate, null, this.onEndHelloWorldDelegate, this.onHelloWorldCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginGetWorkflowParameters(GetWorkflowParametersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWorkflowParameters(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetWorkflowParameters(string workflowGuid, System.AsyncCallback callback, object asyncState) {
            GetWorkflowParametersRequest inValue = new GetWorkflowParametersRequest();
            inValue.Body = new GetWorkflowParametersRequestBody();
            inValue.Body.workflowGuid = workflowGuid;
            return ((Service1Soap)(this)).BeginGetWorkflowParameters(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetWorkflowParametersResponse Service1Soap.EndGetWorkflowParameters(System.IAsyncResult result) {
            return base.Channel.EndGetWorkflowParameters(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetWorkflowParameters(System.IAsyncResult result) {
            GetWorkflowParametersResponse retVal = ((Service1Soap)(this)).EndGetWorkflowParameters(result);
            return retVal.Body.GetWorkflowParametersResult;
        }

        private System.IAsyncResult OnBeginGetWorkflowParameters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowGuid = ((string)(inValues[0]));
            return this.BeginGetWorkflowParameters(workflowGuid, callback, asyncState);
        }

        private object[] OnEndGetWorkflowParameters(System.IAsyncResult result) {
            string retVal = this.EndGetWorkflowParameters(result);
            return new object[] {
                    retVal};
        }

        private void OnGetWorkflowParametersCompleted(object state) {
            if ((this.GetWorkflowParametersCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWorkflowParametersCompleted(this, new GetWorkflowParametersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetWorkflowParametersAsync(string workflowGuid) {
            this.GetWorkflowParametersAsync(workflowGuid, null);
        }

        public void GetWorkflowParametersAsync(string workflowGuid, object userState) {
            if ((this.onBeginGetWorkflowParametersDelegate == null)) {
                this.onBeginGetWorkflowParametersDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginGetWorkflowParameters);
            }
            if ((this.onEndGetWorkflowParametersDelegate == null)) {
                this.onEndGetWorkflowParametersDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndGetWorkflowParameters);
            }
            if ((this.onGetWorkflowParametersCompletedDelegate == null)) {
                this.onGetWorkflowParametersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWorkflowParametersCompleted);
            }
            base.InvokeAsync(this.onBeginGetWorkflowParametersDelegate, new object[] {
                        workflowGuid}, this.onEndGetWorkflowParametersDelegate, this.onGetWorkflowParametersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginSaveWorkflow(SaveWorkflowRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveWorkflow(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginSaveWorkflow(string workflowParams, string workflowStates, System.AsyncCallback callback, object asyncState) {
            SaveWorkflowRequest inValue = new SaveWorkflowRequest();
            inValue.Body = new SaveWorkflowRequestBody();
            inValue.Body.workflowParams = workflowParams;
            inValue.Body.workflowStates = workflowStates;
            return ((Service1Soap)(this)).BeginSaveWorkflow(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveWorkflowResponse Service1Soap.EndSaveWorkflow(System.IAsyncResult result) {
            return base.Channel.EndSaveWorkflow(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndSaveWorkflow(System.IAsyncResult result) {
            SaveWorkflowResponse retVal = ((Service1Soap)(this)).EndSaveWorkflow(result);
            return retVal.Body.SaveWorkflowResult;
        }

        private System.IAsyncResult OnBeginSaveWorkflow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            string workflowStates = ((string)(inValues[1]));
            return this.BeginSaveWorkflow(workflowParams, workflowStates, callback, asyncState);
        }

        private object[] OnEndSaveWorkflow(System.IAsyncResult result) {
            string retVal = this.EndSaveWorkflow(result);
            return new object[] {
                    retVal};
        }

        private void OnSaveWorkflowCompleted(object state) {
            if ((this.SaveWorkflowCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveWorkflowCompleted(this, new SaveWorkflowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SaveWorkflowAsync(string workflowParams, string workflowStates) {
            this.SaveWorkflowAsync(workflowParams, workflowStates, null);
        }

        public void SaveWorkflowAsync(string workflowParams, string workflowStates, object userState) {
            if ((this.onBeginSaveWorkflowDelegate == null)) {
                this.onBeginSaveWorkflowDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginSaveWorkflow);
            }
            if ((this.onEndSaveWorkflowDelegate == null)) {
                this.onEndSaveWorkflowDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndSaveWorkflow);
            }
            if ((this.onSaveWorkflowCompletedDelegate == null)) {
                this.onSaveWorkflowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveWorkflowCompleted);
            }
            base.InvokeAsync(this.onBeginSaveWorkflowDelegate, new object[] {
                        workflowParams,
                        workflowStates}, this.onEndSaveWorkflowDelegate, this.onSaveWorkflowCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginLoadWorkflow(LoadWorkflowRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadWorkflow(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginLoadWorkflow(string workflowParams, System.AsyncCallback callback, object asyncState) {
            LoadWorkflowRequest inValue = new LoadWorkflowRequest();
            inValue.Body = new LoadWorkflowRequestBody();
            inValue.Body.workflowParams = workflowParams;
            return ((Service1Soap)(this)).BeginLoadWorkflow(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadWorkflowResponse Service1Soap.EndLoadWorkflow(System.IAsyncResult result) {
            return base.Channel.EndLoadWorkflow(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndLoadWorkflow(System.IAsyncResult result) {
            LoadWorkflowResponse retVal = ((Service1Soap)(this)).EndLoadWorkflow(result);
            return retVal.Body.LoadWorkflowResult;
        }

        private System.IAsyncResult OnBeginLoadWorkflow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            return this.BeginLoadWorkflow(workflowParams, callback, asyncState);
        }

        private object[] OnEndLoadWorkflow(System.IAsyncResult result) {
            string retVal = this.EndLoadWorkflow(result);
            return new object[] {
                    retVal};
        }

        private void OnLoadWorkflowCompleted(object state) {
            if ((this.LoadWorkflowCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadWorkflowCompleted(this, new LoadWorkflowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LoadWorkflowAsync(string workflowParams) {
            this.LoadWorkflowAsync(workflowParams, null);
        }

        public void LoadWorkflowAsync(string workflowParams, object userState) {
            if ((this.onBeginLoadWorkflowDelegate == null)) {
                this.onBeginLoadWorkflowDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginLoadWorkflow);
            }
            if ((this.onEndLoadWorkflowDelegate == null)) {
                this.onEndLoadWorkflowDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndLoadWorkflow);
            }
            if ((this.onLoadWorkflowCompletedDelegate == null)) {
                this.onLoadWorkflowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadWorkflowCompleted);
            }
            base.InvokeAsync(this.onBeginLoadWorkflowDelegate, new object[] {
                        workflowParams}, this.onEndLoadWorkflowDelegate, this.onLoadWorkflowCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginGetActivities(GetActivitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetActivities(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetActivities(string workflowParams, System.AsyncCallback callback, object asyncState) {
            GetActivitiesRequest inValue = new GetActivitiesRequest();
            inValue.Body = new GetActivitiesRequestBody();
            inValue.Body.workflowParams = workflowParams;
            return ((Service1Soap)(this)).BeginGetActivities(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetActivitiesResponse Service1Soap.EndGetActivities(System.IAsyncResult result) {
            return base.Channel.EndGetActivities(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetActivities(System.IAsyncResult result) {
            GetActivitiesResponse retVal = ((Service1Soap)(this)).EndGetActivities(result);
            return retVal.Body.GetActivitiesResult;
        }

        private System.IAsyncResult OnBeginGetActivities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            return this.BeginGetActivities(workflowParams, callback, asyncState);
        }

        private object[] OnEndGetActivities(System.IAsyncResult result) {
            string retVal = this.EndGetActivities(result);
            return new object[] {
                    retVal};
        }

        private void OnGetActivitiesCompleted(object state) {
            if ((this.GetActivitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetActivitiesCompleted(this, new GetActivitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetActivitiesAsync(string workflowParams) {
            this.GetActivitiesAsync(workflowParams, null);
        }

        public void GetActivitiesAsync(string workflowParams, object userState) {
            if ((this.onBeginGetActivitiesDelegate == null)) {
                this.onBeginGetActivitiesDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginGetActivities);
            }
            if ((this.onEndGetActivitiesDelegate == null)) {
                this.onEndGetActivitiesDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndGetActivities);
            }
            if ((this.onGetActivitiesCompletedDelegate == null)) {
                this.onGetActivitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetActivitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetActivitiesDelegate, new object[] {
                        workflowParams}, this.onEndGetActivitiesDelegate, this.onGetActivitiesCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginAssociateWorkflow(AssociateWorkflowRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAssociateWorkflow(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginAssociateWorkflow(string workflowParams, System.AsyncCallback callback, object asyncState) {
            AssociateWorkflowRequest inValue = new AssociateWorkflowRequest();
            inValue.Body = new AssociateWorkflowRequestBody();
            inValue.Body.workflowParams = workflowParams;
            return ((Service1Soap)(this)).BeginAssociateWorkflow(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AssociateWorkflowResponse Service1Soap.EndAssociateWorkflow(System.IAsyncResult result) {
            return base.Channel.EndAssociateWorkflow(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndAssociateWorkflow(System.IAsyncResult result) {
            AssociateWorkflowResponse retVal = ((Service1Soap)(this)).EndAssociateWorkflow(result);
            return retVal.Body.AssociateWorkflowResult;
        }

        private System.IAsyncResult OnBeginAssociateWorkflow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            return this.BeginAssociateWorkflow(workflowParams, callback, asyncState);
        }

        private object[] OnEndAssociateWorkflow(System.IAsyncResult result) {
            string retVal = this.EndAssociateWorkflow(result);
            return new object[] {
                    retVal};
        }

        private void OnAssociateWorkflowCompleted(object state) {
            if ((this.AssociateWorkflowCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.AssociateWorkflowCompleted(this, new AssociateWorkflowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void AssociateWorkflowAsync(string workflowParams) {
            this.AssociateWorkflowAsync(workflowParams, null);
        }

        public void AssociateWorkflowAsync(string workflowParams, object userState) {
            if ((this.onBeginAssociateWorkflowDelegate == null)) {
                this.onBeginAssociateWorkflowDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginAssociateWorkflow);
            }
            if ((this.onEndAssociateWorkflowDelegate == null)) {
                this.onEndAssociateWorkflowDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndAssociateWorkflow);
            }
            if ((this.onAssociateWorkflowCompletedDelegate == null)) {
                this.onAssociateWorkflowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAssociateWorkflowCompleted);
            }
            base.InvokeAsync(this.onBeginAssociateWorkflowDelegate, new object[] {
                        workflowParams}, this.onEndAssociateWorkflowDelegate, this.onAssociateWorkflowCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginGetSharePointUsersAndGroups(GetSharePointUsersAndGroupsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSharePointUsersAndGroups(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetSharePointUsersAndGroups(string workflowParams, System.AsyncCallback callback, object asyncState) {
            GetSharePointUsersAndGroupsRequest inValue = new GetSharePointUsersAndGroupsRequest();
            inValue.Body = new GetSharePointUsersAndGroupsRequestBody();
            inValue.Body.workflowParams = workflowParams;
            return ((Service1Soap)(this)).BeginGetSharePointUsersAndGroups(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSharePointUsersAndGroupsResponse Service1Soap.EndGetSharePointUsersAndGroups(System.IAsyncResult result) {
            return base.Channel.EndGetSharePointUsersAndGroups(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetSharePointUsersAndGroups(System.IAsyncResult result) {
            GetSharePointUsersAndGroupsResponse retVal = ((Service1Soap)(this)).EndGetSharePointUsersAndGroups(result);
            return retVal.Body.GetSharePointUsersAndGroupsResult;
        }

        private System.IAsyncResult OnBeginGetSharePointUsersAndGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            return this.BeginGetSharePointUsersAndGroups(workflowParams, callback, asyncState);
        }

        private object[] OnEndGetSharePointUsersAndGroups(System.IAsyncResult result) {
            string retVal = this.EndGetSharePointUsersAndGroups(result);
            return new object[] {
                    retVal};
        }

        private void OnGetSharePointUsersAndGroupsCompleted(object state) {
            if ((this.GetSharePointUsersAndGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSharePointUsersAndGroupsCompleted(this, new GetSharePointUsersAndGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSharePointUsersAndGroupsAsync(string workflowParams) {
            this.GetSharePointUsersAndGroupsAsync(workflowParams, null);
        }

        public void GetSharePointUsersAndGroupsAsync(string workflowParams, object userState) {
            if ((this.onBeginGetSharePointUsersAndGroupsDelegate == null)) {
                this.onBeginGetSharePointUsersAndGroupsDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginGetSharePointUsersAndGroups);
            }
            if ((this.onEndGetSharePointUsersAndGroupsDelegate == null)) {
                this.onEndGetSharePointUsersAndGroupsDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndGetSharePointUsersAndGroups);
            }
            if ((this.onGetSharePointUsersAndGroupsCompletedDelegate == null)) {
                this.onGetSharePointUsersAndGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSharePointUsersAndGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSharePointUsersAndGroupsDelegate, new object[] {
                        workflowParams}, this.onEndGetSharePointUsersAndGroupsDelegate, this.onGetSharePointUsersAndGroupsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginGetExternalLookupFunctionsInXml(GetExternalLookupFunctionsInXmlRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExternalLookupFunctionsInXml(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetExternalLookupFunctionsInXml(string workflowParams, System.AsyncCallback callback, object asyncState) {
            GetExternalLookupFunctionsInXmlRequest inValue = new GetExternalLookupFunctionsInXmlRequest();
            inValue.Body = new GetExternalLookupFunctionsInXmlRequestBody();
            inValue.Body.workflowParams = workflowParams;
            return ((Service1Soap)(this)).BeginGetExternalLookupFunctionsInXml(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExternalLookupFunctionsInXmlResponse Service1Soap.EndGetExternalLookupFunctionsInXml(System.IAsyncResult result) {
            return base.Channel.EndGetExternalLookupFunctionsInXml(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetExternalLookupFunctionsInXml(System.IAsyncResult result) {
            GetExternalLookupFunctionsInXmlResponse retVal = ((Service1Soap)(this)).EndGetExternalLookupFunctionsInXml(result);
            return retVal.Body.GetExternalLookupFunctionsInXmlResult;
        }

        private System.IAsyncResult OnBeginGetExternalLookupFunctionsInXml(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            return this.BeginGetExternalLookupFunctionsInXml(workflowParams, callback, asyncState);
        }

        private object[] OnEndGetExternalLookupFunctionsInXml(System.IAsyncResult result) {
            string retVal = this.EndGetExternalLookupFunctionsInXml(result);
            return new object[] {
                    retVal};
        }

        private void OnGetExternalLookupFunctionsInXmlCompleted(object state) {
            if ((this.GetExternalLookupFunctionsInXmlCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetExternalLookupFunctionsInXmlCompleted(this, new GetExternalLookupFunctionsInXmlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetExternalLookupFunctionsInXmlAsync(string workflowParams) {
            this.GetExternalLookupFunctionsInXmlAsync(workflowParams, null);
        }

        public void GetExternalLookupFunctionsInXmlAsync(string workflowParams, object userState) {
            if ((this.onBeginGetExternalLookupFunctionsInXmlDelegate == null)) {
                this.onBeginGetExternalLookupFunctionsInXmlDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginGetExternalLookupFunctionsInXml);
            }
            if ((this.onEndGetExternalLookupFunctionsInXmlDelegate == null)) {
                this.onEndGetExternalLookupFunctionsInXmlDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndGetExternalLookupFunctionsInXml);
            }
            if ((this.onGetExternalLookupFunctionsInXmlCompletedDelegate == null)) {
                this.onGetExternalLookupFunctionsInXmlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetExternalLookupFunctionsInXmlCompleted);
            }
            base.InvokeAsync(this.onBeginGetExternalLookupFunctionsInXmlDelegate, new object[] {
                        workflowParams}, this.onEndGetExternalLookupFunctionsInXmlDelegate, this.onGetExternalLookupFunctionsInXmlCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginGetListFields(GetListFieldsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetListFields(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetListFields(string workflowParams, System.AsyncCallback callback, object asyncState) {
            GetListFieldsRequest inValue = new GetListFieldsRequest();
            inValue.Body = new GetListFieldsRequestBody();
            inValue.Body.workflowParams = workflowParams;
            return ((Service1Soap)(this)).BeginGetListFields(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetListFieldsResponse Service1Soap.EndGetListFields(System.IAsyncResult result) {
            return base.Channel.EndGetListFields(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetListFields(System.IAsyncResult result) {
            GetListFieldsResponse retVal = ((Service1Soap)(this)).EndGetListFields(result);
            return retVal.Body.GetListFieldsResult;
        }

        private System.IAsyncResult OnBeginGetListFields(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string workflowParams = ((string)(inValues[0]));
            return this.BeginGetListFields(workflowParams, callback, asyncState);
        }

        private object[] OnEndGetListFields(System.IAsyncResult result) {
            string retVal = this.EndGetListFields(result);
            return new object[] {
                    retVal};
        }

        private void OnGetListFieldsCompleted(object state) {
            if ((this.GetListFieldsCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetListFieldsCompleted(this, new GetListFieldsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetListFieldsAsync(string workflowParams) {
            this.GetListFieldsAsync(workflowParams, null);
        }

        public void GetListFieldsAsync(string workflowParams, object userState) {
            if ((this.onBeginGetListFieldsDelegate == null)) {
                this.onBeginGetListFieldsDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginGetListFields);
            }
            if ((this.onEndGetListFieldsDelegate == null)) {
                this.onEndGetListFieldsDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndGetListFields);
            }
            if ((this.onGetListFieldsCompletedDelegate == null)) {
                this.onGetListFieldsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetListFieldsCompleted);
            }
            base.InvokeAsync(this.onBeginGetListFieldsDelegate, new object[] {
                        workflowParams}, this.onEndGetListFieldsDelegate, this.onGetListFieldsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Service1Soap.BeginGetLookupNodeChildren(GetLookupNodeChildrenRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLookupNodeChildren(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private System.IAsyncResult BeginGetLookupNodeChildren(string lookupString, string listID, System.AsyncCallback callback, object asyncState) {
            GetLookupNodeChildrenRequest inValue = new GetLookupNodeChildrenRequest();
            inValue.Body = new GetLookupNodeChildrenRequestBody();
            inValue.Body.lookupString = lookupString;
            inValue.Body.listID = listID;
            return ((Service1Soap)(this)).BeginGetLookupNodeChildren(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLookupNodeChildrenResponse Service1Soap.EndGetLookupNodeChildren(System.IAsyncResult result) {
            return base.Channel.EndGetLookupNodeChildren(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private string EndGetLookupNodeChildren(System.IAsyncResult result) {
            GetLookupNodeChildrenResponse retVal = ((Service1Soap)(this)).EndGetLookupNodeChildren(result);
            return retVal.Body.GetLookupNodeChildrenResult;
        }

        private System.IAsyncResult OnBeginGetLookupNodeChildren(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string lookupString = ((string)(inValues[0]));
            string listID = ((string)(inValues[1]));
            return this.BeginGetLookupNodeChildren(lookupString, listID, callback, asyncState);
        }

        private object[] OnEndGetLookupNodeChildren(System.IAsyncResult result) {
            string retVal = this.EndGetLookupNodeChildren(result);
            return new object[] {
                    retVal};
        }

        private void OnGetLookupNodeChildrenCompleted(object state) {
            if ((this.GetLookupNodeChildrenCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLookupNodeChildrenCompleted(this, new GetLookupNodeChildrenCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetLookupNodeChildrenAsync(string lookupString, string listID) {
            this.GetLookupNodeChildrenAsync(lookupString, listID, null);
        }

        public void GetLookupNodeChildrenAsync(string lookupString, string listID, object userState) {
            if ((this.onBeginGetLookupNodeChildrenDelegate == null)) {
                this.onBeginGetLookupNodeChildrenDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginGetLookupNodeChildren);
            }
            if ((this.onEndGetLookupNodeChildrenDelegate == null)) {
                this.onEndGetLookupNodeChildrenDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndGetLookupNodeChildren);
            }
            if ((this.onGetLookupNodeChildrenCompletedDelegate == null)) {
                this.onGetLookupNodeChildrenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLookupNodeChildrenCompleted);
            }
            base.InvokeAsync(this.onBeginGetLookupNodeChildrenDelegate, new object[] {
                        lookupString,
                        listID}, this.onEndGetLookupNodeChildrenDelegate, this.onGetLookupNodeChildrenCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }

        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }

        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void OpenAsync() {
            this.OpenAsync(null);
        }

        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }

        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }

        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }

        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Service1Soap>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CloseAsync() {
            this.CloseAsync(null);
        }

        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Service1Soap>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Service1Soap>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }

        protected override Service1Soap CreateChannel() {
            return new Service1SoapClientChannel(this);
        }

        private class Service1SoapClientChannel : System.ServiceModel.ClientBase<Service1Soap>.ChannelBase<Service1Soap>, Service1Soap {

            public Service1SoapClientChannel(System.ServiceModel.ClientBase<Service1Soap> client) : 
                    base(client) {
            }

            public System.IAsyncResult BeginHelloWorld(HelloWorldRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("HelloWorld", _args, callback, asyncState);
                return _result;
            }

            public HelloWorldResponse EndHelloWorld(System.IAsyncResult result) {
                object[] _args = new object[0];
                HelloWorldResponse _result = ((HelloWorldResponse)(base.EndInvoke("HelloWorld", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetWorkflowParameters(GetWorkflowParametersRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetWorkflowParameters", _args, callback, asyncState);
                return _result;
            }

            public GetWorkflowParametersResponse EndGetWorkflowParameters(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetWorkflowParametersResponse _result = ((GetWorkflowParametersResponse)(base.EndInvoke("GetWorkflowParameters", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginSaveWorkflow(SaveWorkflowRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("SaveWorkflow", _args, callback, asyncState);
                return _result;
            }

            public SaveWorkflowResponse EndSaveWorkflow(System.IAsyncResult result) {
                object[] _args = new object[0];
                SaveWorkflowResponse _result = ((SaveWorkflowResponse)(base.EndInvoke("SaveWorkflow", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginLoadWorkflow(LoadWorkflowRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("LoadWorkflow", _args, callback, asyncState);
                return _result;
            }

            public LoadWorkflowResponse EndLoadWorkflow(System.IAsyncResult result) {
                object[] _args = new object[0];
                LoadWorkflowResponse _result = ((LoadWorkflowResponse)(base.EndInvoke("LoadWorkflow", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetActivities(GetActivitiesRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetActivities", _args, callback, asyncState);
                return _result;
            }

            public GetActivitiesResponse EndGetActivities(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetActivitiesResponse _result = ((GetActivitiesResponse)(base.EndInvoke("GetActivities", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginAssociateWorkflow(AssociateWorkflowRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("AssociateWorkflow", _args, callback, asyncState);
                return _result;
            }

            public AssociateWorkflowResponse EndAssociateWorkflow(System.IAsyncResult result) {
                object[] _args = new object[0];
                AssociateWorkflowResponse _result = ((AssociateWorkflowResponse)(base.EndInvoke("AssociateWorkflow", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetSharePointUsersAndGroups(GetSharePointUsersAndGroupsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetSharePointUsersAndGroups", _args, callback, asyncState);
                return _result;
            }

            public GetSharePointUsersAndGroupsResponse EndGetSharePointUsersAndGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetSharePointUsersAndGroupsResponse _result = ((GetSharePointUsersAndGroupsResponse)(base.EndInvoke("GetSharePointUsersAndGroups", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetExternalLookupFunctionsInXml(GetExternalLookupFunctionsInXmlRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetExternalLookupFunctionsInXml", _args, callback, asyncState);
                return _result;
            }

            public GetExternalLookupFunctionsInXmlResponse EndGetExternalLookupFunctionsInXml(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetExternalLookupFunctionsInXmlResponse _result = ((GetExternalLookupFunctionsInXmlResponse)(base.EndInvoke("GetExternalLookupFunctionsInXml", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetListFields(GetListFieldsRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetListFields", _args, callback, asyncState);
                return _result;
            }

            public GetListFieldsResponse EndGetListFields(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetListFieldsResponse _result = ((GetListFieldsResponse)(base.EndInvoke("GetListFields", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetLookupNodeChildren(GetLookupNodeChildrenRequest request, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = request;
                System.IAsyncResult _result = base.BeginInvoke("GetLookupNodeChildren", _args, callback, asyncState);
                return _result;
            }

            public GetLookupNodeChildrenResponse EndGetLookupNodeChildren(System.IAsyncResult result) {
                object[] _args = new object[0];
                GetLookupNodeChildrenResponse _result = ((GetLookupNodeChildrenResponse)(base.EndInvoke("GetLookupNodeChildren", _args, result)));
                return _result;
            }
        }
    }
}
