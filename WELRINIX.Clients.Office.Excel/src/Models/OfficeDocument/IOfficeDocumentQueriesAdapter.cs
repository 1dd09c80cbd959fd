using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Enumerable of document queries.
    /// </summary>
    [ComVisible(true)]
    [Guid("38faa7ec-8ee4-4879-aaaf-53cad96ebd1c")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentQueriesAdapter {

        /// <summary>
        /// Count of queries in the document
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns the query scan results as JSON
        /// </summary>
        /// <param name="start">Start at this index</param>
        /// <param name="count">Number of results to retrieve (if greater than QueryScanResults.Length then all available will be returned)</param>
        /// <param name="chunkSize"></param>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void GetQueriesAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Changes the selection status of the passed names
        /// </summary>
        /// <param name="namesJson">Query names to change (JSON serialized string array)</param>
        /// <param name="select">Selection state to set (true to select, false to unselect)</param>
        void ChangeSelections(string namesJson, bool select);

        /// <summary>
        /// Returns true if the embedding was completed without errors
        /// </summary>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        /// <returns></returns>
        void EmbedQueriesAsync(string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Dispose the queries object
        /// </summary>
        void Dispose();
    }
}
