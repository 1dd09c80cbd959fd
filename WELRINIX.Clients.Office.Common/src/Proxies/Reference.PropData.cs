#pragma warning disable 1591

namespace WELRINIX.Clients.Office.Common.Proxies {
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataValue", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUploadResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUploadRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PropDataUploadResponse[]))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataDiscoveryMetricValue))]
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
    public class PropDataValue : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string entityKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyProductQueryItemField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string secondaryKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tertiaryKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object valueField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string entityKey {
            get {
                return this.entityKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.entityKeyField, value) != true)) {
                    this.entityKeyField = value;
                    this.RaisePropertyChanged("entityKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string keyProductQueryItem {
            get {
                return this.keyProductQueryItemField;
            }
            set {
                if ((object.ReferenceEquals(this.keyProductQueryItemField, value) != true)) {
                    this.keyProductQueryItemField = value;
                    this.RaisePropertyChanged("keyProductQueryItem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string secondaryKey {
            get {
                return this.secondaryKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.secondaryKeyField, value) != true)) {
                    this.secondaryKeyField = value;
                    this.RaisePropertyChanged("secondaryKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string tertiaryKey {
            get {
                return this.tertiaryKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.tertiaryKeyField, value) != true)) {
                    this.tertiaryKeyField = value;
                    this.RaisePropertyChanged("tertiaryKey");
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataResponse", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
    public class PropDataResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.KeyValuePair<string, PropDataUploadResponse[]>[] resultsField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.KeyValuePair<string, PropDataUploadResponse[]>[] results {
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataUploadResponse", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
    public class PropDataUploadResponse : PropDataValue {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string errorField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string error {
            get {
                return this.errorField;
            }
            set {
                if ((object.ReferenceEquals(this.errorField, value) != true)) {
                    this.errorField = value;
                    this.RaisePropertyChanged("error");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataPeriodRequest", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
    public class PropDataPeriodRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string entityKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyPerspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] keyProductQueryItemField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string entityKey {
            get {
                return this.entityKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.entityKeyField, value) != true)) {
                    this.entityKeyField = value;
                    this.RaisePropertyChanged("entityKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string keyPerspective {
            get {
                return this.keyPerspectiveField;
            }
            set {
                if ((object.ReferenceEquals(this.keyPerspectiveField, value) != true)) {
                    this.keyPerspectiveField = value;
                    this.RaisePropertyChanged("keyPerspective");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] keyProductQueryItem {
            get {
                return this.keyProductQueryItemField;
            }
            set {
                if ((object.ReferenceEquals(this.keyProductQueryItemField, value) != true)) {
                    this.keyProductQueryItemField = value;
                    this.RaisePropertyChanged("keyProductQueryItem");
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropDataPeriodResponse", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
    public class PropDataPeriodResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PropDataPeriodResponse.PropDataPeriod[] PropDataPeriodsField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Error {
            get {
                return this.ErrorField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorField, value) != true)) {
                    this.ErrorField = value;
                    this.RaisePropertyChanged("Error");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PropDataPeriodResponse.PropDataPeriod[] PropDataPeriods {
            get {
                return this.PropDataPeriodsField;
            }
            set {
                if ((object.ReferenceEquals(this.PropDataPeriodsField, value) != true)) {
                    this.PropDataPeriodsField = value;
                    this.RaisePropertyChanged("PropDataPeriods");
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

        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PropDataPeriodResponse.PropDataPeriod", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.PropData")]
        public class PropDataPeriod : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
            
            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string DisplayValueField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private int FormOrderField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string FullNameField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private int KeyOnlineUserField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string PeriodSubTypeField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string PeriodTypeField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string PeriodValueField;
            
            public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
                get {
                    return this.extensionDataField;
                }
                set {
                    this.extensionDataField = value;
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string DisplayValue {
                get {
                    return this.DisplayValueField;
                }
                set {
                    if ((object.ReferenceEquals(this.DisplayValueField, value) != true)) {
                        this.DisplayValueField = value;
                        this.RaisePropertyChanged("DisplayValue");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int FormOrder {
                get {
                    return this.FormOrderField;
                }
                set {
                    if ((this.FormOrderField.Equals(value) != true)) {
                        this.FormOrderField = value;
                        this.RaisePropertyChanged("FormOrder");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string FullName {
                get {
                    return this.FullNameField;
                }
                set {
                    if ((object.ReferenceEquals(this.FullNameField, value) != true)) {
                        this.FullNameField = value;
                        this.RaisePropertyChanged("FullName");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int KeyOnlineUser {
                get {
                    return this.KeyOnlineUserField;
                }
                set {
                    if ((this.KeyOnlineUserField.Equals(value) != true)) {
                        this.KeyOnlineUserField = value;
                        this.RaisePropertyChanged("KeyOnlineUser");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
            public string PeriodSubType {
                get {
                    return this.PeriodSubTypeField;
                }
                set {
                    if ((object.ReferenceEquals(this.PeriodSubTypeField, value) != true)) {
                        this.PeriodSubTypeField = value;
                        this.RaisePropertyChanged("PeriodSubType");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
            public string PeriodType {
                get {
                    return this.PeriodTypeField;
                }
                set {
                    if ((object.ReferenceEquals(this.PeriodTypeField, value) != true)) {
                        this.PeriodTypeField = value;
                        this.RaisePropertyChanged("PeriodType");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string PeriodValue {
                get {
                    return this.PeriodValueField;
                }
                set {
                    if ((object.ReferenceEquals(this.PeriodValueField, value) != true)) {
                        this.PeriodValueField = value;
                        this.RaisePropertyChanged("PeriodValue");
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
}

#pragma warning restore 1591
