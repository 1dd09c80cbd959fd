namespace WELRINIX.Clients.Office.Common.Proxies {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
    [System.SerializableAttribute()]
    public partial class DataSeriesResponse2 : object,  System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.EntityData[] entityResultsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series[] seriesResultsField;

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
        public WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.EntityData[] entityResults {
            get {
                return this.entityResultsField;
            }
            set {
                if ((object.ReferenceEquals(this.entityResultsField, value) != true)) {
                    this.entityResultsField = value;
                    this.RaisePropertyChanged("entityResults");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series[] seriesResults {
            get {
                return this.seriesResultsField;
            }
            set {
                if ((object.ReferenceEquals(this.seriesResultsField, value) != true)) {
                    this.seriesResultsField = value;
                    this.RaisePropertyChanged("seriesResults");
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
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2.EntityData", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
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
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.QueryLine))]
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
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingResponse))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.UsageLoggingCriteria))]
        public class EntityData : WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.BaseResponse {
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private object dataField;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public object data {
                get {
                    return this.dataField;
                }
                set {
                    if ((object.ReferenceEquals(this.dataField, value) != true)) {
                        this.dataField = value;
                        this.RaisePropertyChanged("data");
                    }
                }
            }
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2.BaseResponse", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
        [System.SerializableAttribute()]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series))]
        [System.Runtime.Serialization.KnownTypeAttribute(typeof(WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.EntityData))]
        public class BaseResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
            
            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private int correlationIdField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string entityIdentifierField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string errorField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.FieldMetadata[] extendedFieldsMetadataField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.FieldMetadata fieldMetadataField;
            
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
            public string entityIdentifier {
                get {
                    return this.entityIdentifierField;
                }
                set {
                    if ((object.ReferenceEquals(this.entityIdentifierField, value) != true)) {
                        this.entityIdentifierField = value;
                        this.RaisePropertyChanged("entityIdentifier");
                    }
                }
            }
            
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
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.FieldMetadata[] extendedFieldsMetadata {
                get {
                    return this.extendedFieldsMetadataField;
                }
                set {
                    if ((object.ReferenceEquals(this.extendedFieldsMetadataField, value) != true)) {
                        this.extendedFieldsMetadataField = value;
                        this.RaisePropertyChanged("extendedFieldsMetadata");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.FieldMetadata fieldMetadata {
                get {
                    return this.fieldMetadataField;
                }
                set {
                    if ((object.ReferenceEquals(this.fieldMetadataField, value) != true)) {
                        this.fieldMetadataField = value;
                        this.RaisePropertyChanged("fieldMetadata");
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
        [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2.FieldMetadata", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
        [System.SerializableAttribute()]
        public class FieldMetadata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
            
            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string dataTypeField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string fieldKeyField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string fieldNameField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string formatField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string localizedMagnitudeField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string magnitudeField;
            
            public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
                get {
                    return this.extensionDataField;
                }
                set {
                    this.extensionDataField = value;
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string dataType {
                get {
                    return this.dataTypeField;
                }
                set {
                    if ((object.ReferenceEquals(this.dataTypeField, value) != true)) {
                        this.dataTypeField = value;
                        this.RaisePropertyChanged("dataType");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string fieldKey {
                get {
                    return this.fieldKeyField;
                }
                set {
                    if ((object.ReferenceEquals(this.fieldKeyField, value) != true)) {
                        this.fieldKeyField = value;
                        this.RaisePropertyChanged("fieldKey");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string fieldName {
                get {
                    return this.fieldNameField;
                }
                set {
                    if ((object.ReferenceEquals(this.fieldNameField, value) != true)) {
                        this.fieldNameField = value;
                        this.RaisePropertyChanged("fieldName");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string format {
                get {
                    return this.formatField;
                }
                set {
                    if ((object.ReferenceEquals(this.formatField, value) != true)) {
                        this.formatField = value;
                        this.RaisePropertyChanged("format");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string localizedMagnitude {
                get {
                    return this.localizedMagnitudeField;
                }
                set {
                    if ((object.ReferenceEquals(this.localizedMagnitudeField, value) != true)) {
                        this.localizedMagnitudeField = value;
                        this.RaisePropertyChanged("localizedMagnitude");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string magnitude {
                get {
                    return this.magnitudeField;
                }
                set {
                    if ((object.ReferenceEquals(this.magnitudeField, value) != true)) {
                        this.magnitudeField = value;
                        this.RaisePropertyChanged("magnitude");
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
        [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2.Series", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
        [System.SerializableAttribute()]
        public partial class Series : WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.BaseResponse {
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.Point[] dataPointsField;

            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.DataSeriesPeriodType periodTypeField;
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.Point[] dataPoints {
                get {
                    return this.dataPointsField;
                }
                set {
                    if ((object.ReferenceEquals(this.dataPointsField, value) != true)) {
                        this.dataPointsField = value;
                        this.RaisePropertyChanged("dataPoints");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public WELRINIX.Clients.Office.Common.Proxies.DataSeriesRequest2.DataSeriesPeriodType periodType {
                get {
                    return this.periodTypeField;
                }
                set {
                    if ((this.periodTypeField.Equals(value) != true)) {
                        this.periodTypeField = value;
                        this.RaisePropertyChanged("periodType");
                    }
                }
            }
            
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
            [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2.Series.FinancialPoint", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
            [System.SerializableAttribute()]
            public class FinancialPoint : WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.Point {
                
                [System.Runtime.Serialization.OptionalFieldAttribute()]
                private System.DateTimeOffset beginAsOfField;

                [System.Runtime.Serialization.OptionalFieldAttribute()]
                private string fiscalPeriodGaapField;

                [System.Runtime.Serialization.OptionalFieldAttribute()]
                private string periodDisplayField;
                
                [System.Runtime.Serialization.DataMemberAttribute()]
                public System.DateTimeOffset beginAsOf {
                    get {
                        return this.beginAsOfField;
                    }
                    set {
                        if ((this.beginAsOfField.Equals(value) != true)) {
                            this.beginAsOfField = value;
                            this.RaisePropertyChanged("beginAsOf");
                        }
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute()]
                public string fiscalPeriodGaap {
                    get {
                        return this.fiscalPeriodGaapField;
                    }
                    set {
                        if ((object.ReferenceEquals(this.fiscalPeriodGaapField, value) != true)) {
                            this.fiscalPeriodGaapField = value;
                            this.RaisePropertyChanged("fiscalPeriodGaap");
                        }
                    }
                }
                
                [System.Runtime.Serialization.DataMemberAttribute()]
                public string periodDisplay {
                    get {
                        return this.periodDisplayField;
                    }
                    set {
                        if ((object.ReferenceEquals(this.periodDisplayField, value) != true)) {
                            this.periodDisplayField = value;
                            this.RaisePropertyChanged("periodDisplay");
                        }
                    }
                }
            }
            
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
            [System.Runtime.Serialization.DataContractAttribute(Name="DataSeriesResponse2.Series.EstimatesPoint", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.DataSeries")]
            [System.SerializableAttribute()]
            public class EstimatesPoint : WELRINIX.Clients.Office.Common.Proxies.DataSeriesResponse2.Series.Point {
                
                [System.Runtime.Serialization.OptionalFieldAttribute()]
                private string estimatePeriodField;
                
                [System.Runtime.Serialization.DataMemberAttribute()]
                public string estimatePeriod {
                    get {
                        return this.estimatePeriodField;
                    }
                    set {
                        if ((object.ReferenceEquals(this.estimatePeriodField, value) != true)) {
                            this.estimatePeriodField = value;
                            this.RaisePropertyChanged("estimatePeriod");
                        }
                    }
                }
            }
        }
    }
}
