namespace WELRINIX.Clients.Office.Common.Proxies {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ProductQueryServiceClient : System.ServiceModel.ClientBase<IProductQueryService>, IProductQueryService {
        
        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginPingDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndPingDelegate;

        private System.Threading.SendOrPostCallback onPingCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteProductQueryRequestDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteProductQueryRequestDelegate;

        private System.Threading.SendOrPostCallback onExecuteProductQueryRequestCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteProductQueryCountsRequestDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteProductQueryCountsRequestDelegate;

        private System.Threading.SendOrPostCallback onExecuteProductQueryCountsRequestCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteExportResultsRequestDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteExportResultsRequestDelegate;

        private System.Threading.SendOrPostCallback onExecuteExportResultsRequestCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteProductQueryRequestStreamedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteProductQueryRequestStreamedDelegate;

        private System.Threading.SendOrPostCallback onExecuteProductQueryRequestStreamedCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteFunctionsRequestDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteFunctionsRequestDelegate;

        private System.Threading.SendOrPostCallback onExecuteFunctionsRequestCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteConvertQueryDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteConvertQueryDelegate;

        private System.Threading.SendOrPostCallback onExecuteConvertQueryCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecuteDataInformationRequestDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecuteDataInformationRequestDelegate;

        private System.Threading.SendOrPostCallback onExecuteDataInformationRequestCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginValidateUserDefinedFormulaDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndValidateUserDefinedFormulaDelegate;

        private System.Threading.SendOrPostCallback onValidateUserDefinedFormulaCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginUsageLoggingDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndUsageLoggingDelegate;

        private System.Threading.SendOrPostCallback onUsageLoggingCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginGetDataSeriesDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndGetDataSeriesDelegate;

        private System.Threading.SendOrPostCallback onGetDataSeriesCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginGetDataSeries2Delegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndGetDataSeries2Delegate;

        private System.Threading.SendOrPostCallback onGetDataSeries2CompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginExecutePropDataRequestDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndExecutePropDataRequestDelegate;

        private System.Threading.SendOrPostCallback onExecutePropDataRequestCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginGetPropDataPeriodsDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndGetPropDataPeriodsDelegate;

        private System.Threading.SendOrPostCallback onGetPropDataPeriodsCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginGetProductQueryEntitiesDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndGetProductQueryEntitiesDelegate;

        private System.Threading.SendOrPostCallback onGetProductQueryEntitiesCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginGetMultiUserProductQueryEntitiesDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndGetMultiUserProductQueryEntitiesDelegate;

        private System.Threading.SendOrPostCallback onGetMultiUserProductQueryEntitiesCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginEntityDiscoveryDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndEntityDiscoveryDelegate;

        private System.Threading.SendOrPostCallback onEntityDiscoveryCompletedDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate onBeginGetEntityFieldMaskDelegate;

        private System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate onEndGetEntityFieldMaskDelegate;

        private System.Threading.SendOrPostCallback onGetEntityFieldMaskCompletedDelegate;

        public ProductQueryServiceClient() {
        }

        public ProductQueryServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public ProductQueryServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ProductQueryServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public ProductQueryServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<PingCompletedEventArgs> PingCompleted;

        public event System.EventHandler<ExecuteProductQueryRequestCompletedEventArgs> ExecuteProductQueryRequestCompleted;

        public event System.EventHandler<ExecuteProductQueryCountsRequestCompletedEventArgs> ExecuteProductQueryCountsRequestCompleted;

        public event System.EventHandler<ExecuteExportResultsRequestCompletedEventArgs> ExecuteExportResultsRequestCompleted;

        public event System.EventHandler<ExecuteProductQueryRequestStreamedCompletedEventArgs> ExecuteProductQueryRequestStreamedCompleted;

        public event System.EventHandler<ExecuteFunctionsRequestCompletedEventArgs> ExecuteFunctionsRequestCompleted;

        public event System.EventHandler<ExecuteConvertQueryCompletedEventArgs> ExecuteConvertQueryCompleted;

        public event System.EventHandler<ExecuteDataInformationRequestCompletedEventArgs> ExecuteDataInformationRequestCompleted;

        public event System.EventHandler<ValidateUserDefinedFormulaCompletedEventArgs> ValidateUserDefinedFormulaCompleted;

        public event System.EventHandler<UsageLoggingCompletedEventArgs> UsageLoggingCompleted;

        public event System.EventHandler<GetDataSeriesCompletedEventArgs> GetDataSeriesCompleted;

        public event System.EventHandler<GetDataSeries2CompletedEventArgs> GetDataSeries2Completed;

        public event System.EventHandler<ExecutePropDataRequestCompletedEventArgs> ExecutePropDataRequestCompleted;

        public event System.EventHandler<GetPropDataPeriodsCompletedEventArgs> GetPropDataPeriodsCompleted;

