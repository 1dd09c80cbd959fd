using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Wraps and delegates calls made from a textual-based UI (i.e. a Web browser) to a OfficeDocumentService. Exposes the API that is
    /// expected by the UI (e.g. a webpage) if it is to be convertible to a COM class.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("A1ED1E59-4C6A-4BBA-963A-7BCE4F51A632")]
    [ComDefaultInterface(typeof(IOfficeDocumentServiceWebviewAdapter))]
    public class OfficeDocumentServiceWebviewAdapter : IOfficeDocumentServiceWebviewAdapter
    {
        /// <summary>
        /// The browser associated with the web adapter
        /// </summary>
        private readonly IBrowser browser;

        /// <summary>
        /// The adapted office document service.
        /// </summary>
        private readonly IOfficeDocumentService officeDocumentService;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentServiceWebviewAdapter"/> class.
        /// </summary>
        /// <param name="officeDocumentService">The office document service.</param>
        /// <param name="browser">The browser</param>
        public OfficeDocumentServiceWebviewAdapter(IOfficeDocumentService officeDocumentService, IBrowser browser)
        {
            // Both dependencies are stored as given; a null service only fails on the first member
            // call, not here.
            this.browser = browser;
            this.officeDocumentService = officeDocumentService;
        }

        /// <summary>
        /// Gets the active cell
        /// </summary>
        /// <value>The active cell.</value>
        public IOfficeDocumentCellWebviewAdapter ActiveCell
        {
            get
            {
                // A new cell adapter is built on every read, so the page never holds on to a stale
                // cell wrapper between calls.
                return new OfficeDocumentCellWebviewAdapter(officeDocumentService.ActiveCell);
            }
        }

        /// <summary>
        /// Gets the <see cref="IOfficeApplicationWebviewAdapter"/> that assigned to this document
        /// </summary>
        /// <value>The Application.</value>
        public IOfficeApplicationWebviewAdapter Application
        {
            get
            {
                // A new application adapter is built on every read, so each access wraps whatever
                // the service reports at that moment.
                return new OfficeApplicationWebviewAdapter(officeDocumentService.Application);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [edit mode enabled].
        /// </summary>
        /// <value><c>true</c> if [edit mode enabled]; otherwise, <c>false</c>.</value>
        public bool EditModeEnabled
        {
            get
            {
                try
                {
                    // Unlike most members, a failure here is both handled and re-thrown, so the
                    // page sees the error instead of a default value.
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
        /// Autosizes the columns.
        /// </summary>
        public void AutoSizeColumns()
        {
            officeDocumentService.AutoSizeColumns();
        }

        /// <summary>
        /// Begins an update inside of which documents can expect high throughput (e.g. no excessive locking and overhead).
        /// You MUST call EndUpdate on the result.
        /// </summary>
        /// <returns>Indicates that the receiver is being updated. The caller MUST call EndUpdate on the returned object.</returns>
        public IOfficeDocumentUpdateContextWebviewAdapter BeginUpdate()
        {
            try
            {
                // The context comes from the service and is wrapped together with the browser, so
                // EndUpdate on the adapter can bring the host back to the front.
                var updateContext = officeDocumentService.CreateUpdateContext();
                var adapter = new OfficeDocumentUpdateContextWebviewAdapter(browser, updateContext);
                // The update is started on the adapter, and the same adapter is returned, so the
                // page must call EndUpdate on this very object to restore the settings.
                return adapter.BeginUpdate();
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

            /// <summary>
        /// Converts the specified cloud functions to core functions.
        /// </summary>
        /// <param name="convertOptionsJson">The functions to be converted represented as a Json string.</param>
        /// <returns><c>true</c> if successful; otherwise, <c>false</c> if a query was not found or a function contains errors.</returns>
        /// <remarks>The errors are not clearable once the document has been saved. As long as the error exists, any attempt to directly
        /// or indirectly recalculate will throw an exception.</remarks>
        public bool ConvertFunctions(String convertOptionsJson)
        {
            try
            {
                // A JSON string that does not parse fails here, and that failure is handled and
                // re-thrown like any error from the conversion itself.
                var convertOptions = JsonUtilities.ParseJson<ConvertFunctionOptions>(convertOptionsJson);
                return officeDocumentService.ConvertFunctions(convertOptions);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }


        /// <summary>
        /// Deletes the workbook cache.
        /// </summary>
        /// <returns><c>true</c> if successful; otherwise, <c>false</c>.</returns>
        public bool DeleteWorkbookCache()
        {
            try
            {
                return officeDocumentService.DeleteWorkbookCache();
            }
            catch (Exception ex)
            {
                // Failures are handled without being re-thrown, so the page only ever gets false;
                // it cannot tell a failed delete from one that returned false.
                ex.HandleException(false);
                return false;
            }
        }

        /// <summary>
        /// Enables or disables cell selection mode.
        /// </summary>
        /// <param name="enable">
        /// <code>true</code> if we should run in cell selection mode; otherwise, <code>false.</code>
        /// </param>
        /// <param name="selectActiveCell">
        /// <code>true</code> if we should set the linked cell to the active cell when exiting the mode;
        /// otherwise, <code>false</code>.
        /// </param>
        /// <param name="trackCurrentCell">
        /// <code>true</code> if we should track the current cell whenever it is changed; otherwise,
        /// <code>false</code>.
        /// </param>
        /// <returns>
        /// A list of all selected cells represented as a Json string or null if no selection was made.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the method is called in Excel 2013.</exception>
        public string EnableCellSelectionMode(bool enable, bool selectActiveCell, bool trackCurrentCell)
        {
            try
            {
                OfficeSelection list = officeDocumentService.EnableCellSelectionMode(enable, selectActiveCell, trackCurrentCell);
                // A null selection is passed on as null rather than serialised, so the page can
                // tell "no selection" apart from an empty list.
                return list != null ? JsonUtilities.ToJson(list) : null;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Estimates the convert functions.
        /// </summary>
        /// <param name="convertOptionsJson">The functions to be converted represented as a Json string.</param>
        /// <returns>Returns the cost per site level function which can be used to determine the number of functions to be calculated
        /// per request.</returns>
        public int EstimateConvertFunctionsCost(string convertOptionsJson)
        {
            try
            {
                // The options are parsed the same way as in ConvertFunctions, so one JSON payload
                // can be sent first here and then for the conversion.
                var convertOptions = JsonUtilities.ParseJson<ConvertFunctionOptions>(convertOptionsJson);
                return officeDocumentService.EstimateConvertFunctionsCost(convertOptions);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Exports the datato the cloud.
        /// </summary>
        /// <param name="exportDataJson">The export data json.</param>
        /// <returns>IOfficeDocumentExportResultsAdapter used to update ranges</returns>
        public IOfficeDocumentExportResultsWebviewAdapter ExportData(string exportDataJson)
        {
            // There is no try/catch here, so parse and export errors reach the page directly
            // without going through HandleException.
            var exportData = JsonUtilities.ParseJson<ExportDataItems>(exportDataJson);
            return new OfficeDocumentExportResultsWebviewAdapter(officeDocumentService.ExportData(exportData));
        }

        /// <summary>
        /// Checks the data in the Spal export data range if there have been any existing cloud calculations
        /// </summary>
        /// <param name="exportDataJson"></param>
        /// <returns><c>true</c> if existing calculations; otherwise, <c>false</c>.</returns>
        public bool ExportDataRangeHasValues(string exportDataJson)
        {
            try
            {
                var exportData = JsonUtilities.ParseJson<ExportDataItems>(exportDataJson);
                return officeDocumentService.ExportDataRangeHasValues(exportData);
            }
            catch (Exception ex)
            {
                // Any failure is handled quietly and reported as false, which the caller reads the
                // same as "no existing calculations".
                ex.HandleException(false, false);
                return false;
            }
        }

        /// <summary>
        /// Gets the audit data function descriptor.
        /// </summary>
        /// <param name="siteAddress">(optional) The site address to use to retrieve audit data functions.</param>
        /// <returns>A Json representation of the output function descriptor</returns>
        public string GetAuditDataFunctionDescriptor(string siteAddress)
        {
            // The site address may be null, and it is handed to the service unchanged; there is no
            // handling around this call.
            var descriptor = officeDocumentService.GetAuditDataFunctionRequestDescriptor(siteAddress);
            return JsonUtilities.ToJson(descriptor);
        }

        /// <summary>
        /// Gets a queries collection for the document
        /// </summary>
        /// <returns></returns>
        public OfficeDocumentQueriesAdapter GetDocumentQueries()
        {
            return new OfficeDocumentQueriesAdapter(browser, officeDocumentService.GetDocumentQueries());
        }

        /// <summary>
        /// Gets the embedded query provider that is opton/settings based.
        /// </summary>
        /// <returns>The document embedded query provider that is options/settings based.</returns>
        public OfficeDocumentEmbeddedQueryProviderAdapter GetEmbeddedQueryProvider()
        {
            return new OfficeDocumentEmbeddedQueryProviderAdapter(browser, officeDocumentService.GetEmbeddedQueryProvider());
        }

        /// <summary>
        /// Sets the selected range to the provided cell
        /// </summary>
        /// <param name="cellAddress">The cell address in A1 format.</param>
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
        /// Validates if using the active sheet and sets the selected range to the provided cell
        /// </summary>
        /// <param name="cellAddress">The cell address in A1 format.</param>
        /// <returns><c>true</c> if the active sheet contains the cell, otherwise, <c>false</c>.</returns>
        public bool ValidateCellAndSheetAndSelectCell(string cellAddress)
        {
            try
            {
                // A failure is handled and turned into false, so a bad address reads the same as a
                // cell that is not on the active sheet.
                return officeDocumentService.ValidateCellAndSheetAndSelectCell(cellAddress);
            }
            catch (Exception ex)
            {
                ex.HandleException();
                return false;
            }
        }

        /// <summary>
        /// Inserts a button.
        /// </summary>
        /// <param name="buttonOptionsJson">
        /// The options to use to insert the button. Represented as a Json string.
        /// </param>
        public void InsertButton(string buttonOptionsJson)
        {
            try
            {
                var buttonOptions = JsonUtilities.ParseJson<ButtonOptions>(buttonOptionsJson);
                officeDocumentService.InsertButton(buttonOptions);
            }
            catch (Exception ex)
            {
                // Failures are handled but not re-thrown, so the page gets no sign that the button
                // was not inserted.
                ex.HandleException(false);
            }
        }

        /// <summary>
        /// Refreshes the functions in the document. This method can be called when no sites are in use. Sites need to be populated after
        /// refreshing functions.
        /// </summary>
        /// <param name="scope">The scope dictates what type of refresh should occur. A scope of
        /// OfficeScope.Workbook will cause all functions to be refreshed across all sites. A scope of
        /// OfficeScope.Sheet will cause all functions to be refreshed on the specific sheet. A scope of
        /// OfficeScope.Range will cause all functions to be refreshed in the active range.
        /// </param>
        /// <remarks>The scope dictates what type of refresh should occur. A scope of
        /// OfficeScope.Workbook will cause all functions to be refreshed across all sites. A scope of
        /// OfficeScope.Sheet will cause all functions to be refreshed on the specific sheet. A scope of
        /// OfficeScope.Range will cause all functions to be refreshed in the active range.
        /// </remarks>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown when no document is present.
        /// </exception>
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
        /// Refreshes the functions committed on to the existing document.
        /// </summary>
        /// <param name="scope">The scope of functions to be refreshed</param>
        public void RefreshFunctionsCommitted(OfficeScope scope)
        {
            // Unlike RefreshFunctions, errors here are not handled and go straight back to the
            // caller.
            officeDocumentService.RefreshFunctionsCommitted(scope);
        }

        /// <summary>
        /// Sets a cell as visible or not
        /// </summary>
        /// <param name="cellAddress">The cell address in A1 format.</param>
        /// <param name="visible">If true, set the range to visible, otherwise, set the range to invisible.</param>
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
        /// Returns whether a cell is visible
        /// </summary>
        /// <param name="cellAddress">The cell address in A1 format.</param>
        /// <returns>
        /// <c>true</c> if the cell is visible, otherwise, <c>false</c>.
        /// </returns>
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
        /// Creates the update context.
        /// </summary>
        /// <returns>
        /// The update context to be used.
        /// </returns>
        public IOfficeDocumentUpdateContext CreateUpdateContext()
        {
            // This returns the raw context without the web adapter or BeginUpdate, so the caller
            // owns both starting and disposing it.
            return officeDocumentService.CreateUpdateContext();
        }

        /// <summary>
        /// Executes the command bars mso.
        /// </summary>
        /// <param name="idMso">The id mso.</param>
        public void ExecuteCommandBarsMso(String idMso)
        {
            // Each call goes through the Application property, which wraps a fresh application
            // adapter every time.
            Application.ExecuteCommandBarsMso(idMso);
        }
    }
}
