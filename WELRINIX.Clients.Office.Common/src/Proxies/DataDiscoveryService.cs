namespace WELRINIX.Clients.Office.Common.Proxies {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataDiscoveryRequest", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataDiscovery")]
    public class DataDiscoveryRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string entityIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Query queryField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData[] userDefinedFormulasField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string entityId {
            get {
                return this.entityIdField;
            }
            set {
                if ((object.ReferenceEquals(this.entityIdField, value) != true)) {
                    this.entityIdField = value;
                    this.RaisePropertyChanged("entityId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Query query {
            get {
                return this.queryField;
            }
            set {
                if ((object.ReferenceEquals(this.queryField, value) != true)) {
                    this.queryField = value;
                    this.RaisePropertyChanged("query");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData[] userDefinedFormulas {
            get {
                return this.userDefinedFormulasField;
            }
            set {
                if ((object.ReferenceEquals(this.userDefinedFormulasField, value) != true)) {
                    this.userDefinedFormulasField = value;
                    this.RaisePropertyChanged("userDefinedFormulas");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataDiscoveryResponse", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataDiscovery")]
    public class DataDiscoveryResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataDiscoveryCriteriaResponse[] resultsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DataDiscoveryCriteriaResponse[] results {
            get {
                return this.resultsField;
            }
            set {
                if ((object.ReferenceEquals(this.resultsField, value) != true)) {
                    this.resultsField = value;
                    this.RaisePropertyChanged("results");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataDiscoveryCriteriaResponse", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataDiscovery")]
    public class DataDiscoveryCriteriaResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int correlationIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool hasMetCriteriaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataDiscoveryMetricValue[] resultsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int correlationId {
            get {
                return this.correlationIdField;
            }
            set {
                if ((this.correlationIdField.Equals(value) != true)) {
                    this.correlationIdField = value;
                    this.RaisePropertyChanged("correlationId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool hasMetCriteria {
            get {
                return this.hasMetCriteriaField;
            }
            set {
                if ((this.hasMetCriteriaField.Equals(value) != true)) {
                    this.hasMetCriteriaField = value;
                    this.RaisePropertyChanged("hasMetCriteria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DataDiscoveryMetricValue[] results {
            get {
                return this.resultsField;
            }
            set {
                if ((object.ReferenceEquals(this.resultsField, value) != true)) {
                    this.resultsField = value;
                    this.RaisePropertyChanged("results");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataDiscoveryMetricValue", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataDiscovery")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUploadRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUploadResponse[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUploadResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataPeriodRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataPeriodResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataPeriodResponse.PropDataPeriod[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataPeriodResponse.PropDataPeriod))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Exception))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DateTimeOffset))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.ClientContext))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.ConversionInformation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.ProductQueryOperationResponse[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.ProductQueryOperationResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.PropDataUserResponseContextArray))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.GroupingInformation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.GroupingInformation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.MetricStatistics[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.MetricStatistics))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldInformation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldInformation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.QueryDiagnostic[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.QueryDiagnostic))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.QueryInformation[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.QueryInformation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.DataFormatType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FunctionRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FunctionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaValidationResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenNodeData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.CandidateScenario[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.CandidateScenario))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenCandidateData[][]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenCandidateData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenCandidateData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TokenNodeData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FunctionsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FunctionResponse[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FunctionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.DataFormatStructure))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.DataFormatHorizontalAlignment))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.DataFormatStructure[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.DataFormatStructure[][]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.TableResults))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FieldMaskRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FieldMaskRequest.EntityFieldMaskType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FieldMaskResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.Exceptions.WELRINIXCustomException))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityListErrors))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, PropDataUploadResponse[]>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, PropDataUploadResponse[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[][]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DateTime[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(decimal[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(double[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(float[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(long[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(uint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(short[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, int>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ThrottleActionKeyCount[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ThrottleActionKeyCount))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingResponseResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataDiscoveryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataDiscoveryResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataDiscoveryCriteriaResponse[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataDiscoveryCriteriaResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataDiscoveryMetricValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterCriteria[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterCriteriaItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterCriteriaItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LoggingSource))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest.Request[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest.Request))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse.Series[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse.Series))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse.Point[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse.Point))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.EntityRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.EntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.ConversionSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.SeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.FinancialSeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.DataSeriesPeriodType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.EstimatesSeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesRequest2.DataSeriesPeriodMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.EntityData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.EntityData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.BaseResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.FieldMetadata[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.FieldMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.Series[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.Series))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.Series.Point[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.Series.Point))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.Series.FinancialPoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSeriesResponse2.Series.EstimatesPoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductQueryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductQueryOperationRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductQueryOperationRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldKey[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OperationType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PagingInformation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUserContext))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Query))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryCriteriaGroup[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryCriteriaGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLine[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JoinHint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JoinHint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductQueryReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductQueryReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ProductQueryResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExportRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SortedColumn))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExportResultsType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExportResultsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PersistedQueryFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataInformationResults))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataInformationResults.Result[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataInformationResults.Result))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIXDataInformationType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldKey[][]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ListResults))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScreenCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CriteriaGroupData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CriteriaGroupData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CriteriaItemData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CriteriaItemData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineGroupData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineGroupData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ItemMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ItemMetadata[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MultiUserListRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MultiUserListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MultiUserListResult[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MultiUserListResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GenericFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MathOperation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QuerySortStyle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineConnector))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineOperator))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingResponse))]
    public class DataDiscoveryMetricValue : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int columnField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.FieldInformation fieldInformationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int orderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object valueField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int column {
            get {
                return this.columnField;
            }
            set {
                if ((this.columnField.Equals(value) != true)) {
                    this.columnField = value;
                    this.RaisePropertyChanged("column");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Services.Common.Client.DataContract.FieldInformation fieldInformation {
            get {
                return this.fieldInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldInformationField, value) != true)) {
                    this.fieldInformationField = value;
                    this.RaisePropertyChanged("fieldInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int order {
            get {
                return this.orderField;
            }
            set {
                if ((this.orderField.Equals(value) != true)) {
                    this.orderField = value;
                    this.RaisePropertyChanged("order");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object value {
            get {
                return this.valueField;
            }
            set {
                if ((object.ReferenceEquals(this.valueField, value) != true)) {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
