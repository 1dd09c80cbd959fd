using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Results of an export operation
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOfficeDocumentExportResultsWebviewAdapter {

        /// <summary>
        /// Count of items exported
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Was the item at the given index a range or single cell?
        /// </summary>
        /// <param name="index">Index to check (0 - Count-1)</param>
        /// <returns></returns>
        bool IsRange(int index);

        /// <summary>
        /// Gets the item as the official type from the Excel interface.
        /// </summary>
        IOfficeDocumentCellWebviewAdapter GetResult(int index);

        /// <summary>
        /// Gets the result as a defined IOfficeDocumentCellWebviewAdapter
        /// </summary>
        IOfficeDocumentCellWebviewAdapter GetResultAsCell(int index);

        /// <summary>
        /// Merges the results of the export (for cases where multi-range exports were done) in to a single output cell.
        /// </summary>
        /// <returns></returns>
        IOfficeDocumentCellWebviewAdapter MergeRangeResults();

        /// <summary>
        /// Dispose the export results
        /// </summary>
        void Dispose();
    }
}
