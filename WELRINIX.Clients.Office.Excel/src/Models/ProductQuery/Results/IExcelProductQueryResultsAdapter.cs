using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// COM-visible dual interface exposing query results to script in the embedded page. Its GUID
    /// identifies the interface to COM clients, so changing it, or reordering or removing members,
    /// breaks callers bound to the old layout; add new members only at the end. The long-running
    /// calls take a callback id plus the names of done and error methods on the page's window
    /// object rather than returning a value: the result arrives later through that named function,
    /// correlated by the callback id. Where a chunk size is taken, it is the size in bytes of each
    /// piece the return value is split into, so the page receives large results in several calls
    /// and must reassemble them by callback id. Sort and transform inputs, and export options,
    /// cross the boundary as JSON strings, so their shape is a contract with the page script rather
    /// than with the compiler. Dispose must not run while the grid built on these results is still
    /// shown; the page should replace the grid first.
    /// </summary>
    [ComVisible(true), Guid("EB8DF877-48CB-47B4-8BD0-653227AC96BE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    interface IExcelProductQueryResultsAdapter
    {
        /// <summary>
        /// Gets the number of rows in the result grid.
        /// </summary>
        int RowCount { get; }

        /// <summary>
        /// Gets the number of rows currently selected.
        /// </summary>
        int SelectedRowCount { get; }

        /// <summary>
        /// Gets the number of columns in the result grid.
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the key perspective of the result grid.
        /// </summary>
        string KeyPerspective { get; }

        /// <summary>
        /// Gets the optional extension property context values.
        /// </summary>
        string ExtensionProperties { get; }

        /// <summary>
        /// Gets the most recently applied sort components.
        /// </summary>
        /// <param name="sortRows">True to get sort components for the rows; false to get sort components for the columns.</param>
        string GetLastSortComponents(bool sortRows);

        /// <summary>
        /// Gets the collection of column key groups.
        /// </summary>
        IExportableKeyGroupCollectionAdapter ColumnKeyGroups { get; }

        /// <summary>
        /// Gets the collection of row key groups.
        /// </summary>
        IExportableKeyGroupCollectionAdapter RowKeyGroups { get; }


        /// <summary>
        /// Retrieves the headers of the result.
        /// </summary>
        /// <param name="chunkSize">The method return value chunk size, in bytes.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void GetHeadersAsync(int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Retrieves the summary statistics for the result.
        /// </summary>
        /// <param name="chunkSize">The method return value chunk size, in bytes.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void GetSummaryStatisticsAsync(int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Retrieves a range of rows based on row and column specifications.
        /// </summary>
        /// <param name="start">The index of the first row to retrieve.</param>
        /// <param name="count">The number of rows to retrieve.</param>
        /// <param name="chunkSize">The method return value chunk size, in bytes.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void GetRowsAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Sort the result grid based on a set of sort components.
        /// </summary>
        /// <param name="sortComponentsJson">The key and direction to use in the sorting operation.</param>
        /// <param name="sortRows">True to sort the rows; false to sort the columns.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void SortAsync(string sortComponentsJson, bool sortRows, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Transform the contents of the result grid based on a row and column specification.
        /// </summary>
        /// <param name="rowKeysJson">The row keys to transform in the result.</param>
        /// <param name="columnKeysJson">The column keys to transform in the result.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void TransformAsync(string rowKeysJson, string columnKeysJson, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Exports the current results.
        /// </summary>
        /// <param name="optionsJson">The serialized export options.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void ExportAsync(string optionsJson, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Disposes the current results.
        /// </summary>
        /// <remarks>
        /// The results object must not be disposed of until the associated datagrid is replaced.
        /// </remarks>
        void Dispose();
    }
}
