namespace WELRINIX.Clients.Office.Common.Proxies {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UsageLoggingItem", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.UsageLog" +
        "ging.V1")]
    [System.SerializableAttribute()]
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
    public class UsageLoggingItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool autoRefreshField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string callerVersionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object[][] clientCodeValuesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.FieldKey[][] customRatioFieldsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double durationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string excelVersionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int fieldCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> fieldInt4Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Services.Common.Client.DataContract.FieldKey[] fieldsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ipField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> is64BitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid[] keyClientCodesField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string keyFileField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] keysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string kouField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string kpField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int maskField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, int> maskIdCountsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> maskTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private OperationType operationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string operationParentIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private LoggingSource sourceField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ThrottleActionKeyCount[] throttledKeyCountsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tmplField;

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
        public bool autoRefresh {
            get {
                return this.autoRefreshField;
            }
            set {
                if ((this.autoRefreshField.Equals(value) != true)) {
                    this.autoRefreshField = value;
                    this.RaisePropertyChanged("autoRefresh");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string callerVersion {
            get {
                return this.callerVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.callerVersionField, value) != true)) {
                    this.callerVersionField = value;
                    this.RaisePropertyChanged("callerVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object[][] clientCodeValues {
            get {
                return this.clientCodeValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.clientCodeValuesField, value) != true)) {
                    this.clientCodeValuesField = value;
                    this.RaisePropertyChanged("clientCodeValues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Services.Common.Client.DataContract.FieldKey[][] customRatioFields {
            get {
                return this.customRatioFieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.customRatioFieldsField, value) != true)) {
                    this.customRatioFieldsField = value;
                    this.RaisePropertyChanged("customRatioFields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double duration {
            get {
                return this.durationField;
            }
            set {
                if ((this.durationField.Equals(value) != true)) {
                    this.durationField = value;
                    this.RaisePropertyChanged("duration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string excelVersion {
            get {
                return this.excelVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.excelVersionField, value) != true)) {
                    this.excelVersionField = value;
                    this.RaisePropertyChanged("excelVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int fieldCount {
            get {
                return this.fieldCountField;
            }
            set {
                if ((this.fieldCountField.Equals(value) != true)) {
                    this.fieldCountField = value;
                    this.RaisePropertyChanged("fieldCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> fieldInt4 {
            get {
                return this.fieldInt4Field;
            }
            set {
                if ((this.fieldInt4Field.Equals(value) != true)) {
                    this.fieldInt4Field = value;
                    this.RaisePropertyChanged("fieldInt4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Services.Common.Client.DataContract.FieldKey[] fields {
            get {
                return this.fieldsField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldsField, value) != true)) {
                    this.fieldsField = value;
                    this.RaisePropertyChanged("fields");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ip {
            get {
                return this.ipField;
            }
            set {
                if ((object.ReferenceEquals(this.ipField, value) != true)) {
                    this.ipField = value;
                    this.RaisePropertyChanged("ip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> is64Bit {
            get {
                return this.is64BitField;
            }
            set {
                if ((this.is64BitField.Equals(value) != true)) {
                    this.is64BitField = value;
                    this.RaisePropertyChanged("is64Bit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid[] keyClientCodes {
            get {
                return this.keyClientCodesField;
            }
            set {
                if ((object.ReferenceEquals(this.keyClientCodesField, value) != true)) {
                    this.keyClientCodesField = value;
                    this.RaisePropertyChanged("keyClientCodes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string keyFile {
            get {
                return this.keyFileField;
            }
            set {
                if ((object.ReferenceEquals(this.keyFileField, value) != true)) {
                    this.keyFileField = value;
                    this.RaisePropertyChanged("keyFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] keys {
            get {
                return this.keysField;
            }
            set {
                if ((object.ReferenceEquals(this.keysField, value) != true)) {
                    this.keysField = value;
                    this.RaisePropertyChanged("keys");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string kou {
            get {
                return this.kouField;
            }
            set {
                if ((object.ReferenceEquals(this.kouField, value) != true)) {
                    this.kouField = value;
                    this.RaisePropertyChanged("kou");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string kp {
            get {
                return this.kpField;
            }
            set {
                if ((object.ReferenceEquals(this.kpField, value) != true)) {
                    this.kpField = value;
                    this.RaisePropertyChanged("kp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int mask {
            get {
                return this.maskField;
            }
            set {
                if ((this.maskField.Equals(value) != true)) {
                    this.maskField = value;
                    this.RaisePropertyChanged("mask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, int> maskIdCounts {
            get {
                return this.maskIdCountsField;
            }
            set {
                if ((object.ReferenceEquals(this.maskIdCountsField, value) != true)) {
                    this.maskIdCountsField = value;
                    this.RaisePropertyChanged("maskIdCounts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> maskType {
            get {
                return this.maskTypeField;
            }
            set {
                if ((this.maskTypeField.Equals(value) != true)) {
                    this.maskTypeField = value;
                    this.RaisePropertyChanged("maskType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OperationType operation {
            get {
                return this.operationField;
            }
            set {
                if ((this.operationField.Equals(value) != true)) {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string operationParentId {
            get {
                return this.operationParentIdField;
            }
            set {
                if ((object.ReferenceEquals(this.operationParentIdField, value) != true)) {
                    this.operationParentIdField = value;
                    this.RaisePropertyChanged("operationParentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LoggingSource source {
            get {
                return this.sourceField;
            }
            set {
                if ((this.sourceField.Equals(value) != true)) {
                    this.sourceField = value;
                    this.RaisePropertyChanged("source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThrottleActionKeyCount[] throttledKeyCounts {
            get {
                return this.throttledKeyCountsField;
            }
            set {
                if ((object.ReferenceEquals(this.throttledKeyCountsField, value) != true)) {
                    this.throttledKeyCountsField = value;
                    this.RaisePropertyChanged("throttledKeyCounts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string tmpl {
            get {
                return this.tmplField;
            }
            set {
                if ((object.ReferenceEquals(this.tmplField, value) != true)) {
                    this.tmplField = value;
                    this.RaisePropertyChanged("tmpl");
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ThrottleActionKeyCount", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.UsageLog" +
        "ging.V1")]
    [System.SerializableAttribute()]
    public class ThrottleActionKeyCount : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string throttleActionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int throttleDeltaKeyCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int throttleKeyCountField;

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
        public string throttleAction {
            get {
                return this.throttleActionField;
            }
            set {
                if ((object.ReferenceEquals(this.throttleActionField, value) != true)) {
                    this.throttleActionField = value;
                    this.RaisePropertyChanged("throttleAction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int throttleDeltaKeyCount {
            get {
                return this.throttleDeltaKeyCountField;
            }
            set {
                if ((this.throttleDeltaKeyCountField.Equals(value) != true)) {
                    this.throttleDeltaKeyCountField = value;
                    this.RaisePropertyChanged("throttleDeltaKeyCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int throttleKeyCount {
            get {
                return this.throttleKeyCountField;
            }
            set {
                if ((this.throttleKeyCountField.Equals(value) != true)) {
                    this.throttleKeyCountField = value;
                    this.RaisePropertyChanged("throttleKeyCount");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UsageLoggingResponseResult", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.UsageLog" +
        "ging.V1")]
    [System.SerializableAttribute()]
    public class UsageLoggingResponseResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool completedField;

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
        public bool completed {
            get {
                return this.completedField;
            }
            set {
                if ((this.completedField.Equals(value) != true)) {
                    this.completedField = value;
                    this.RaisePropertyChanged("completed");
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
