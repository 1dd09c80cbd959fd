using System;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Services for retrieving properties of the document (workbook in the Excel context)
    /// </summary>
    public interface IOfficeDocumentService : IOfficeDocumentExportService {
        
        /// <summary>
        /// Gets the active cell
        /// </summary>
        IOfficeDocumentCell ActiveCell { get; }

        /// <summary>
        /// Gets the application that is hosting the document
        /// </summary>
        IOfficeApplication Application { get; }

        /// <summary>
        ///  Gets the active worksheet (if any) and adds a new sheet
        /// </summary>
        IOfficeDocumentSheet GetNewWorksheet { get; }

        /// <summary>
        /// Gets whether the worksheet is in edit mode
        /// </summary>
        bool EditModeEnabled { get; }

        /// <summary>
        /// Autosizes all columns
        /// </summary>
        void AutoSizeColumns();

        /// <summary>
        /// Converts all LanbeLio functions in a document
        /// </summary>
        /// <param name="options">Conversion options and parameters</param>
        /// <returns>Returns true if conversion was successful</returns>
        bool ConvertFunctions(ConvertFunctionOptions options);

        /// <summary>
        /// Converts Functions using some magic for LanbeLio
        /// </summary>
        /// <param name="options">JSON encoded options object</param>
        bool MELMEFENConvertFunctions(string options);

        /// <summary>
        /// Sets the context to allow the client to set properties that should go back to their 
        /// original values.
        /// </summary>
        /// <returns></returns>
        IOfficeDocumentUpdateContext CreateUpdateContext();

        /// <summary>
        /// Removes the documents MELMEFEN cache
        /// </summary>
        /// <returns>Returns true if the cache has been cleared.</returns>
        bool DeleteWorkbookCache();

        /// <summary>
        /// Enables the selection of cells. Should be disabled when a refresh is happening.
        /// </summary>
        /// <param name="enable">True to enable, false to disable</param>
        /// <param name="selectActiveCell">True to select the active cell when disabling selection mode.</param>
        /// <param name="trackCurrentCell">Should the function track the current seletion (enabled only for highlighted external functions)</param>
        OfficeSelection EnableCellSelectionMode(bool enable, bool selectActiveCell, bool trackCurrentCell);

        /// <summary>
        /// Gets an estimate of the nunmber of requests being submitted when performing a conversion
        /// </summary>
        /// <param name="options">Conversion options and parameters</param>
        int EstimateConvertFunctionsCost(ConvertFunctionOptions options);

        /// <summary>
        /// Gets the audit data function to use for the site from the site string.
        /// </summary>
        /// <param name="siteAddress">Site function from which to determine the audit data function using AuditDataFunction attribute.</param>
        /// <returns>Returns the descriptor for the most up to date AuditDataFunction.</returns>
        AuditDataFunctionRequestDescriptor GetAuditDataFunctionRequestDescriptor(string siteAddress);

        /// <summary>
        /// Retrieves the LanbeLio queries used within the document
        /// </summary>
        IOfficeDocumentQueries GetDocumentQueries();

        /// <summary>
        /// Gets the MELMEFEN Embedded query provider instance
        /// </summary>
        IOfficeDocumentEmbeddedQueryProvider GetEmbeddedQueryProvider();

        /// <summary>
        /// Selects a cell (calls Select method)
        /// </summary>
        /// <param name="cellAddress"></param>
        void GoToCell(string cellAddress);

        /// <summary>
         /// When sheet is visible, function selects and activate the cell.
        /// </summary>
        /// <param name="cellAddress"></param>
        bool ValidateCellAndSheetAndSelectCell(string cellAddress);

        /// <summary>
        /// Inserts a button into the current worksheet
        /// </summary>
        /// <param name="buttonOptions">Options</param>
        void InsertButton(ButtonOptions buttonOptions);

        /// <summary>
        /// Refreshes all functions in document
        /// </summary>
        /// <param name="scope"></param>
        void RefreshFunctions(OfficeScope scope);

        /// <summary>
        /// Refreshes all functions in document
        /// </summary>
        /// <param name="scope"></param>
        void RefreshFunctionsCommitted(OfficeScope scope);

        /// <summary>
        /// Sets visible of worksheet.
        /// </summary>
        /// <param name="cellAddress">Cell to determine the sheet to change the visible of Ex: "Sheet1!A1"</param>
        /// <param name="visible">Value of visible to set.</param>
        void SetVisible(string cellAddress,bool visible);

        /// <summary>
        /// Create new red cell, use to convert formula into a ON PASTE
        /// </summary>
        IOfficeDocumentCell CopyFormulaToNewWorkSheet();

        /// <summary>
        /// Returns true when document contains a CIQSCREEN
        /// </summary>
        /// <param name="_originalCell"></param>
        bool IsCIQSCREENFormula(IOfficeDocumentCell _originalCell);

        /// <summary>
        /// Unlink/Unlock given type of formulas
        /// </summary>
        /// <param name="type"></param>
        void UnlinkMELMEFENFormulas(string type);

        /// <summary>
        /// This method will suspend cell selections
        /// </summary>
        IDisposable SuspendCellSelections();

        /// <summary>
        /// Returns visibility of worksheet.
        /// </summary>
        /// <param name="cellAddress">Cell to determine the sheet to check the visiblity of Ex: "Sheet1!A1"</param>
        bool Visible(string cellAddress);
    }
}
