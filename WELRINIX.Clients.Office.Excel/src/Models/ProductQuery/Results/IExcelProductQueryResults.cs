using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Represents the results of a product query.
    /// </summary>
    public interface IExcelProductQueryResults : IProductQueryResults, IDisposable
    {
        /// <summary>
        /// Transform the contents of the result grid based on a row and column specification.
        /// </summary>
        /// <param name="columnKeys">A set of column keys to transform or sort.</param>
        /// <param name="rowKeys">A set of row keys to transform or sort.</param>
        /// <returns>A transformed data set.</returns>
        IProductQueryResults Transform(int[] columnKeys, int[] rowKeys);

        /// <summary>
        /// Exports the current results.
        /// </summary>
        /// <param name="exportOptions">The export options.</param>
        /// <returns>The export results.</returns>
        IOfficeDocumentExportResults Export(ResultExportOptions exportOptions);
    }
}
