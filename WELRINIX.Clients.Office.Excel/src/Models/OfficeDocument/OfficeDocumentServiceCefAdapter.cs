using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Represents an adapter for the Office Document service for use with CEF.
    /// </summary>
    public class OfficeDocumentServiceCefAdapter
    {
        /// <summary>
        /// Set only after both releases succeed, so a RemotingException mid-dispose leaves the
        /// adapter eligible for another attempt.
        /// </summary>
        private bool disposed;
        private IOfficeDocumentServiceAdapter officeDocumentService;
        private readonly IBrowser browser;
        /// <summary>
        /// Holds the results of the most recent ExportData call until AfterExport releases them;
        /// IsExportResultRange and GetResult read from it.
        /// </summary>
        private IOfficeDocumentExportResultsAdapter currentExportResults;
        /// <summary>
        /// Open update contexts keyed by their Id string, so a script can end one later through
        /// EndUpdateContext.
        /// </summary>
        private Dictionary<string, IOfficeDocumentUpdateContextCefAdapter> contexts;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentServiceCefAdapter" /> class.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <param name="browser">The browser.</param>
        public OfficeDocumentServiceCefAdapter(IOfficeDocumentServiceAdapter adapter, IBrowser browser)
        {
            this.officeDocumentService = adapter;
            this.browser = browser;
            this.contexts = new Dictionary<string, IOfficeDocumentUpdateContextCefAdapter>();
        }

        /// <summary>
        /// Gets the active cell.
        /// </summary>
        /// <returns>System.Collections.Generic.Dictionary&lt;System.String, System.Object&gt;.</returns>
        public Dictionary<string, object> GetActiveCell()
        {
            return this.getCellDetails(this.officeDocumentService.ActiveCell);
        }

        /// <summary>
        /// Gets the selection.
        /// </summary>
        /// <returns>System.Collections.Generic.Dictionary&lt;System.String, System.Object&gt;.</returns>
        public Dictionary<string, object> GetSelection()
        {
            return this.getCellDetails(this.officeDocumentService.Application.Selection);
        }

        /// <summary>
        /// Gets the selection address.
        /// </summary>
        /// <param name="rowAbsolute">The row absolute.</param>
        /// <param name="columnAbsolute">The column absolute.</param>
        /// <param name="referenceStyle">The reference style.</param>
        /// <param name="external">The external.</param>
        /// <returns>System.String.</returns>
        public string GetSelectionAddress(object rowAbsolute, object columnAbsolute, object referenceStyle, object external)
        {
            return this.officeDocumentService.Application.Selection.Address(rowAbsolute, columnAbsolute, referenceStyle, external);
        }

        /// <summary>
        /// Gets the active cell address.
        /// </summary>
        /// <param name="rowAbsolute">The row absolute.</param>
        /// <param name="columnAbsolute">The column absolute.</param>
        /// <param name="referenceStyle">The reference style.</param>
        /// <param name="external">The external.</param>
        /// <returns>System.String.</returns>
        public string GetActiveCellAddress(object rowAbsolute, object columnAbsolute, object referenceStyle, object external)
        {
            return this.officeDocumentService.Application.ActiveCell.Address(rowAbsolute, columnAbsolute, referenceStyle, external);
        }

        /// <summary>
        /// Gets the edit mode enabled.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool GetEditModeEnabled()
        {
            return this.officeDocumentService.EditModeEnabled;
        }

        /// <summary>
        /// Autoes the size columns.
        /// </summary>
        public void AutoSizeColumns()
        {
            this.officeDocumentService.AutoSizeColumns();
        }

        /// <summary>
        /// Begins the update asynchronous.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void BeginUpdateAsync(string callbackId, string doneMethod, string errorMethod)
        {
            try
            {
                // The context is registered before BeginUpdateAsync runs, so its Id is known even
                // if the asynchronous begin later fails.
                var context = this.officeDocumentService.CreateUpdateContext();
                var cefContext = new OfficeDocumentUpdateContextCefAdapter(this.browser, context);
                // Add throws on a duplicate key; Ids are fresh GUIDs, so this only happens if two
                // contexts ever share one.
                this.contexts.Add(cefContext.Id.ToString(), cefContext);
                cefContext.BeginUpdateAsync(callbackId, doneMethod, errorMethod);
            }
            catch (Exception ex)
            {
                // The exception is handled here and then rethrown unchanged to the caller.
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Ends the update context.
        /// </summary>
        public void EndUpdateContext(string contextId)
        {
            IOfficeDocumentUpdateContextCefAdapter context = null; 
            // An unknown or already ended Id leaves context null, so ending the same context twice
            // does nothing.
            this.contexts.TryGetValue(contextId, out context);
            if (context != null)
            {
                // The context is removed only after EndUpdateAsync returns; if that throws, the
                // entry stays in the dictionary.
                context.EndUpdateAsync();
                this.contexts.Remove(contextId);
            }
        }

        /// <summary>
        /// Converts the functions.
        /// </summary>
        /// <param name="convertOptionsJson">The convert options json.</param>
        /// <returns>System.Boolean.</returns>
        public bool ConvertFunctions(string convertOptionsJson)
        {
            return this.officeDocumentService.ConvertFunctions(convertOptionsJson);
        }

        /// <summary>
        /// Deletes the workbook cache asynchronous.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void DeleteWorkbookCacheAsync(string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.DeleteWorkbookCacheAsync(callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Enables the cell selection mode.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        /// <param name="selectActiveCell">if set to <c>true</c> [select active cell].</param>
        /// <param name="trackCurrentCell">if set to <c>true</c> [track current cell].</param>
        /// <returns>System.String.</returns>
        public string EnableCellSelectionMode(bool enable, bool selectActiveCell, bool trackCurrentCell)
        {
            return this.officeDocumentService.EnableCellSelectionMode(enable, selectActiveCell, trackCurrentCell);
        }

        /// <summary>
        /// Estimates the convert functions cost.
        /// </summary>
        /// <param name="convertOptionsJson">The convert options json.</param>
        /// <returns>System.Int32.</returns>
        public int EstimateConvertFunctionsCost(string convertOptionsJson)
        {
            return this.officeDocumentService.EstimateConvertFunctionsCost(convertOptionsJson);
        }


        /// <summary>
        /// Evaluates the specified expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="referenceStyle">The reference style.</param>
        /// <returns>System.Object.</returns>
        public object Evaluate(string expression, int referenceStyle)
        {
            // Only cell results get details; any other evaluation result, including errors or
            // plain values, comes back as an empty dictionary.
            var result = this.officeDocumentService.Application.Evaluate(expression) as OfficeDocumentCellAdapter;
            if (result != null)
                return getCellDetails(result, referenceStyle);

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Exports the data asynchronous.
        /// </summary>
        /// <param name="exportDataJson">The export data json.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void ExportDataAsync(string exportDataJson, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod,
                () =>
                {
                    return ExportData(exportDataJson);
                });
        }

        /// <summary>
        /// Exports the data.
        /// </summary>
        /// <param name="exportDataJson">The export data json.</param>
        /// <returns>System.Object.</returns>
        public object ExportData(string exportDataJson)
        {
            // Replaces any earlier results without releasing them; AfterExport is what releases
            // the current set.
            currentExportResults = officeDocumentService.ExportData(exportDataJson);
            var results = new List<object>();
            for (int i = 0; i < currentExportResults.Count; i++)
            {
                var res = currentExportResults.GetResult(i);
                // Non-cell results pass through ConvertCell unchanged, so the "?? res" keeps the
                // raw value when the cast fails.
                var convertedResults = ConvertCell(res) as Dictionary<string, object>;
                var exportResult = new Dictionary<string, object>() { { "Index", i }, { "IsRange", currentExportResults.IsRange(i) }, { "Result", convertedResults ?? res } };
                results.Add(exportResult);
            }
            return results;
        }

        /// <summary>
        /// Performs post export actions for the last export operation.
        /// </summary>
        /// <param name="afterExportConfigJson">The after export configuration json.</param>
        public void AfterExport(string afterExportConfigJson)
        {
            // Needs a prior ExportData call; currentExportResults is read in the loop before its
            // null check further down.
            var afterExportConfig = JsonUtilities.ParseJson<AfterExportConfig>(afterExportConfigJson);
            // The active cell is captured before any SelectRange call below changes the selection,
            // so the move offset is taken from the cell active at export time.
            var activeCell = officeDocumentService.ActiveCell;

            for (int i = 0; i < this.currentExportResults.Count; i++)
            {
                var res = currentExportResults.GetResult(i);
                if (currentExportResults.IsRange(i))
                {
                    if (afterExportConfig.AutosizeColumns)
                        AutoSizeColumns();

                    var cellResult = res as OfficeDocumentCellAdapter;
                    if (cellResult != null)
                    {
                        if (afterExportConfig.SelectRange)
                            cellResult.Select();
                        if (afterExportConfig.AutofitColumn)
                            cellResult.EntireColumn.AutoFit();
                    }
                }
            }

            // The check is on the sum, so offsets like 2 and -1 still move (sum 1), while 1 and -1
            // (sum 0) do not.
            if ((afterExportConfig.MoveToRowOffset + afterExportConfig.MoveToColumnOffset) > 0 && activeCell != null)
            {
                // Address(true, true, 1, true) gives an absolute, external reference in reference
                // style 1 for GoToCell.
                var cellAddress = activeCell.Offset(afterExportConfig.MoveToRowOffset, afterExportConfig.MoveToColumnOffset).Address(true, true, 1, true);
                GoToCell(cellAddress);
            }

            if (this.currentExportResults != null)
                this.currentExportResults.SafeReleaseComObject();

            // Cleared so later IsExportResultRange or GetResult calls see no stale results.
            this.currentExportResults = null;
        }

        /// <summary>
        /// Exports the data range has values asynchronousiously.
        /// </summary>
        /// <param name="exportDataJson">The export data json.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void ExportDataRangeHasValuesAsync(string exportDataJson, string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.ExportDataRangeHasValuesAsync(exportDataJson, callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Gets the audit data function descriptor asynchronous.
        /// </summary>
        /// <param name="siteAddress">The site address.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void GetAuditDataFunctionDescriptorAsync(string siteAddress, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.GetAuditDataFunctionDescriptorAsync(siteAddress, chunkSize, callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Gets the document queries asynchronous.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void GetDocumentQueriesAsync(string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.GetDocumentQueriesAsync(callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Gets the embedded query provider asynchronous.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void GetEmbeddedQueryProviderAsync(string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.GetEmbeddedQueryProviderAsync(callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Goes to cell.
        /// </summary>
        /// <param name="cellAddress">The cell address.</param>
        public void GoToCell(string cellAddress)
        {
            this.officeDocumentService.GoToCell(cellAddress);
        }

        /// <summary>
        /// Inserts the button.
        /// </summary>
        /// <param name="buttonOptionsJson">The button options json.</param>
        public void InsertButton(string buttonOptionsJson)
        {
            this.officeDocumentService.InsertButton(buttonOptionsJson);
        }

        /// <summary>
        /// Refreshes the functions.
        /// </summary>
        /// <param name="scope">The scope.</param>
        public void RefreshFunctions(OfficeScope scope)
        {
            this.officeDocumentService.RefreshFunctions(scope);
        }

        /// <summary>
        /// Refreshes the functions asynchronous.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void RefreshFunctionsAsync(OfficeScope scope, string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.RefreshFunctionsAsync(scope, callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Refreshes the functions committed asynchronous.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void RefreshFunctionsCommittedAsync(OfficeScope scope, string callbackId, string doneMethod, string errorMethod)
        {
            this.officeDocumentService.RefreshFunctionsCommittedAsync(scope, callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Sets the visible.
        /// </summary>
        /// <param name="cellAddress">The cell address.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        public void SetVisible(string cellAddress, bool visible)
        {
            this.officeDocumentService.SetVisible(cellAddress, visible);
        }

        /// <summary>
        /// Visibles the specified cell address.
        /// </summary>
        /// <param name="cellAddress">The cell address.</param>
        /// <returns>System.Boolean.</returns>
        public bool Visible(string cellAddress)
        {
            return this.officeDocumentService.Visible(cellAddress);
        }

        /// <summary>
        /// Determines whether [is export result range] [the specified index].
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns><c>true</c> if [is export result range] [the specified index]; otherwise, <c>false</c>.</returns>
        public bool IsExportResultRange(int index)
        {
            return this.currentExportResults.IsRange(index);
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Object.</returns>
        public object GetResult(int index)
        {
            return this.currentExportResults.GetResult(index);
        }


        /// <summary>
        /// Builds the cell details.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="referenceStyle">The reference style.</param>
        /// <returns>System.Collections.Generic.Dictionary&lt;System.String, System.Object&gt;.</returns>
        private Dictionary<string, object> getCellDetails(IOfficeDocumentCellAdapter range, object referenceStyle = null)
        {
            // Formula and Value are filled only for a single cell; for multi-cell ranges both are
            // null.
            var res = new Dictionary<string, object>()
            {
                { "Column", range.Column },
                { "Row", range.Row },
                { "Count", range.CountLarge },
                { "RowCount", range.Rows.Count },
                { "ColumnCount", range.Columns.Count },
                { "Site", range.Address(false, false, referenceStyle, true) },
                { "SiteAbsolute", range.Address(true, true, referenceStyle, true) },
                { "SiteColumnAbsolute", range.Address(false, true, referenceStyle, true) },
                { "SiteRowAbsolute", range.Address(true, false, referenceStyle, true) },
                { "Formula", range.CountLarge == 1 ? range.Formula : null},
                { "Value", range.CountLarge == 1 ? range.Value : null }
            };

            return res;
        }

        /// <summary>
        /// Converts the cell.
        /// </summary>
        /// <param name="res">The result.</param>
        /// <returns>System.Object.</returns>
        private object ConvertCell(object res)
        {
            var convertedCell = new Dictionary<string, object>();

            var cell = res as OfficeDocumentCellAdapter;
            // Non-cell results are returned as they are, not wrapped.
            if (cell == null)
                return res;

            convertedCell.Add("Column", cell.Column);
            convertedCell.Add("Count", cell.Count);
            convertedCell.Add("CountLarge", cell.CountLarge);
            convertedCell.Add("Formula", cell.Formula);
            convertedCell.Add("Row", cell.Row);
            convertedCell.Add("Value", cell.Value);

            return convertedCell;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            try
            {
                // Both COM-backed members are released and nulled here; EndUpdate contexts in the
                // dictionary are not disposed by this method.
                if (this.currentExportResults != null)
                {
                    this.currentExportResults.SafeReleaseComObject();
                    this.currentExportResults = null;
                }
                if (this.officeDocumentService != null)
                {
                    this.officeDocumentService.SafeReleaseComObject();
                    this.officeDocumentService = null;
                }
                this.disposed = true;
            }
            catch (RemotingException) { }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="OfficeDocumentServiceCefAdapter"/> class.
        /// </summary>
        ~OfficeDocumentServiceCefAdapter()
        {
            // Runs with disposing false but still releases the same COM objects, on the finalizer
            // thread.
            Dispose(false);
        }
    }
}
