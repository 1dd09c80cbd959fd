/*
 * Declares what the trace feature uses from its Excel host: trace option flags, key binding
 * strings, edit-mode state, range selection and parsing, formula evaluation, error and lookup
 * checks, arrow display, and tracing from the root expression.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelWrappers;
using MITEZA.TraceUi.Utilities;

namespace MITEZA.Trace
{
    /// <summary>
    /// Interface to allow wrapping
    /// </summary>
    public interface ITraceHelper
    {

        bool ShowMelmefenAutoTraceWarning { get; set; }

        string RefreshTraceKeyBindingString { get; }


        event VoidEventHandler QuickKeyUpdated;

        bool TraceOptionCloseToOrigin { get; set; }

        bool AutoTraceEnabled { get; set; }

        bool TraceOptionGenerateHeaders { get; set; }

        bool AutoRefreshEnabled { get; set; }
        bool IsExcelEditMode { get; }

        string FocusOnTraceUiKeyBindingString { get; }
        bool SelectRangeOpenedExternalWorkbook { get; }

        void SelectRange(ExcelAddressData addressData, bool v, TraceUIPerformanceLoggingManager performanceLoggingManager = null);

        Models.IExpression RunTraceAsRoot();

        void ShowArrows();
        void RemoveAllArrows();
        void RefreshTraceArrowsOnActiveCell();

        /// <summary>
        /// Returns whether address could be parsed; cells carries the parsed range through the out
        /// parameter.
        /// </summary>
        bool TryParseAsRange(string address, out Range cells);

        void ExecuteFormulaAndGotoAddress(string formula);

        string EvaluateToString(string formula);

        bool IsErrorCell(ExcelAddressData excelAddressData);

        string FindLookupColumn(Range lookupRange);
    }

    /// <summary>
    /// A three-state choice in which notPicked stands apart from both an explicit yes and an
    /// explicit no.
    /// </summary>
    internal enum ExternalGotoSourceSticky
    {
        yes,
        no,
        notPicked
    }
}
