namespace WELRINIX.Clients.Office.Common.Proxies {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryLine", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataUploadRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataUploadResponse[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataUploadResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataPeriodRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataPeriodResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataPeriodResponse.PropDataPeriod[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataPeriodResponse.PropDataPeriod))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FieldMaskRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FieldMaskRequest.EntityFieldMaskType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FieldMaskResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.Exceptions.WELRINIXCustomException))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.EntityListErrors))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, WELRINIX.Clients.Office.Common.Proxies.PropDataUploadResponse[]>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, WELRINIX.Clients.Office.Common.Proxies.PropDataUploadResponse[]>))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ThrottleActionKeyCount[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ThrottleActionKeyCount))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingResponseResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataDiscoveryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataDiscoveryResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataDiscoveryCriteriaResponse[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataDiscoveryCriteriaResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataDiscoveryMetricValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataDiscoveryMetricValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FilterCriteria[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FilterCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FilterCriteriaItem[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.FilterCriteriaItem))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.LoggingSource))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest.Request[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest.Request))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse.Series[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse.Series))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse.Point[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse.Point))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.EntityRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.EntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.ConversionSettings))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.SeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.FinancialSeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.DataSeriesPeriodType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.EstimatesSeriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.DataSeriesPeriodMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.EntityData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.EntityData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.BaseResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.FieldMetadata[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.FieldMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.Point[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.Point))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.FinancialPoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.EstimatesPoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ProductQueryRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ProductQueryOperationRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ProductQueryOperationRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldKey[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldKey))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.OperationType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PagingInformation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PropDataUserContext))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.Query))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryCriteriaGroup[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryCriteriaGroup))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLine[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.JoinHint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.JoinHint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ProductQueryReport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ProductQueryReport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ProductQueryResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ExportRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.SortedColumn))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ExportResultsType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ExportResultsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.PersistedQueryFormat))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataInformationResults))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataInformationResults.Result[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataInformationResults.Result))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.WELRINIXDataInformationType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.FieldKey[][]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.EntityListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ListResults))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ScreenCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.CriteriaGroupData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.CriteriaGroupData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.CriteriaItemData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.CriteriaItemData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineGroupData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineGroupData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineField))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ItemMetadata))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.ItemMetadata[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.MultiUserListRequest[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.MultiUserListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.MultiUserListResult[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.MultiUserListResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.GenericFault))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.MathOperation))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QuerySortStyle))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineConnector))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLineOperator))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingCriteria))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingResponse))]
    public partial class QueryLine : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> RankingMappingGUIDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RankingSubVQAliasField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool beginGroupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryLineConnector connectorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string displayTextField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool endGroupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryField fieldField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string functionNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string invariantValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool isRankScreeningQueryLineField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string listKeyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.MathOperation mathOperatorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object mathValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryLineOperator operatorField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid queryItemIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool relativeOperationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sortOrderField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sortStyleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool supressSelectField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object valueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.QueryField valueField1Field;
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
        public System.Nullable<System.Guid> RankingMappingGUID {
            get {
                return this.RankingMappingGUIDField;
            }
            set {
                if ((this.RankingMappingGUIDField.Equals(value) != true)) {
                    this.RankingMappingGUIDField = value;
                    this.RaisePropertyChanged("RankingMappingGUID");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RankingSubVQAlias {
            get {
                return this.RankingSubVQAliasField;
            }
            set {
                if ((object.ReferenceEquals(this.RankingSubVQAliasField, value) != true)) {
                    this.RankingSubVQAliasField = value;
                    this.RaisePropertyChanged("RankingSubVQAlias");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool beginGroup {
            get {
                return this.beginGroupField;
            }
            set {
                if ((this.beginGroupField.Equals(value) != true)) {
                    this.beginGroupField = value;
                    this.RaisePropertyChanged("beginGroup");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QueryLineConnector connector {
            get {
                return this.connectorField;
            }
            set {
                if ((this.connectorField.Equals(value) != true)) {
                    this.connectorField = value;
                    this.RaisePropertyChanged("connector");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string displayText {
            get {
                return this.displayTextField;
            }
            set {
                if ((object.ReferenceEquals(this.displayTextField, value) != true)) {
                    this.displayTextField = value;
                    this.RaisePropertyChanged("displayText");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool endGroup {
            get {
                return this.endGroupField;
            }
            set {
                if ((this.endGroupField.Equals(value) != true)) {
                    this.endGroupField = value;
                    this.RaisePropertyChanged("endGroup");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QueryField field {
            get {
                return this.fieldField;
            }
            set {
                if ((object.ReferenceEquals(this.fieldField, value) != true)) {
                    this.fieldField = value;
                    this.RaisePropertyChanged("field");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string functionName {
            get {
                return this.functionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.functionNameField, value) != true)) {
                    this.functionNameField = value;
                    this.RaisePropertyChanged("functionName");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string invariantValue {
            get {
                return this.invariantValueField;
            }
            set {
                if ((object.ReferenceEquals(this.invariantValueField, value) != true)) {
                    this.invariantValueField = value;
                    this.RaisePropertyChanged("invariantValue");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isRankScreeningQueryLine {
            get {
                return this.isRankScreeningQueryLineField;
            }
            set {
                if ((this.isRankScreeningQueryLineField.Equals(value) != true)) {
                    this.isRankScreeningQueryLineField = value;
                    this.RaisePropertyChanged("isRankScreeningQueryLine");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string listKey {
            get {
                return this.listKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.listKeyField, value) != true)) {
                    this.listKeyField = value;
                    this.RaisePropertyChanged("listKey");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.MathOperation mathOperator {
            get {
                return this.mathOperatorField;
            }
            set {
                if ((this.mathOperatorField.Equals(value) != true)) {
                    this.mathOperatorField = value;
                    this.RaisePropertyChanged("mathOperator");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object mathValue {
            get {
                return this.mathValueField;
            }
            set {
                if ((object.ReferenceEquals(this.mathValueField, value) != true)) {
                    this.mathValueField = value;
                    this.RaisePropertyChanged("mathValue");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.QueryLineOperator @operator {
            get {
                return this.operatorField;
            }
            set {
                if ((this.operatorField.Equals(value) != true)) {
                    this.operatorField = value;
                    this.RaisePropertyChanged("operator");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid queryItemId {
            get {
                return this.queryItemIdField;
            }
            set {
                if ((this.queryItemIdField.Equals(value) != true)) {
                    this.queryItemIdField = value;
                    this.RaisePropertyChanged("queryItemId");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool relativeOperation {
            get {
                return this.relativeOperationField;
            }
            set {
                if ((this.relativeOperationField.Equals(value) != true)) {
                    this.relativeOperationField = value;
                    this.RaisePropertyChanged("relativeOperation");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                if ((object.ReferenceEquals(this.sortOrderField, value) != true)) {
                    this.sortOrderField = value;
                    this.RaisePropertyChanged("sortOrder");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sortStyle {
            get {
                return this.sortStyleField;
            }
            set {
                if ((object.ReferenceEquals(this.sortStyleField, value) != true)) {
                    this.sortStyleField = value;
                    this.RaisePropertyChanged("sortStyle");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool supressSelect {
            get {
                return this.supressSelectField;
            }
            set {
                if ((this.supressSelectField.Equals(value) != true)) {
                    this.supressSelectField = value;
                    this.RaisePropertyChanged("supressSelect");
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
        [System.Runtime.Serialization.DataMemberAttribute(Name="valueField")]
        public WELRINIX.Clients.Office.Common.Proxies.QueryField valueField1 {
            get {
                return this.valueField1Field;
            }
            set {
                if ((object.ReferenceEquals(this.valueField1Field, value) != true)) {
                    this.valueField1Field = value;
                    this.RaisePropertyChanged("valueField1");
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
