using System.Collections.Generic;
using WELRINIX.Clients.Office.Common;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Services related to exporting data
    /// </summary>
    public interface IOfficeDocumentExportService {

        /// <summary>
        /// Wrapped at this level so SiteAddress (a client-side behavioral directive really) can be specified
        /// w/ the range. (Like in an ANSWERS function parameter.)
        /// </summary>
        IOfficeDocumentExportResults ExportData(ExportDataItems dataItems);

        /// <summary>
        /// True if there wasn't an exception adding the values to the workbook, and at least one of the items has values from SiteAddress.ToString().
        /// </summary>
        bool ExportDataRangeHasValues(ExportDataItems dataItems);

        /// <summary>
        /// Merge the exported data in to a single cell (like for a multi-cell paste in the PerformBestFormulaPaste()).
        /// </summary>
        /// <returns></returns>
        IOfficeDocumentExportResults MergeResults(IEnumerable<IOfficeDocumentExportResults> resultsEnum, bool joinRanges = false);
    }
}
