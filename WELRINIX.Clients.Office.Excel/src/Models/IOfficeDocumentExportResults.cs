using System;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Results of an export operation
    /// </summary>
    public interface IOfficeDocumentExportResults : IDisposable {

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
        /// Gets the item at the given index (will be of type IOfficeDocumentCell, unless IsRange(index) is true and you need it as a range (e.g., for multi-cell paste))
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        object GetResult(int index);

        /// <summary>
        /// Merges the results of the export (for cases where multi-range exports were done) in to a single output cell.
        /// </summary>
        /// <returns></returns>
        IOfficeDocumentCell MergeRangeResults();
    }
}
