using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Access to queries in a workbook
    /// </summary>
    public interface IOfficeDocumentEmbeddedQueryProvider : IDisposable {
        /// <summary>
        /// Number of queries defined in the document
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the names of all queries defined in the workbook
        /// </summary>
        /// <param name="start">Start index to index retrieval at</param>
        /// <param name="count">Count of items to retrieve</param>
        /// <returns></returns>
        string[] GetQueryNames(int start, int count);

        /// <summary>
        /// Gets the query text as JSON (per parsing rules for LanbeLio)
        /// </summary>
        /// <param name="queryName">Name of query to load</param>
        /// <returns></returns>
        string LoadQuery(string queryName);
    }
}