        public event System.EventHandler<GetProductQueryEntitiesCompletedEventArgs> GetProductQueryEntitiesCompleted;

        public event System.EventHandler<GetMultiUserProductQueryEntitiesCompletedEventArgs> GetMultiUserProductQueryEntitiesCompleted;

        public event System.EventHandler<EntityDiscoveryCompletedEventArgs> EntityDiscoveryCompleted;

        public event System.EventHandler<GetEntityFieldMaskCompletedEventArgs> GetEntityFieldMaskCompleted;

        public string Ping() {
            return base.Channel.Ping();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPing(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndPing(System.IAsyncResult result) {
            return base.Channel.EndPing(result);
        }

        private System.IAsyncResult OnBeginPing(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginPing(callback, asyncState);
        }

        private object[] OnEndPing(System.IAsyncResult result) {
            string retVal = this.EndPing(result);
            return new object[] {
                    retVal};
        }

        private void OnPingCompleted(object state) {
            if ((this.PingCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.PingCompleted(this, new PingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void PingAsync() {
            this.PingAsync(null);
        }

        public void PingAsync(object userState) {
            if ((this.onBeginPingDelegate == null)) {
                this.onBeginPingDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginPing);
            }
            if ((this.onEndPingDelegate == null)) {
                this.onEndPingDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndPing);
            }
            if ((this.onPingCompletedDelegate == null)) {
                this.onPingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPingCompleted);
            }
            base.InvokeAsync(this.onBeginPingDelegate, null, this.onEndPingDelegate, this.onPingCompletedDelegate, userState);
        }

        public ProductQueryResponse ExecuteProductQueryRequest(ProductQueryRequest request) {
            return base.Channel.ExecuteProductQueryRequest(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteProductQueryRequest(ProductQueryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteProductQueryRequest(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProductQueryResponse EndExecuteProductQueryRequest(System.IAsyncResult result) {
            return base.Channel.EndExecuteProductQueryRequest(result);
        }

        private System.IAsyncResult OnBeginExecuteProductQueryRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ProductQueryRequest request = ((ProductQueryRequest)(inValues[0]));
            return this.BeginExecuteProductQueryRequest(request, callback, asyncState);
        }

        private object[] OnEndExecuteProductQueryRequest(System.IAsyncResult result) {
            ProductQueryResponse retVal = this.EndExecuteProductQueryRequest(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteProductQueryRequestCompleted(object state) {
            if ((this.ExecuteProductQueryRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteProductQueryRequestCompleted(this, new ExecuteProductQueryRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteProductQueryRequestAsync(ProductQueryRequest request) {
            this.ExecuteProductQueryRequestAsync(request, null);
        }

        public void ExecuteProductQueryRequestAsync(ProductQueryRequest request, object userState) {
            if ((this.onBeginExecuteProductQueryRequestDelegate == null)) {
                this.onBeginExecuteProductQueryRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteProductQueryRequest);
            }
            if ((this.onEndExecuteProductQueryRequestDelegate == null)) {
                this.onEndExecuteProductQueryRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteProductQueryRequest);
            }
            if ((this.onExecuteProductQueryRequestCompletedDelegate == null)) {
                this.onExecuteProductQueryRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteProductQueryRequestCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteProductQueryRequestDelegate, new object[] {
                        request}, this.onEndExecuteProductQueryRequestDelegate, this.onExecuteProductQueryRequestCompletedDelegate, userState);
        }

        public ProductQueryResponse ExecuteProductQueryCountsRequest(ProductQueryRequest request) {
            return base.Channel.ExecuteProductQueryCountsRequest(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteProductQueryCountsRequest(ProductQueryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteProductQueryCountsRequest(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProductQueryResponse EndExecuteProductQueryCountsRequest(System.IAsyncResult result) {
            return base.Channel.EndExecuteProductQueryCountsRequest(result);
        }

        private System.IAsyncResult OnBeginExecuteProductQueryCountsRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ProductQueryRequest request = ((ProductQueryRequest)(inValues[0]));
            return this.BeginExecuteProductQueryCountsRequest(request, callback, asyncState);
        }

        private object[] OnEndExecuteProductQueryCountsRequest(System.IAsyncResult result) {
            ProductQueryResponse retVal = this.EndExecuteProductQueryCountsRequest(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteProductQueryCountsRequestCompleted(object state) {
            if ((this.ExecuteProductQueryCountsRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteProductQueryCountsRequestCompleted(this, new ExecuteProductQueryCountsRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteProductQueryCountsRequestAsync(ProductQueryRequest request) {
            this.ExecuteProductQueryCountsRequestAsync(request, null);
        }

        public void ExecuteProductQueryCountsRequestAsync(ProductQueryRequest request, object userState) {
            if ((this.onBeginExecuteProductQueryCountsRequestDelegate == null)) {
                this.onBeginExecuteProductQueryCountsRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteProductQueryCountsRequest);
            }
            if ((this.onEndExecuteProductQueryCountsRequestDelegate == null)) {
                this.onEndExecuteProductQueryCountsRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteProductQueryCountsRequest);
            }
            if ((this.onExecuteProductQueryCountsRequestCompletedDelegate == null)) {
                this.onExecuteProductQueryCountsRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteProductQueryCountsRequestCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteProductQueryCountsRequestDelegate, new object[] {
                        request}, this.onEndExecuteProductQueryCountsRequestDelegate, this.onExecuteProductQueryCountsRequestCompletedDelegate, userState);
        }

        public ExportResultsResponse ExecuteExportResultsRequest(ExportRequest request) {
            return base.Channel.ExecuteExportResultsRequest(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteExportResultsRequest(ExportRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteExportResultsRequest(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ExportResultsResponse EndExecuteExportResultsRequest(System.IAsyncResult result) {
            return base.Channel.EndExecuteExportResultsRequest(result);
        }

        private System.IAsyncResult OnBeginExecuteExportResultsRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ExportRequest request = ((ExportRequest)(inValues[0]));
            return this.BeginExecuteExportResultsRequest(request, callback, asyncState);
        }

        private object[] OnEndExecuteExportResultsRequest(System.IAsyncResult result) {
            ExportResultsResponse retVal = this.EndExecuteExportResultsRequest(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteExportResultsRequestCompleted(object state) {
            if ((this.ExecuteExportResultsRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteExportResultsRequestCompleted(this, new ExecuteExportResultsRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteExportResultsRequestAsync(ExportRequest request) {
            this.ExecuteExportResultsRequestAsync(request, null);
        }

        public void ExecuteExportResultsRequestAsync(ExportRequest request, object userState) {
            if ((this.onBeginExecuteExportResultsRequestDelegate == null)) {
                this.onBeginExecuteExportResultsRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteExportResultsRequest);
            }
            if ((this.onEndExecuteExportResultsRequestDelegate == null)) {
                this.onEndExecuteExportResultsRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteExportResultsRequest);
            }
            if ((this.onExecuteExportResultsRequestCompletedDelegate == null)) {
                this.onExecuteExportResultsRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteExportResultsRequestCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteExportResultsRequestDelegate, new object[] {
                        request}, this.onEndExecuteExportResultsRequestDelegate, this.onExecuteExportResultsRequestCompletedDelegate, userState);
        }

        public System.IO.Stream ExecuteProductQueryRequestStreamed(ProductQueryRequest request) {
            return base.Channel.ExecuteProductQueryRequestStreamed(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteProductQueryRequestStreamed(ProductQueryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteProductQueryRequestStreamed(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IO.Stream EndExecuteProductQueryRequestStreamed(System.IAsyncResult result) {
            return base.Channel.EndExecuteProductQueryRequestStreamed(result);
        }

        private System.IAsyncResult OnBeginExecuteProductQueryRequestStreamed(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ProductQueryRequest request = ((ProductQueryRequest)(inValues[0]));
            return this.BeginExecuteProductQueryRequestStreamed(request, callback, asyncState);
        }

        private object[] OnEndExecuteProductQueryRequestStreamed(System.IAsyncResult result) {
            System.IO.Stream retVal = this.EndExecuteProductQueryRequestStreamed(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteProductQueryRequestStreamedCompleted(object state) {
            if ((this.ExecuteProductQueryRequestStreamedCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteProductQueryRequestStreamedCompleted(this, new ExecuteProductQueryRequestStreamedCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteProductQueryRequestStreamedAsync(ProductQueryRequest request) {
            this.ExecuteProductQueryRequestStreamedAsync(request, null);
        }

        public void ExecuteProductQueryRequestStreamedAsync(ProductQueryRequest request, object userState) {
            if ((this.onBeginExecuteProductQueryRequestStreamedDelegate == null)) {
                this.onBeginExecuteProductQueryRequestStreamedDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteProductQueryRequestStreamed);
            }
            if ((this.onEndExecuteProductQueryRequestStreamedDelegate == null)) {
                this.onEndExecuteProductQueryRequestStreamedDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteProductQueryRequestStreamed);
            }
            if ((this.onExecuteProductQueryRequestStreamedCompletedDelegate == null)) {
                this.onExecuteProductQueryRequestStreamedCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteProductQueryRequestStreamedCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteProductQueryRequestStreamedDelegate, new object[] {
                        request}, this.onEndExecuteProductQueryRequestStreamedDelegate, this.onExecuteProductQueryRequestStreamedCompletedDelegate, userState);
        }

        public WELRINIX.Services.Common.Client.DataContract.FunctionsResponse ExecuteFunctionsRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request) {
            return base.Channel.ExecuteFunctionsRequest(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteFunctionsRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteFunctionsRequest(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WELRINIX.Services.Common.Client.DataContract.FunctionsResponse EndExecuteFunctionsRequest(System.IAsyncResult result) {
            return base.Channel.EndExecuteFunctionsRequest(result);
        }

        private System.IAsyncResult OnBeginExecuteFunctionsRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request = ((WELRINIX.Services.Common.Client.DataContract.FunctionsRequest)(inValues[0]));
            return this.BeginExecuteFunctionsRequest(request, callback, asyncState);
        }

        private object[] OnEndExecuteFunctionsRequest(System.IAsyncResult result) {
            WELRINIX.Services.Common.Client.DataContract.FunctionsResponse retVal = this.EndExecuteFunctionsRequest(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteFunctionsRequestCompleted(object state) {
            if ((this.ExecuteFunctionsRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteFunctionsRequestCompleted(this, new ExecuteFunctionsRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteFunctionsRequestAsync(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request) {
            this.ExecuteFunctionsRequestAsync(request, null);
        }

        public void ExecuteFunctionsRequestAsync(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request, object userState) {
            if ((this.onBeginExecuteFunctionsRequestDelegate == null)) {
                this.onBeginExecuteFunctionsRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteFunctionsRequest);
            }
            if ((this.onEndExecuteFunctionsRequestDelegate == null)) {
                this.onEndExecuteFunctionsRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteFunctionsRequest);
            }
            if ((this.onExecuteFunctionsRequestCompletedDelegate == null)) {
                this.onExecuteFunctionsRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteFunctionsRequestCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteFunctionsRequestDelegate, new object[] {
                        request}, this.onEndExecuteFunctionsRequestDelegate, this.onExecuteFunctionsRequestCompletedDelegate, userState);
        }

        public ProductQueryRequest ExecuteConvertQuery(QueryData queryData) {
            return base.Channel.ExecuteConvertQuery(queryData);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteConvertQuery(QueryData queryData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteConvertQuery(queryData, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ProductQueryRequest EndExecuteConvertQuery(System.IAsyncResult result) {
            return base.Channel.EndExecuteConvertQuery(result);
        }

        private System.IAsyncResult OnBeginExecuteConvertQuery(object[] inValues, System.AsyncCallback callback, object asyncState) {
            QueryData queryData = ((QueryData)(inValues[0]));
            return this.BeginExecuteConvertQuery(queryData, callback, asyncState);
        }

        private object[] OnEndExecuteConvertQuery(System.IAsyncResult result) {
            ProductQueryRequest retVal = this.EndExecuteConvertQuery(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteConvertQueryCompleted(object state) {
            if ((this.ExecuteConvertQueryCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteConvertQueryCompleted(this, new ExecuteConvertQueryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteConvertQueryAsync(QueryData queryData) {
            this.ExecuteConvertQueryAsync(queryData, null);
        }

        public void ExecuteConvertQueryAsync(QueryData queryData, object userState) {
            if ((this.onBeginExecuteConvertQueryDelegate == null)) {
                this.onBeginExecuteConvertQueryDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteConvertQuery);
            }
            if ((this.onEndExecuteConvertQueryDelegate == null)) {
                this.onEndExecuteConvertQueryDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteConvertQuery);
            }
            if ((this.onExecuteConvertQueryCompletedDelegate == null)) {
                this.onExecuteConvertQueryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteConvertQueryCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteConvertQueryDelegate, new object[] {
                        queryData}, this.onEndExecuteConvertQueryDelegate, this.onExecuteConvertQueryCompletedDelegate, userState);
        }

        public DataInformationResults ExecuteDataInformationRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request) {
            return base.Channel.ExecuteDataInformationRequest(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecuteDataInformationRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteDataInformationRequest(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataInformationResults EndExecuteDataInformationRequest(System.IAsyncResult result) {
            return base.Channel.EndExecuteDataInformationRequest(result);
        }

        private System.IAsyncResult OnBeginExecuteDataInformationRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request = ((WELRINIX.Services.Common.Client.DataContract.FunctionsRequest)(inValues[0]));
            return this.BeginExecuteDataInformationRequest(request, callback, asyncState);
        }

        private object[] OnEndExecuteDataInformationRequest(System.IAsyncResult result) {
            DataInformationResults retVal = this.EndExecuteDataInformationRequest(result);
            return new object[] {
                    retVal};
        }

        private void OnExecuteDataInformationRequestCompleted(object state) {
            if ((this.ExecuteDataInformationRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteDataInformationRequestCompleted(this, new ExecuteDataInformationRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecuteDataInformationRequestAsync(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request) {
            this.ExecuteDataInformationRequestAsync(request, null);
        }

        public void ExecuteDataInformationRequestAsync(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request, object userState) {
            if ((this.onBeginExecuteDataInformationRequestDelegate == null)) {
                this.onBeginExecuteDataInformationRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecuteDataInformationRequest);
            }
            if ((this.onEndExecuteDataInformationRequestDelegate == null)) {
                this.onEndExecuteDataInformationRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecuteDataInformationRequest);
            }
            if ((this.onExecuteDataInformationRequestCompletedDelegate == null)) {
                this.onExecuteDataInformationRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteDataInformationRequestCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteDataInformationRequestDelegate, new object[] {
                        request}, this.onEndExecuteDataInformationRequestDelegate, this.onExecuteDataInformationRequestCompletedDelegate, userState);
        }

        public WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaValidationResponse ValidateUserDefinedFormula(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData) {
            return base.Channel.ValidateUserDefinedFormula(formulaData);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateUserDefinedFormula(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateUserDefinedFormula(formulaData, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaValidationResponse EndValidateUserDefinedFormula(System.IAsyncResult result) {
            return base.Channel.EndValidateUserDefinedFormula(result);
        }

        private System.IAsyncResult OnBeginValidateUserDefinedFormula(object[] inValues, System.AsyncCallback callback, object asyncState) {
            WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData = ((WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData)(inValues[0]));
            return this.BeginValidateUserDefinedFormula(formulaData, callback, asyncState);
        }

        private object[] OnEndValidateUserDefinedFormula(System.IAsyncResult result) {
            WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaValidationResponse retVal = this.EndValidateUserDefinedFormula(result);
            return new object[] {
                    retVal};
        }

        private void OnValidateUserDefinedFormulaCompleted(object state) {
            if ((this.ValidateUserDefinedFormulaCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateUserDefinedFormulaCompleted(this, new ValidateUserDefinedFormulaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ValidateUserDefinedFormulaAsync(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData) {
            this.ValidateUserDefinedFormulaAsync(formulaData, null);
        }

        public void ValidateUserDefinedFormulaAsync(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData, object userState) {
            if ((this.onBeginValidateUserDefinedFormulaDelegate == null)) {
                this.onBeginValidateUserDefinedFormulaDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginValidateUserDefinedFormula);
            }
            if ((this.onEndValidateUserDefinedFormulaDelegate == null)) {
                this.onEndValidateUserDefinedFormulaDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndValidateUserDefinedFormula);
            }
            if ((this.onValidateUserDefinedFormulaCompletedDelegate == null)) {
                this.onValidateUserDefinedFormulaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateUserDefinedFormulaCompleted);
            }
            base.InvokeAsync(this.onBeginValidateUserDefinedFormulaDelegate, new object[] {
                        formulaData}, this.onEndValidateUserDefinedFormulaDelegate, this.onValidateUserDefinedFormulaCompletedDelegate, userState);
        }

        public UsageLoggingResponse UsageLogging(UsageLoggingCriteria request) {
            return base.Channel.UsageLogging(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUsageLogging(UsageLoggingCriteria request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUsageLogging(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UsageLoggingResponse EndUsageLogging(System.IAsyncResult result) {
            return base.Channel.EndUsageLogging(result);
        }

        private System.IAsyncResult OnBeginUsageLogging(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UsageLoggingCriteria request = ((UsageLoggingCriteria)(inValues[0]));
            return this.BeginUsageLogging(request, callback, asyncState);
        }

        private object[] OnEndUsageLogging(System.IAsyncResult result) {
            UsageLoggingResponse retVal = this.EndUsageLogging(result);
            return new object[] {
                    retVal};
        }

        private void OnUsageLoggingCompleted(object state) {
            if ((this.UsageLoggingCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.UsageLoggingCompleted(this, new UsageLoggingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UsageLoggingAsync(UsageLoggingCriteria request) {
            this.UsageLoggingAsync(request, null);
        }

        public void UsageLoggingAsync(UsageLoggingCriteria request, object userState) {
            if ((this.onBeginUsageLoggingDelegate == null)) {
                this.onBeginUsageLoggingDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginUsageLogging);
            }
            if ((this.onEndUsageLoggingDelegate == null)) {
                this.onEndUsageLoggingDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndUsageLogging);
            }
            if ((this.onUsageLoggingCompletedDelegate == null)) {
                this.onUsageLoggingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUsageLoggingCompleted);
            }
            base.InvokeAsync(this.onBeginUsageLoggingDelegate, new object[] {
                        request}, this.onEndUsageLoggingDelegate, this.onUsageLoggingCompletedDelegate, userState);
        }

        public DataSeriesResponse GetDataSeries(DataSeriesRequest request) {
            return base.Channel.GetDataSeries(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataSeries(DataSeriesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataSeries(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataSeriesResponse EndGetDataSeries(System.IAsyncResult result) {
            return base.Channel.EndGetDataSeries(result);
        }

        private System.IAsyncResult OnBeginGetDataSeries(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DataSeriesRequest request = ((DataSeriesRequest)(inValues[0]));
            return this.BeginGetDataSeries(request, callback, asyncState);
        }

        private object[] OnEndGetDataSeries(System.IAsyncResult result) {
            DataSeriesResponse retVal = this.EndGetDataSeries(result);
            return new object[] {
                    retVal};
        }

        private void OnGetDataSeriesCompleted(object state) {
            if ((this.GetDataSeriesCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataSeriesCompleted(this, new GetDataSeriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDataSeriesAsync(DataSeriesRequest request) {
            this.GetDataSeriesAsync(request, null);
        }

        public void GetDataSeriesAsync(DataSeriesRequest request, object userState) {
            if ((this.onBeginGetDataSeriesDelegate == null)) {
                this.onBeginGetDataSeriesDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginGetDataSeries);
            }
            if ((this.onEndGetDataSeriesDelegate == null)) {
                this.onEndGetDataSeriesDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndGetDataSeries);
            }
            if ((this.onGetDataSeriesCompletedDelegate == null)) {
                this.onGetDataSeriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataSeriesCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataSeriesDelegate, new object[] {
                        request}, this.onEndGetDataSeriesDelegate, this.onGetDataSeriesCompletedDelegate, userState);
        }

        public DataSeriesResponse2 GetDataSeries2(DataSeriesRequest2 request) {
            return base.Channel.GetDataSeries2(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataSeries2(DataSeriesRequest2 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataSeries2(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataSeriesResponse2 EndGetDataSeries2(System.IAsyncResult result) {
            return base.Channel.EndGetDataSeries2(result);
        }

        private System.IAsyncResult OnBeginGetDataSeries2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DataSeriesRequest2 request = ((DataSeriesRequest2)(inValues[0]));
            return this.BeginGetDataSeries2(request, callback, asyncState);
        }

        private object[] OnEndGetDataSeries2(System.IAsyncResult result) {
            DataSeriesResponse2 retVal = this.EndGetDataSeries2(result);
            return new object[] {
                    retVal};
        }

        private void OnGetDataSeries2Completed(object state) {
            if ((this.GetDataSeries2Completed != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataSeries2Completed(this, new GetDataSeries2CompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDataSeries2Async(DataSeriesRequest2 request) {
            this.GetDataSeries2Async(request, null);
        }

        public void GetDataSeries2Async(DataSeriesRequest2 request, object userState) {
            if ((this.onBeginGetDataSeries2Delegate == null)) {
                this.onBeginGetDataSeries2Delegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginGetDataSeries2);
            }
            if ((this.onEndGetDataSeries2Delegate == null)) {
                this.onEndGetDataSeries2Delegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndGetDataSeries2);
            }
            if ((this.onGetDataSeries2CompletedDelegate == null)) {
                this.onGetDataSeries2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataSeries2Completed);
            }
            base.InvokeAsync(this.onBeginGetDataSeries2Delegate, new object[] {
                        request}, this.onEndGetDataSeries2Delegate, this.onGetDataSeries2CompletedDelegate, userState);
        }

        public PropDataResponse ExecutePropDataRequest(PropDataUploadRequest request) {
            return base.Channel.ExecutePropDataRequest(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExecutePropDataRequest(PropDataUploadRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecutePropDataRequest(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public PropDataResponse EndExecutePropDataRequest(System.IAsyncResult result) {
            return base.Channel.EndExecutePropDataRequest(result);
        }

        private System.IAsyncResult OnBeginExecutePropDataRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PropDataUploadRequest request = ((PropDataUploadRequest)(inValues[0]));
            return this.BeginExecutePropDataRequest(request, callback, asyncState);
        }

        private object[] OnEndExecutePropDataRequest(System.IAsyncResult result) {
            PropDataResponse retVal = this.EndExecutePropDataRequest(result);
            return new object[] {
                    retVal};
        }

        private void OnExecutePropDataRequestCompleted(object state) {
            if ((this.ExecutePropDataRequestCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecutePropDataRequestCompleted(this, new ExecutePropDataRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExecutePropDataRequestAsync(PropDataUploadRequest request) {
            this.ExecutePropDataRequestAsync(request, null);
        }

        public void ExecutePropDataRequestAsync(PropDataUploadRequest request, object userState) {
            if ((this.onBeginExecutePropDataRequestDelegate == null)) {
                this.onBeginExecutePropDataRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginExecutePropDataRequest);
            }
            if ((this.onEndExecutePropDataRequestDelegate == null)) {
                this.onEndExecutePropDataRequestDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndExecutePropDataRequest);
            }
            if ((this.onExecutePropDataRequestCompletedDelegate == null)) {
                this.onExecutePropDataRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecutePropDataRequestCompleted);
            }
            base.InvokeAsync(this.onBeginExecutePropDataRequestDelegate, new object[] {
                        request}, this.onEndExecutePropDataRequestDelegate, this.onExecutePropDataRequestCompletedDelegate, userState);
        }

        public PropDataPeriodResponse GetPropDataPeriods(PropDataPeriodRequest request) {
            return base.Channel.GetPropDataPeriods(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPropDataPeriods(PropDataPeriodRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPropDataPeriods(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public PropDataPeriodResponse EndGetPropDataPeriods(System.IAsyncResult result) {
            return base.Channel.EndGetPropDataPeriods(result);
        }

        private System.IAsyncResult OnBeginGetPropDataPeriods(object[] inValues, System.AsyncCallback callback, object asyncState) {
            PropDataPeriodRequest request = ((PropDataPeriodRequest)(inValues[0]));
            return this.BeginGetPropDataPeriods(request, callback, asyncState);
        }

        private object[] OnEndGetPropDataPeriods(System.IAsyncResult result) {
            PropDataPeriodResponse retVal = this.EndGetPropDataPeriods(result);
            return new object[] {
                    retVal};
        }

        private void OnGetPropDataPeriodsCompleted(object state) {
            if ((this.GetPropDataPeriodsCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPropDataPeriodsCompleted(this, new GetPropDataPeriodsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetPropDataPeriodsAsync(PropDataPeriodRequest request) {
            this.GetPropDataPeriodsAsync(request, null);
        }

        public void GetPropDataPeriodsAsync(PropDataPeriodRequest request, object userState) {
            if ((this.onBeginGetPropDataPeriodsDelegate == null)) {
                this.onBeginGetPropDataPeriodsDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginGetPropDataPeriods);
            }
            if ((this.onEndGetPropDataPeriodsDelegate == null)) {
                this.onEndGetPropDataPeriodsDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndGetPropDataPeriods);
            }
            if ((this.onGetPropDataPeriodsCompletedDelegate == null)) {
                this.onGetPropDataPeriodsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPropDataPeriodsCompleted);
            }
            base.InvokeAsync(this.onBeginGetPropDataPeriodsDelegate, new object[] {
                        request}, this.onEndGetPropDataPeriodsDelegate, this.onGetPropDataPeriodsCompletedDelegate, userState);
        }

        public ListResults GetProductQueryEntities(EntityListRequest data) {
            return base.Channel.GetProductQueryEntities(data);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetProductQueryEntities(EntityListRequest data, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProductQueryEntities(data, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ListResults EndGetProductQueryEntities(System.IAsyncResult result) {
            return base.Channel.EndGetProductQueryEntities(result);
        }

        private System.IAsyncResult OnBeginGetProductQueryEntities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            EntityListRequest data = ((EntityListRequest)(inValues[0]));
            return this.BeginGetProductQueryEntities(data, callback, asyncState);
        }

        private object[] OnEndGetProductQueryEntities(System.IAsyncResult result) {
            ListResults retVal = this.EndGetProductQueryEntities(result);
            return new object[] {
                    retVal};
        }

        private void OnGetProductQueryEntitiesCompleted(object state) {
            if ((this.GetProductQueryEntitiesCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetProductQueryEntitiesCompleted(this, new GetProductQueryEntitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetProductQueryEntitiesAsync(EntityListRequest data) {
            this.GetProductQueryEntitiesAsync(data, null);
        }

        public void GetProductQueryEntitiesAsync(EntityListRequest data, object userState) {
            if ((this.onBeginGetProductQueryEntitiesDelegate == null)) {
                this.onBeginGetProductQueryEntitiesDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginGetProductQueryEntities);
            }
            if ((this.onEndGetProductQueryEntitiesDelegate == null)) {
                this.onEndGetProductQueryEntitiesDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndGetProductQueryEntities);
            }
            if ((this.onGetProductQueryEntitiesCompletedDelegate == null)) {
                this.onGetProductQueryEntitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductQueryEntitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetProductQueryEntitiesDelegate, new object[] {
                        data}, this.onEndGetProductQueryEntitiesDelegate, this.onGetProductQueryEntitiesCompletedDelegate, userState);
        }

        public MultiUserListResult[] GetMultiUserProductQueryEntities(MultiUserListRequest[] requests) {
            return base.Channel.GetMultiUserProductQueryEntities(requests);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMultiUserProductQueryEntities(MultiUserListRequest[] requests, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMultiUserProductQueryEntities(requests, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MultiUserListResult[] EndGetMultiUserProductQueryEntities(System.IAsyncResult result) {
            return base.Channel.EndGetMultiUserProductQueryEntities(result);
        }

        private System.IAsyncResult OnBeginGetMultiUserProductQueryEntities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            MultiUserListRequest[] requests = ((MultiUserListRequest[])(inValues[0]));
            return this.BeginGetMultiUserProductQueryEntities(requests, callback, asyncState);
        }

        private object[] OnEndGetMultiUserProductQueryEntities(System.IAsyncResult result) {
            MultiUserListResult[] retVal = this.EndGetMultiUserProductQueryEntities(result);
            return new object[] {
                    retVal};
        }

        private void OnGetMultiUserProductQueryEntitiesCompleted(object state) {
            if ((this.GetMultiUserProductQueryEntitiesCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMultiUserProductQueryEntitiesCompleted(this, new GetMultiUserProductQueryEntitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetMultiUserProductQueryEntitiesAsync(MultiUserListRequest[] requests) {
            this.GetMultiUserProductQueryEntitiesAsync(requests, null);
        }

        public void GetMultiUserProductQueryEntitiesAsync(MultiUserListRequest[] requests, object userState) {
            if ((this.onBeginGetMultiUserProductQueryEntitiesDelegate == null)) {
                this.onBeginGetMultiUserProductQueryEntitiesDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginGetMultiUserProductQueryEntities);
            }
            if ((this.onEndGetMultiUserProductQueryEntitiesDelegate == null)) {
                this.onEndGetMultiUserProductQueryEntitiesDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndGetMultiUserProductQueryEntities);
            }
            if ((this.onGetMultiUserProductQueryEntitiesCompletedDelegate == null)) {
                this.onGetMultiUserProductQueryEntitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMultiUserProductQueryEntitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetMultiUserProductQueryEntitiesDelegate, new object[] {
                        requests}, this.onEndGetMultiUserProductQueryEntitiesDelegate, this.onGetMultiUserProductQueryEntitiesCompletedDelegate, userState);
        }

        public DataDiscoveryResponse EntityDiscovery(DataDiscoveryRequest request) {
            return base.Channel.EntityDiscovery(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEntityDiscovery(DataDiscoveryRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEntityDiscovery(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataDiscoveryResponse EndEntityDiscovery(System.IAsyncResult result) {
            return base.Channel.EndEntityDiscovery(result);
        }

        private System.IAsyncResult OnBeginEntityDiscovery(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DataDiscoveryRequest request = ((DataDiscoveryRequest)(inValues[0]));
            return this.BeginEntityDiscovery(request, callback, asyncState);
        }

        private object[] OnEndEntityDiscovery(System.IAsyncResult result) {
            DataDiscoveryResponse retVal = this.EndEntityDiscovery(result);
            return new object[] {
                    retVal};
        }

        private void OnEntityDiscoveryCompleted(object state) {
            if ((this.EntityDiscoveryCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.EntityDiscoveryCompleted(this, new EntityDiscoveryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void EntityDiscoveryAsync(DataDiscoveryRequest request) {
            this.EntityDiscoveryAsync(request, null);
        }

        public void EntityDiscoveryAsync(DataDiscoveryRequest request, object userState) {
            if ((this.onBeginEntityDiscoveryDelegate == null)) {
                this.onBeginEntityDiscoveryDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginEntityDiscovery);
            }
            if ((this.onEndEntityDiscoveryDelegate == null)) {
                this.onEndEntityDiscoveryDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndEntityDiscovery);
            }
            if ((this.onEntityDiscoveryCompletedDelegate == null)) {
                this.onEntityDiscoveryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEntityDiscoveryCompleted);
            }
            base.InvokeAsync(this.onBeginEntityDiscoveryDelegate, new object[] {
                        request}, this.onEndEntityDiscoveryDelegate, this.onEntityDiscoveryCompletedDelegate, userState);
        }

        public FieldMaskResponse GetEntityFieldMask(FieldMaskRequest request) {
            return base.Channel.GetEntityFieldMask(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEntityFieldMask(FieldMaskRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEntityFieldMask(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public FieldMaskResponse EndGetEntityFieldMask(System.IAsyncResult result) {
            return base.Channel.EndGetEntityFieldMask(result);
        }

        private System.IAsyncResult OnBeginGetEntityFieldMask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            FieldMaskRequest request = ((FieldMaskRequest)(inValues[0]));
            return this.BeginGetEntityFieldMask(request, callback, asyncState);
        }

        private object[] OnEndGetEntityFieldMask(System.IAsyncResult result) {
            FieldMaskResponse retVal = this.EndGetEntityFieldMask(result);
            return new object[] {
                    retVal};
        }

        private void OnGetEntityFieldMaskCompleted(object state) {
            if ((this.GetEntityFieldMaskCompleted != null)) {
                System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IProductQueryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEntityFieldMaskCompleted(this, new GetEntityFieldMaskCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetEntityFieldMaskAsync(FieldMaskRequest request) {
            this.GetEntityFieldMaskAsync(request, null);
        }

        public void GetEntityFieldMaskAsync(FieldMaskRequest request, object userState) {
            if ((this.onBeginGetEntityFieldMaskDelegate == null)) {
                this.onBeginGetEntityFieldMaskDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.BeginOperationDelegate(this.OnBeginGetEntityFieldMask);
            }
            if ((this.onEndGetEntityFieldMaskDelegate == null)) {
                this.onEndGetEntityFieldMaskDelegate = new System.ServiceModel.ClientBase<IProductQueryService>.EndOperationDelegate(this.OnEndGetEntityFieldMask);
            }
            if ((this.onGetEntityFieldMaskCompletedDelegate == null)) {
                this.onGetEntityFieldMaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEntityFieldMaskCompleted);
            }
            base.InvokeAsync(this.onBeginGetEntityFieldMaskDelegate, new object[] {
                        request}, this.onEndGetEntityFieldMaskDelegate, this.onGetEntityFieldMaskCompletedDelegate, userState);
        }
    }
}
