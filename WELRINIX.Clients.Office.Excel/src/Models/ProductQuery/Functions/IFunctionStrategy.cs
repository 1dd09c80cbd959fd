/*
 * The host-side strategy the pipeline calls for work that touches the workbook: it creates queues,
 * request contexts, default requests and ids, runs a refresh, scans for query, audit and
 * conversion sites, maps sites to keys, planes, caches and document ids, and computes default and
 * precedent dependency regions. It also exposes the refresh scope and the processing flags, and it
 * is where other components reach the shared trace writer, prompt provider, application object and
 * function model.
 */
using WELRINIX.Clients.Office.Common.Models.Dependencies;
using System.Runtime.InteropServices;
using System;
namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    /// <summary>
    /// As an IUnknown-only interface, its members map to vtable slots in declaration order, so
    /// inserting or reordering members breaks compiled native callers, and late binding through
    /// IDispatch is not offered.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DA48734B-CD39-4227-89C0-C8A47103F508")]
    public interface IFunctionStrategy
    {
        IFunctionTraceWriter TraceWriter { get; set; }
        IFunctionPromptProvider PromptProvider { get; set; }
        object Application { get; set; }
        object CallingSite { get; }

        IFunctionRequestQueue CreateRequestQueue();

        /// <summary>
        /// SizeParamIndex 2 ties the parameters array to parameterCount; for example, a count of 0
        /// gives an empty managed array.
        /// </summary>
        IFunctionRequestContext CreateRequestContext(int dispId, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] object[] parameters, int parameterCount, IFunctionMetadata functionMetadata, object site, IFunctionErrorQueue errorQueue);

        object[] CreateDefaultRequest(IFunctionRequestContext context);

        object[] CreateRequestId(IFunctionRequestContext context);

        IFunctionResponseRenderer DefaultRenderer { get; }

        /// <summary>
        /// BeginRefresh returns an untyped object, while RefreshSites, AssignNumberFormats and
        /// EndRefresh each take a rendering context by ref, so any of them may replace it and the
        /// caller keeps the latest object.
        /// </summary>
        object BeginRefresh(object varContext, bool autoSizeColumns);

        /// <summary>
        /// siteCount sizes the sites array through SizeParamIndex 1.
        /// </summary>
        void RefreshSites([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] sites, int siteCount, ref object renderingContext);

        void AssignNumberFormats(ref object renderingContext);

        void EndRefresh(ref object renderingContext);

        object ApplyRefreshScope(object range);

        bool RevertingCalculationMode { get; }

        object RefreshFunctions(bool bRestrictedScope, OfficeScope scope, bool bCommitted, IFunctionMetadata functionMetadata);

        object[] ScanQueryFunctions(IFunctionMetadata functionMetadata);

        object[] GetAuditArguments(object site, IFunctionMetadata functionMetadata);

        /// <summary>
        /// The estimate and the conversion take the same mode, scope and metadata, so a caller can
        /// get the cost of a conversion before running it.
        /// </summary>
        int EstimateConvertFunctionsCost(FunctionConversionMode mode, object scope, IFunctionMetadata functionMetadata);
        bool ConvertFunctions(FunctionConversionMode mode, object scope, IFunctionMetadata functionMetadata);

        string GetSiteKey(object site);

        DependencyRegion[] GetDefaultInputRegions(IFunctionRequestContext context);

        DependencyRegion[] GetPrecedentRegions(IFunctionMetadata functionMetadata, object site, DependencyRegion[] inputRegions, DependencyRegion[] ignoredRegions);

        /// <summary>
        /// The Processing flags have no setter here, so only the implementation changes them.
        /// </summary>
        bool ProcessingRefresh { get; }

        bool AllowDataRefresh(object site);

        bool ProcessingAutoRefresh { get; }

        bool ProcessingQueryScan { get; }

        bool ProcessingAuditScan { get; }

        bool ProcessingConversionScan { get; }

        void RegisterQuerySite(IFunctionRequestContext context);

        void RegisterAuditableSite(IFunctionRequestContext context);

        void RegisterFunctionConverter(IFunctionRequestContext context);

        object ProcessContext { get; }


        DependencyRegion[] DependencyRegionPrototype { get; set; }
        /// <summary>
        /// Builds regions from a site array sized by siteCount, separately from the settable
        /// DependencyRegionPrototype.
        /// </summary>
        DependencyRegion[] CreateDependencyRegions([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] sites, int siteCount);

        DependencyRegion AuditRegion { get; }

        int GetPlaneId(object site);

        object GetCache(object site);

        void AssociateCache(object site, object cacheControl);

        void RemoveFaultedCaches(object varWorkbook);

        object GetCacheControl(object site);

        bool AllowUserInteraction { get; set; }

        bool EnableOverwritePrompt { get; set; }

        string GetDocumentId(object varWorkbook);

        string CreateDocumentId(object varWorkbook);

        bool EnableIterationRefresh { get; set; }

        bool UseLegacyNamedRangeFormat { get; set; }


        /// <summary>
        /// Five read-only scope checks sit beside the settable OfficeScope value.
        /// </summary>
        bool IsInOfficeRefreshScope { get; }
        bool IsSelectedCellRefreshScope { get; }
        bool IsCurrentSheetRefreshScope { get; }
        bool IsAllSheetsRefreshScope { get; }
        bool IsClientRefreshScope { get; }

        OfficeScope OfficeScope { get; set; }

        void ResetCalcuation();

        bool EnablePrecedentsCall { get; set; }

        IFunctionModel FunctionModel { get; set; }

        /// <summary>
        /// These two take a site name string, not a site object like the members above.
        /// </summary>
        bool IsInActiveWorkbook(string varSiteName);

        bool IsInActiveWorksheet(string varSiteName);

        bool IsSavingCache { get; set; }

    }
}
