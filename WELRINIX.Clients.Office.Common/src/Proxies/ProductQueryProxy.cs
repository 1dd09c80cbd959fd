namespace WELRINIX.Clients.Office.Common.Proxies {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityListErrors", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Utilities")]
    public enum EntityListErrors : uint {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidRequest = 268435457,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccessIsDenied = 268435458,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidDataSet = 268435712,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidListName = 268435713,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidStoredObjectType = 268435714,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListResolutionFailed = 268435715,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        QueryLimitExceeded = 268435716,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExportResultsType", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    public enum ExportResultsType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TableValues = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CommoditiesValues = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MarketsValues = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TableFunction = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SingleCell = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Set = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PDF = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Proxies.IProductQueryService")]
    public interface IProductQueryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/Ping", ReplyAction="http://tempuri.org/IProductQueryService/PingResponse")]
        string Ping();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/Ping", ReplyAction="http://tempuri.org/IProductQueryService/PingResponse")]
        System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState);
        
        string EndPing(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        ProductQueryResponse ExecuteProductQueryRequest(ProductQueryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequestResponse")]
        System.IAsyncResult BeginExecuteProductQueryRequest(ProductQueryRequest request, System.AsyncCallback callback, object asyncState);
        
        ProductQueryResponse EndExecuteProductQueryRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteProductQueryCountsRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteProductQueryCountsRequestRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        ProductQueryResponse ExecuteProductQueryCountsRequest(ProductQueryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteProductQueryCountsRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteProductQueryCountsRequestRespons" +
            "e")]
        System.IAsyncResult BeginExecuteProductQueryCountsRequest(ProductQueryRequest request, System.AsyncCallback callback, object asyncState);
        
        ProductQueryResponse EndExecuteProductQueryCountsRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteExportResultsRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteExportResultsRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        [System.ServiceModel.FaultContractAttribute(typeof(WELRINIX.Services.Common.Client.DataContract.Exceptions.WELRINIXCustomException), Action="http://www.dataservice.example/GenericFault", Name="WELRINIXCustomException", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Common.Client.DataContr" +
            "act.Exceptions")]
        ExportResultsResponse ExecuteExportResultsRequest(ExportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteExportResultsRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteExportResultsRequestResponse")]
        System.IAsyncResult BeginExecuteExportResultsRequest(ExportRequest request, System.AsyncCallback callback, object asyncState);
        
        ExportResultsResponse EndExecuteExportResultsRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequestStreamed", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequestStreamedRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        System.IO.Stream ExecuteProductQueryRequestStreamed(ProductQueryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequestStreamed", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteProductQueryRequestStreamedRespons" +
            "e")]
        System.IAsyncResult BeginExecuteProductQueryRequestStreamed(ProductQueryRequest request, System.AsyncCallback callback, object asyncState);
        
        System.IO.Stream EndExecuteProductQueryRequestStreamed(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteFunctionsRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteFunctionsRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        WELRINIX.Services.Common.Client.DataContract.FunctionsResponse ExecuteFunctionsRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteFunctionsRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteFunctionsRequestResponse")]
        System.IAsyncResult BeginExecuteFunctionsRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request, System.AsyncCallback callback, object asyncState);
        
        WELRINIX.Services.Common.Client.DataContract.FunctionsResponse EndExecuteFunctionsRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteConvertQuery", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteConvertQueryResponse")]
        ProductQueryRequest ExecuteConvertQuery(QueryData queryData);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteConvertQuery", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteConvertQueryResponse")]
        System.IAsyncResult BeginExecuteConvertQuery(QueryData queryData, System.AsyncCallback callback, object asyncState);
        
        ProductQueryRequest EndExecuteConvertQuery(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecuteDataInformationRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteDataInformationRequestResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        DataInformationResults ExecuteDataInformationRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecuteDataInformationRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecuteDataInformationRequestResponse" +
            "")]
        System.IAsyncResult BeginExecuteDataInformationRequest(WELRINIX.Services.Common.Client.DataContract.FunctionsRequest request, System.AsyncCallback callback, object asyncState);
        
        DataInformationResults EndExecuteDataInformationRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ValidateUserDefinedFormula", ReplyAction="http://tempuri.org/IProductQueryService/ValidateUserDefinedFormulaResponse")]
        WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaValidationResponse ValidateUserDefinedFormula(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ValidateUserDefinedFormula", ReplyAction="http://tempuri.org/IProductQueryService/ValidateUserDefinedFormulaResponse")]
        System.IAsyncResult BeginValidateUserDefinedFormula(WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaData formulaData, System.AsyncCallback callback, object asyncState);
        
        WELRINIX.Services.Common.Client.DataContract.UserDefinedFormulaValidationResponse EndValidateUserDefinedFormula(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/UsageLogging", ReplyAction="http://tempuri.org/IProductQueryService/UsageLoggingResponse")]
        UsageLoggingResponse UsageLogging(UsageLoggingCriteria request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/UsageLogging", ReplyAction="http://tempuri.org/IProductQueryService/UsageLoggingResponse")]
        System.IAsyncResult BeginUsageLogging(UsageLoggingCriteria request, System.AsyncCallback callback, object asyncState);
        
        UsageLoggingResponse EndUsageLogging(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/GetDataSeries", ReplyAction="http://tempuri.org/IProductQueryService/GetDataSeriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        DataSeriesResponse GetDataSeries(DataSeriesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/GetDataSeries", ReplyAction="http://tempuri.org/IProductQueryService/GetDataSeriesResponse")]
        System.IAsyncResult BeginGetDataSeries(DataSeriesRequest request, System.AsyncCallback callback, object asyncState);
        
        DataSeriesResponse EndGetDataSeries(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/GetDataSeries2", ReplyAction="http://tempuri.org/IProductQueryService/GetDataSeries2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        DataSeriesResponse2 GetDataSeries2(DataSeriesRequest2 request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/GetDataSeries2", ReplyAction="http://tempuri.org/IProductQueryService/GetDataSeries2Response")]
        System.IAsyncResult BeginGetDataSeries2(DataSeriesRequest2 request, System.AsyncCallback callback, object asyncState);
        
        DataSeriesResponse2 EndGetDataSeries2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/ExecutePropDataRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecutePropDataRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        PropDataResponse ExecutePropDataRequest(PropDataUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/ExecutePropDataRequest", ReplyAction="http://tempuri.org/IProductQueryService/ExecutePropDataRequestResponse")]
        System.IAsyncResult BeginExecutePropDataRequest(PropDataUploadRequest request, System.AsyncCallback callback, object asyncState);
        
        PropDataResponse EndExecutePropDataRequest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/GetPropDataPeriods", ReplyAction="http://tempuri.org/IProductQueryService/GetPropDataPeriodsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        PropDataPeriodResponse GetPropDataPeriods(PropDataPeriodRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/GetPropDataPeriods", ReplyAction="http://tempuri.org/IProductQueryService/GetPropDataPeriodsResponse")]
        System.IAsyncResult BeginGetPropDataPeriods(PropDataPeriodRequest request, System.AsyncCallback callback, object asyncState);
        
        PropDataPeriodResponse EndGetPropDataPeriods(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/GetProductQueryEntities", ReplyAction="http://tempuri.org/IProductQueryService/GetProductQueryEntitiesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        ListResults GetProductQueryEntities(EntityListRequest data);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/GetProductQueryEntities", ReplyAction="http://tempuri.org/IProductQueryService/GetProductQueryEntitiesResponse")]
        System.IAsyncResult BeginGetProductQueryEntities(EntityListRequest data, System.AsyncCallback callback, object asyncState);
        
        ListResults EndGetProductQueryEntities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/GetMultiUserProductQueryEntities", ReplyAction="http://tempuri.org/IProductQueryService/GetMultiUserProductQueryEntitiesResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        MultiUserListResult[] GetMultiUserProductQueryEntities(MultiUserListRequest[] requests);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/GetMultiUserProductQueryEntities", ReplyAction="http://tempuri.org/IProductQueryService/GetMultiUserProductQueryEntitiesResponse" +
            "")]
        System.IAsyncResult BeginGetMultiUserProductQueryEntities(MultiUserListRequest[] requests, System.AsyncCallback callback, object asyncState);
        
        MultiUserListResult[] EndGetMultiUserProductQueryEntities(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/EntityDiscovery", ReplyAction="http://tempuri.org/IProductQueryService/EntityDiscoveryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        DataDiscoveryResponse EntityDiscovery(DataDiscoveryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/EntityDiscovery", ReplyAction="http://tempuri.org/IProductQueryService/EntityDiscoveryResponse")]
        System.IAsyncResult BeginEntityDiscovery(DataDiscoveryRequest request, System.AsyncCallback callback, object asyncState);
        
        DataDiscoveryResponse EndEntityDiscovery(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProductQueryService/GetEntityFieldMask", ReplyAction="http://tempuri.org/IProductQueryService/GetEntityFieldMaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="http://www.dataservice.example/GenericFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.CustomExceptions")]
        FieldMaskResponse GetEntityFieldMask(FieldMaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IProductQueryService/GetEntityFieldMask", ReplyAction="http://tempuri.org/IProductQueryService/GetEntityFieldMaskResponse")]
        System.IAsyncResult BeginGetEntityFieldMask(FieldMaskRequest request, System.AsyncCallback callback, object asyncState);
        
        FieldMaskResponse EndGetEntityFieldMask(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoggingSource", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Logging")]
    public enum LoggingSource : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Worksheet = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SNLxl = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataWizard = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FunctionWizard = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HydraReport = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebScreener = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MappingScreener = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FactService = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapScreener = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapAddContent = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapSearch = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapBranchAnalytics = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapBriefingBook = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebExport = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        R360Screener = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ListManagerScreener = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MICharting = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MIDashboards = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ODataApi = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MIAlerts = 23,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MathOperation", Namespace="http://schemas.datacontract.org/2004/07/MITEZA.Services.ProductQuery.Models.ProductQue" +
        "ry")]
    public enum MathOperation : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Plus = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Minus = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Times = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Divide = 3,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OperationType", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery" +
        "")]
    public enum OperationType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXTicker = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXTable = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXConnection = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXData = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXSecPublicCompanies = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXRegulatedDepositories = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXRegulatedEnergy = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXSpecializedFinancial = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXCapitalStructure = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXCapitalOfferings = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMergersAcquisitions = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXReitProperties = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXBranches = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXPrespectiveCategories = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXCategoryFields = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXKey = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXPeriod = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXDefinition = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXRegId = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXConvert = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXPrice = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXQuery = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXEnergyCompaniesByState = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXPowerPlantUnits = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXPowerPlants = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXCheckVersions = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXLookupFields = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXSubscriptions = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXSecPublicCompaniesAndTickers = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXPerspectiveConversions = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JelloIndices = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXLabel = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroCommoditiesWatchlist = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroCommoditiesHistory = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroCommoditiesForwardCurve = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BranchTransaction = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BranchMarketShare = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BranchMarketOverlap = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BranchList = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BranchTable = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BranchProximityData = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PeerWorkflowFocus = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PeerWorkflow = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PeerAggregates = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroMarketHistory = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroMarketTrend = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroGroupQuery = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroGroupTable = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXRecommendedRate = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXMacroOpCap = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXHydrOb = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXDataInformation = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXDataItemsInformation = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CIQODATA = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXDataApi = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LORVEVIK = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LORVEVIKRangeV = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LORVEVIKRange = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LORVEVIKTable = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapShape = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapGrid = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MapInfoTool = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LORVEVIKScreen = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LORVEVIKTableInformation = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        KeyObjectHit = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PeerScreen = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PeerTable = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WELRINIXUniversalDataInformation = 71,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PersistedQueryFormat", Namespace="http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQue" +
        "ry")]
    public enum PersistedQueryFormat : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotSet = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xml = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Qry = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Json = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UncompressedJson = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StorageServiceKey = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Query = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Combined = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TextExcelWorkbook = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XmlExcelWorkbook = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DataSourceExcelWorkbook = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CriteriaNativeQuery = 11,
    }
}
