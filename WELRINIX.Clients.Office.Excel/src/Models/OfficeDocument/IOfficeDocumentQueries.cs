using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Enumerable of document queries.
    /// </summary>
    public interface IOfficeDocumentQueries : IDisposable {

        /// <summary>
        /// Count of queries in the document
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns the query scan results as JSON
        /// </summary>
        /// <param name="start">Start at this index</param>
        /// <param name="count">Number of results to retrieve (if greater than QueryScanResults.Length then all available will be returned)</param>
        /// <returns></returns>
        QueryScanResult[] GetScanResults(int start, int count);

        /// <summary>
        /// Changes the selection status of the passed names
        /// </summary>
        /// <param name="names">Query names to change</param>
        /// <param name="selected">Updated selection state: true to select, false to unselect</param>
        void ChangeSelections(string[] names, bool selected);

        /// <summary>
        /// Returns true if the embedding was completed without errors
        /// </summary>
        /// <returns></returns>
        bool EmbedQueries();
    }
}
