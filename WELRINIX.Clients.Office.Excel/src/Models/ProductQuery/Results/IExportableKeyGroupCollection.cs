using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{

    /// <summary>
    /// Represents a collection of key groups.
    /// </summary>
    public interface IExportableKeyGroupCollection : IKeyGroupCollection, IDisposable
    {
        /// <summary>
        /// Exports the current results.
        /// </summary>
        /// <param name="options">The export options.</param>
        /// <returns>The export results.</returns>
        IOfficeDocumentExportResults Export(KeyGroupCollectionExportOptions options);
    }
}
