using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Access to queries in a workbook
    /// </summary>
    [ComVisible(true)]
    [Guid("bbcb79ff-7c63-4ac1-b287-889f9991ecff")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentEmbeddedQueryProviderAdapter {
        /// <summary>
        /// Number of queries defined in the document
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the names of all queries defined in the workbook
        /// </summary>
        /// <param name="start">Start index to index retrieval at</param>
        /// <param name="count">Count of items to retrieve</param>
        /// <param name="chunkSize"></param>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        /// <returns></returns>
        void GetNamesAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Gets the query text as JSON (per parsing rules for LanbeLio)
        /// </summary>
        /// <param name="name">Name of query to load</param>
        /// <param name="chunkSize"></param>
        /// <param name="callbackId"></param>
        /// <param name="doneMethod"></param>
        /// <param name="errorMethod"></param>
        void LoadQueryAsync(string name, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Disposes query provider
        /// </summary>
        void Dispose();
    }
}
