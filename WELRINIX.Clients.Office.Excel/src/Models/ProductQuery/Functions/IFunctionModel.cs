/*
 * Central COM model of the function feature: it exposes the unified, current and legacy descriptor
 * sets, the features descriptor, the dependency-region prototype and settings, the error handler,
 * the trace writer and the performance logger, and it creates channels. It also holds the refresh
 * switches, the calculation settings and the refresh counters, and it starts and stops the refresh
 * progress indicator through explicit calls.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("172C049E-40AA-4C26-9E3A-6302FDFCB4B8")]
    public interface IFunctionModel
    {
        FunctionDescriptor[] UnifiedDescriptors { get; }
        FunctionDescriptor[] Descriptors { get; }
        FunctionDescriptor[] LegacyDescriptors { get; }
        /// <summary>
        /// A struct returned by value, so callers get a copy.
        /// </summary>
        FunctionFeaturesDescriptor FeaturesDescriptor { get; }
        DependencyRegion[] DependencyRegionPrototype { get; }
        IFunctionChannel CreateChannel();
        IFunctionErrorHandler ErrorHandler { get; }
        IDependencySettings DependencySettings { get; }
        bool AllowDataRequests { get; set; }
        int AllowDataRequestsExceptLarge { get; set; }
        bool RefreshClientFunctionsOnWorkbookLoad { get; }
        IFunctionTraceWriter TraceWriter { get; set; }
        void CompactMemory();
        /// <summary>
        /// NullValue gives the null marker as a string and NullValueObject gives it as an object,
        /// for callers that need one form or the other.
        /// </summary>
        string NullValue { get; }
        object NullValueObject { get; }
        bool EnableDataRefreshOverwritePrompt { get; set; }
        bool EnableIterationRefresh { get; }
        bool UseLegacyNamedRangeFormat { get; }
        bool EnablePrecedentsCall { get; }
        bool UseInvoke3ForRefresh { get; set; }
        ExcelMultiThreadedCalculationConfig MultiThreadedCalculationConfig { get; set; }
        /// <summary>
        /// These counters are 64-bit longs, so they do not wrap at the int range.
        /// </summary>
        long OriginalCalcMode { get; set; }
        long ProcessQueCount { get; set; }
        long ProcessPendingQueCount { get; set; }
        long ProcessRefreshCount { get; set; }
        long ProcessErrorCount { get; set; }
        /// <summary>
        /// A settable slot for a single performance entry, kept apart from the logger, which is
        /// read-only here.
        /// </summary>
        IExcelRefreshPerformanceEntry RefreshPerformanceEntryOnDeck { get; set; }
        IExcelRefreshPerformanceLogger RefreshPerformanceLogger { get; }

        void StartRefreshProgressIndicator();
        void StopRefreshProgressIndicator();
    }
}
