using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;
using static WELRINIX.Services.Common.Client.Json.JsonUtilities;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Entry point for page scripts into the document service. Synchronous members call
    /// HandleException and then rethrow, with two exceptions: DeleteWorkbookCacheAsync and
    /// InsertButton only handle the error, and ValidateCellAndSheetAndSelectCell returns false.
    /// Async members report to the page's done or error callbacks.
    /// </summary>
    [ComVisible(true)]
    [Guid("650599F3-21AE-411C-A4B7-DC04DB0BC42F")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeDocumentServiceAdapter))]
    public class OfficeDocumentServiceAdapter : IOfficeDocumentServiceAdapter
    {
        /// <summary>
        /// The browser is kept for async callbacks and chunked transfers. It is passed on to the
        /// query and update-context adapters that this class creates.
        /// </summary>
        private readonly IBrowser browser;
        private readonly IOfficeDocumentService officeDocumentService;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentServiceAdapter"/> class.
        /// </summary>
        /// <param name="officeDocumentService">The office document service.</param>
        /// <param name="browser">The web browser.</param>
        public OfficeDocumentServiceAdapter(IOfficeDocumentService officeDocumentService, IBrowser browser)
        {
            this.browser = browser;
            this.officeDocumentService = officeDocumentService;
        }
        
        /// <summary>
        /// Gets the current active cell selected within the Excel document.
        /// </summary>
        public IOfficeDocumentCellAdapter ActiveCell
        {
            // Each read returns a new cell adapter that owns its cell. The caller has to dispose
            // it.
            get { return new OfficeDocumentCellAdapter(officeDocumentService.ActiveCell); }
        }

        /// <summary>
        /// The associated Excel aplication object.
        /// </summary>
        public IOfficeApplicationAdapter Application
        {
            get { return new OfficeApplicationAdapter(officeDocumentService.Application); }
        }

        /// <summary>
        /// Indicates whether the associated Excel application object is currently in edit mode.
        /// </summary>
        public bool EditModeEnabled
        {
            get
            {
                try
                {
                    // Exceptions are logged through HandleException and then rethrown, so the
                    // script still sees the failure.
                    return officeDocumentService.EditModeEnabled;
                }
                catch (Exception ex)
                {
                    ex.HandleException();
                    throw;
                }
            }
        }

        /// <summary>
        /// Autosizes all columns so that all cell contents are visible.
        /// </summary>
        public void AutoSizeColumns()
        {
            officeDocumentService.AutoSizeColumns();
        }

        /// <summary>
        /// Starts an interactive update context capable of updating functions dynamically.
        /// </summary>
        public void BeginUpdateAsync(string callbackId, string doneMethod, string errorMethod)
        {
            try
            {
                // The update context and its adapter are not kept by this class. From here on, the
                // adapter's BeginUpdateAsync owns the context's lifetime and its callbacks.
                var updateContext = officeDocumentService.CreateUpdateContext();
                var updateContextAdapter = new OfficeDocumentUpdateContextAdapter(browser, updateContext);
                updateContextAdapter.BeginUpdateAsync(callbackId, doneMethod, errorMethod);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Converts all found functions from the Excel document from the default markup to an alternate markup.
        /// </summary>
        /// <param name="convertOptionsJson">The function conversion options as a JSON string.</param>
        /// <returns>A value indicating whether the functions were successfully converted.</returns>
        public bool ConvertFunctions(string convertOptionsJson)
        {
            try
            {
                // The JSON is parsed inside the try, so bad JSON is logged the same way as a
                // conversion failure and then rethrown.
                return officeDocumentService.ConvertFunctions(convertOptionsJson.ParseJson<ConvertFunctionOptions>());
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Deletes the local cache running every open document object.
        /// </summary>
        public void DeleteWorkbookCacheAsync(string callbackId, string doneMethod, string errorMethod)
        {
            try
            {
                // The try only covers scheduling. Failures inside the lambda are reported through
                // errorMethod, and a scheduling failure is logged without being rethrown.
                AsyncUtilities.InvokeAsync(
                    browser,
                    callbackId,
                    doneMethod,
                    errorMethod,
                    () => {
                        return officeDocumentService.DeleteWorkbookCache();
                    });
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        /// <summary>
        /// Enables or disables cell selection mode.
        /// </summary>
        /// <param name="enable"><c>True</c> to enable or <c>false</c> to disable.</param>
        /// <param name="selectActiveCell">Indicates whether the active cell should be selected based on the initial position of the active cell.</param>
        /// <param name="trackCurrentCell">Indicates whether changes to the current cell selection should be notified while the cell selection mode is enabled.</param>
        /// <returns>The document selected cells as a structure serialized as JSON.</returns>
        public string EnableCellSelectionMode(bool enable, bool selectActiveCell, bool trackCurrentCell)
        {
            try
            {
                var selection = officeDocumentService.EnableCellSelectionMode(enable, selectActiveCell, trackCurrentCell);
                // A null selection is returned as null and is not serialized.
                return selection == null ? null : selection.ToJson();
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Returns the cost of a potential conversion of all recognized functions from an Excel document from the default markup to an alternate markup.
        /// </summary>
        /// <param name="convertOptionsJson">The function conversion options as a JSON string.</param>
        /// <returns>An arbitrary value indicating the amount of time it would take to convert a document based on the function conversion options.</returns>
        public int EstimateConvertFunctionsCost(string convertOptionsJson)
        {
            try
            {
                // Parse errors and estimate errors are both logged and then rethrown.
                return officeDocumentService.EstimateConvertFunctionsCost(convertOptionsJson.ParseJson<ConvertFunctionOptions>());
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Exports table data and returns the results in an object adapter to be enumarated manually.
        /// </summary>
        /// <param name="exportDataJson">The table export data items to recognize in JSON.</param>
        /// <returns>An <see cref="OfficeDocumentExportResultsAdapter"/> object enclosing the exported results.</returns>
        /// <remarks>The results object has to be disposed after done.</remarks>
        public void ExportDataAsync(string exportDataJson, string callbackId, string doneMethod, string errorMethod)
        {
            // No try block here. Parse and export errors both happen inside the lambda, so they
            // reach errorMethod.
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () => {
                    // The done callback receives a results adapter that holds a COM reference. The
                    // page has to dispose it.
                    return this.ExportData(exportDataJson);
                });
        }

        /// <summary>
        /// Exports table data and returns the results in an object adapter to be enumarated manually.
        /// </summary>
        /// <param name="exportDataJson">The table export data items to recognize in JSON.</param>
        /// <returns>An <see cref="OfficeDocumentExportResultsAdapter"/> object enclosing the exported results.</returns>
        /// <remarks>The results object has to be disposed after done.</remarks>
        public IOfficeDocumentExportResultsAdapter ExportData(string exportDataJson)
        {
            // Parses and exports synchronously. Bad JSON throws to the caller without any logging.
            return new OfficeDocumentExportResultsAdapter(officeDocumentService.ExportData(exportDataJson.ParseJson<ExportDataItems>()));
        }

        /// <summary>
        /// Exports table data asynchronously and returns via callback id whether any of the ranges have a value.
        /// </summary>
        /// <param name="exportDataJson">The table export data items to recognize in JSON.</param>
        /// <param name="callbackId">The callback id.</param>
        public void ExportDataRangeHasValuesAsync(string exportDataJson, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () => {
                    // The JSON is parsed inside the lambda, so a parse error goes to errorMethod.
                    return officeDocumentService.ExportDataRangeHasValues(exportDataJson.ParseJson<ExportDataItems>());
                });
        }

        /// <summary>
        /// Gathers the information to audit function data from Excel.
        /// </summary>
        /// <param name="chunkSize">The size of the content chunks transferred.</param>
        /// <param name="callbackId">The Javascript callback object identifier.</param>
        /// <param name="doneMethod">The Javascript callback done method.</param>
        /// <param name="errorMethod">The Javascript callback error method.</param>
        public void GetAuditDataFunctionDescriptorAsync(string siteAddress, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // ToJson is called on the descriptor without a null check, unlike the other
                    // transfers.
                    return browser.TransferContent(chunkSize, callbackId, officeDocumentService.GetAuditDataFunctionRequestDescriptor(siteAddress).ToJson());
                });
        }

        /// <summary>
        /// Gets an adapter for an object interface used to access the document's associated queries.
        /// </summary>
        /// <returns>A <see cref="OfficeDocumentQueriesAdapter"/> object allowing access to database queries.</returns>
        public void GetDocumentQueriesAsync(string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () => {
                    // The page receives an owning queries adapter and must dispose it so the
                    // wrapped queries object is released.
                    return new OfficeDocumentQueriesAdapter(browser, officeDocumentService.GetDocumentQueries());
                });
        }

        /// <summary>
        /// Gets an adapter for an object interface used to load embedded queries in the document.
        /// </summary>
        /// <returns>A <see cref="OfficeDocumentEmbeddedQueryProviderAdapter"/> object allowing access to database queries.</returns>
        public void GetEmbeddedQueryProviderAsync(string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () => {
                    // Passes the browser along so that the provider adapter can make its own
                    // chunked transfers.
                    return new OfficeDocumentEmbeddedQueryProviderAdapter(browser, officeDocumentService.GetEmbeddedQueryProvider());
                });
        }

        /// <summary>
        /// Moves the cell focus of the document to the specified address.
        /// </summary>
        /// <param name="cellAddress">The address of the target cell.</param>
        public void GoToCell(string cellAddress)
        {
            try
            {
                officeDocumentService.GoToCell(cellAddress);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Moves the cell focus of the document to the specified address.
        /// </summary>
        /// <param name="cellAddress">The address of the target cell.</param>
        public bool ValidateCellAndSheetAndSelectCell(string cellAddress)
        {
            try
            {
                // Every failure, including an invalid address, is logged and reported as false.
                // Nothing is thrown.
                return officeDocumentService.ValidateCellAndSheetAndSelectCell(cellAddress);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                return false;
            }
        }

        /// <summary>
        /// Inserts a button in the current worksheet.
        /// </summary>
        /// <param name="buttonOptionsJson">The button options serialized as JSON.</param>
        public void InsertButton(string buttonOptionsJson)
        {
            try
            {
                // Parse or insert failures are logged and swallowed, so the script gets no sign
                // that anything went wrong.
                officeDocumentService.InsertButton(buttonOptionsJson.ParseJson<ButtonOptions>());
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        /// <summary>
        /// Refreshes all loaded functions in the document.
        /// </summary>
        /// <param name="scope">Indicates whether to refresh functions throughout the whole document or the active worksheet only.</param>
        public void RefreshFunctions(OfficeScope scope)
        {
            try
            {
                officeDocumentService.RefreshFunctions(scope);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Refreshes all loaded functions in the document asynchronously.
        /// </summary>
        /// <param name="scope">Indicates whether to refresh functions throughout the whole document or the active worksheet only.</param>
        /// <param name="callbackId">The Javascript callback object identifier.</param>
        /// <param name="doneMethod">The Javascript callback done method.</param>
        /// <param name="errorMethod">The Javascript callback error method.</param>
        public void RefreshFunctionsAsync(OfficeScope scope, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // The true returned after refreshing only signals completion to doneMethod.
                    officeDocumentService.RefreshFunctions(scope);
                    return true;
                });
        }

        /// <summary>
        /// Refreshes all loaded functions in the document asynchronously and commits the transaction, if any.
        /// </summary>
        /// <param name="scope">Indicates whether to refresh functions throughout the whole document or the active worksheet only.</param>
        /// <param name="callbackId">The Javascript callback object identifier.</param>
        /// <param name="doneMethod">The Javascript callback done method.</param>
        /// <param name="errorMethod">The Javascript callback error method.</param>
        public void RefreshFunctionsCommittedAsync(OfficeScope scope, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(
                browser,
                callbackId,
                doneMethod,
                errorMethod,
                () =>
                {
                    // Returns true once the committed refresh finishes. Failures go to
                    // errorMethod.
                    officeDocumentService.RefreshFunctionsCommitted(scope);
                    return true;
                });
        }

        /// <summary>
        /// Sets whether a cell is visible or not.
        /// </summary>
        /// <param name="cellAddress">The ddress of the target cell.</param>
        /// <param name="visible">Indicates whether the cell should be visible or not.</param>
        public void SetVisible(string cellAddress, bool visible)
        {
            try
            {
                officeDocumentService.SetVisible(cellAddress, visible);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a cell is visible or not.
        /// </summary>
        /// <param name="cellAddress">The ddress of the target cell.</param>
        /// <returns>A value indicating whether the cell is visible or not.</returns>
        public bool Visible(string cellAddress)
        {
            try
            {
                return officeDocumentService.Visible(cellAddress);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Starts an interactive update context capable of updating functions dynamically.
        /// </summary>
        /// <returns>An object instance capable of updating functions dynamically until disposed.</returns>
        public IOfficeDocumentUpdateContext CreateUpdateContext()
        {
            // The raw context is returned without a wrapper, and the caller owns it until it is
            // disposed.
            return officeDocumentService.CreateUpdateContext();
        }
    }
}
