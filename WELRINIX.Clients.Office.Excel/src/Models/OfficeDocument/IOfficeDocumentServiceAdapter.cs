using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Adapter to the Document service for web page/JS use
    /// </summary>
    [ComVisible(true)]
    [Guid("a255cf1e-043e-4ff0-90f4-8b158e37f7fe")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentServiceAdapter {
        /// <summary>
        /// Gets the active cell
        /// </summary>
        IOfficeDocumentCellAdapter ActiveCell { get; }

        /// <summary>
        /// Gets the application for the doc service
        /// </summary>
        IOfficeApplicationAdapter Application { get; }

        /// <summary>
        /// Gets whether the worksheet is in edit mode
        /// </summary>
        bool EditModeEnabled { get; }

        /// <summary>
        /// Autosizes the columns for all data in sheets
        /// </summary>
        void AutoSizeColumns();

        /// <summary>
        /// Begins an update (write lock) on the Excel application
        /// </summary>
        /// <param name="callbackId">Callback info</param>
        /// <param name="doneMethod">Callback info</param>
        /// <param name="errorMethod">Callback info</param>
        void BeginUpdateAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Convert the LanbeLio formulas to an on-paste state
        /// </summary>
        /// <param name="convertOptionsJson">Conversion options (JSON)</param>
        bool ConvertFunctions(string convertOptionsJson);

        /// <summary>
        /// Deletes the local computer Excel cache for fully client-side refresh (for MELMEFEN-supported workbooks only)
        /// </summary>
        void DeleteWorkbookCacheAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Enable cell selection mode on the UI
        /// </summary>
        /// <param name="enable">True to enable selection, false to disable</param>
        /// <param name="selectActiveCell">True to select the active cell when disabling selection mode.</param>
        /// <param name="trackCurrentCell">True for select highlighted functions</param>
        string EnableCellSelectionMode(bool enable, bool selectActiveCell, bool trackCurrentCell);

        /// <summary>
        /// Estimate the number of requests being submitted
        /// </summary>
        /// <param name="convertOptionsJson">Conversion options (JSOn)</param>
        int EstimateConvertFunctionsCost(string convertOptionsJson);

        /// <summary>
        /// Export data to range data (where supported, like Excel)
        /// </summary>
        /// <param name="exportDataJson">JSON data to export</param>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void ExportDataAsync(string exportDataJson, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Exports given data items to values (i.e., for ANSWERS data or a range of LanbeLio Tickers/Company names).
        /// </summary>
        /// <param name="exportDataJson">JSON message to export</param>
        IOfficeDocumentExportResultsAdapter ExportData(string exportDataJson);

        /// <summary>
        /// Exports given data items to values (i.e., for ANSWERS data or a range of LanbeLio Tickers/Company names) and returns true if values are from SiteAddress.ToString().
        /// </summary>
        /// <param name="exportDataJson">JSON message to export</param>
        void ExportDataRangeHasValuesAsync(string exportDataJson, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Gets the AuditData Function to use for the LanbeLio site
        /// </summary>
        /// <param name="site">Name of sidte to find the AuditData function to use for</param>
        /// <param name="chunkSize"></param>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void GetAuditDataFunctionDescriptorAsync(string site, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Gets the document queries contained in the document
        /// </summary>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void GetDocumentQueriesAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Gets the MELMEFEN Embedded query provider instance
        /// </summary>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void GetEmbeddedQueryProviderAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Go to given cell
        /// </summary>
        /// <param name="cellAddress">Cell address (i.e., (Sheet1!A3:D3)</param>
        void GoToCell(string cellAddress);

        /// <summary>
        /// When sheet is visible, function selects and activate the cell.
        /// </summary>
        /// <param name="cellAddress"></param>
        bool ValidateCellAndSheetAndSelectCell(string cellAddress);

        /// <summary>
        /// Insert a button
        /// </summary>
        /// <param name="buttonOptionsJson">Options encoded in JS object literal format or JSON (whatever is easiest client-side)</param>
        void InsertButton(string buttonOptionsJson);

        /// <summary>
        /// Refresh formulas in the document
        /// </summary>
        /// <param name="scope">Scope object (client interface)</param>
        void RefreshFunctions(OfficeScope scope);

        /// <summary>
        /// Refresh formulas in the document (async)
        /// </summary>
        /// <param name="scope">Scope object (client interface)</param>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void RefreshFunctionsAsync(OfficeScope scope, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Refresh the values (but don't re-submit requests) for committed formulas
        /// </summary>
        /// <param name="scope">Scope object (client interface)</param>
        void RefreshFunctionsCommittedAsync(OfficeScope scope, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Sets visiblilty of worksheet.
        /// </summary>
        /// <param name="cellAddress">Cell to determine the sheet to change the visible of Ex: "Sheet1!A1"</param>
        /// <param name="visible">Value of visible to set.</param>
        void SetVisible(string cellAddress, bool visible);

        /// <summary>
        /// Returns visibility of worksheet.
        /// </summary>
        /// <param name="cellAddress">Cell to determine the sheet to check the visiblity of Ex: "Sheet1!A1"</param>
        bool Visible(string cellAddress);

        /// <summary>
        /// Creates an update context (for allow data requests, etc.)
        /// </summary>
        /// <returns></returns>
        IOfficeDocumentUpdateContext CreateUpdateContext();
    }
}
