namespace WELRINIX.Clients.Office.Common.Proxies {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ListResults", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.MultiUserListResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[][]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(object[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(short[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(uint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(long[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(float[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Double[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(decimal[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.DateTime[]))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(GenericFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MathOperation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QuerySortStyle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineConnector))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QueryLineOperator))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(UsageLoggingResponse))]
    public partial class ListResults : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.ScreenCriteria ScreenCriteriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string entityKeyObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.EntityListErrors errorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyPerspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[][] listField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string messageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.ItemMetadata nameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.ItemMetadata oidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.ItemMetadata[] requestedFieldsInformationField;
        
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
        public WELRINIX.Clients.Office.Common.Proxies.ScreenCriteria ScreenCriteria {
            get {
                return this.ScreenCriteriaField;
            }
            set {
                if ((object.ReferenceEquals(this.ScreenCriteriaField, value) != true)) {
                    this.ScreenCriteriaField = value;
                    this.RaisePropertyChanged("ScreenCriteria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string entityKeyObject {
            get {
                return this.entityKeyObjectField;
            }
            set {
                if ((object.ReferenceEquals(this.entityKeyObjectField, value) != true)) {
                    this.entityKeyObjectField = value;
                    this.RaisePropertyChanged("entityKeyObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.EntityListErrors error {
            get {
                return this.errorField;
            }
            set {
                if ((this.errorField.Equals(value) != true)) {
                    this.errorField = value;
                    this.RaisePropertyChanged("error");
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
        public object[][] list {
            get {
                return this.listField;
            }
            set {
                if ((object.ReferenceEquals(this.listField, value) != true)) {
                    this.listField = value;
                    this.RaisePropertyChanged("list");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string message {
            get {
                return this.messageField;
            }
            set {
                if ((object.ReferenceEquals(this.messageField, value) != true)) {
                    this.messageField = value;
                    this.RaisePropertyChanged("message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.ItemMetadata name {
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
        public WELRINIX.Clients.Office.Common.Proxies.ItemMetadata oid {
            get {
                return this.oidField;
            }
            set {
                if ((object.ReferenceEquals(this.oidField, value) != true)) {
                    this.oidField = value;
                    this.RaisePropertyChanged("oid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.ItemMetadata[] requestedFieldsInformation {
            get {
                return this.requestedFieldsInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.requestedFieldsInformationField, value) != true)) {
                    this.requestedFieldsInformationField = value;
                    this.RaisePropertyChanged("requestedFieldsInformation");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ScreenCriteria", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    public partial class ScreenCriteria : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.ConversionInformation ConversionInformationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.CriteriaGroupData[] DefaultCriteriagroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KeyPerspectiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryLineGroupData[] QueryLineGroupsField;
        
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
        public WELRINIX.Services.Common.Client.DataContract.ConversionInformation ConversionInformation {
            get {
                return this.ConversionInformationField;
            }
            set {
                if ((object.ReferenceEquals(this.ConversionInformationField, value) != true)) {
                    this.ConversionInformationField = value;
                    this.RaisePropertyChanged("ConversionInformation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.CriteriaGroupData[] DefaultCriteriagroups {
            get {
                return this.DefaultCriteriagroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultCriteriagroupsField, value) != true)) {
                    this.DefaultCriteriagroupsField = value;
                    this.RaisePropertyChanged("DefaultCriteriagroups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KeyPerspective {
            get {
                return this.KeyPerspectiveField;
            }
            set {
                if ((object.ReferenceEquals(this.KeyPerspectiveField, value) != true)) {
                    this.KeyPerspectiveField = value;
                    this.RaisePropertyChanged("KeyPerspective");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QueryLineGroupData[] QueryLineGroups {
            get {
                return this.QueryLineGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.QueryLineGroupsField, value) != true)) {
                    this.QueryLineGroupsField = value;
                    this.RaisePropertyChanged("QueryLineGroups");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CriteriaGroupData", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    public partial class CriteriaGroupData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CaptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.CriteriaItemData[] CriteriaItemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool RequiredField;
        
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
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.CriteriaItemData[] CriteriaItems {
            get {
                return this.CriteriaItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.CriteriaItemsField, value) != true)) {
                    this.CriteriaItemsField = value;
                    this.RaisePropertyChanged("CriteriaItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Required {
            get {
                return this.RequiredField;
            }
            set {
                if ((this.RequiredField.Equals(value) != true)) {
                    this.RequiredField = value;
                    this.RaisePropertyChanged("Required");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CriteriaItemData", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    public partial class CriteriaItemData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CaptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueField;
        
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
        public string Caption {
            get {
                return this.CaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CaptionField, value) != true)) {
                    this.CaptionField = value;
                    this.RaisePropertyChanged("Caption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryLineGroupData", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    public partial class QueryLineGroupData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryLineData[] QueryLinesField;
        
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
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QueryLineData[] QueryLines {
            get {
                return this.QueryLinesField;
            }
            set {
                if ((object.ReferenceEquals(this.QueryLinesField, value) != true)) {
                    this.QueryLinesField = value;
                    this.RaisePropertyChanged("QueryLines");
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
