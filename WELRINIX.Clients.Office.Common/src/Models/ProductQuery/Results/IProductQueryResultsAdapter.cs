namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    using System;

    /// <summary>
    /// Adapter interface for a Product Query Results.
    /// </summary>
    public interface IProductQueryResultsAdapter: IDisposable
    {
        /// <summary>
        /// Call to release the database collections
        /// </summary>
        new void Dispose();

        /// <summary>
        /// Gets the count of rows in the results.
        /// </summary>
        int RowCount { get; }

        /// <summary>
        /// Gets the count of selected rows in the results.
        /// </summary>
        int SelectedRowCount { get; }

        /// <summary>
        /// Gets the count of columns in the results.
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the key perspective for the query.
        /// </summary>
        string KeyPerspective { get; }

        /// <summary>
        /// Gets a collection of extension properties.
        /// </summary>
        string ExtensionProperties { get; }

        /// <summary>
        /// Gets a JSON string containing the last row or column sort components. 
        /// </summary>
        /// <param name="sortRows">Indicates whether to get sort components for the rows or the columns.</param>
        /// <returns>JSON string containing sort components.</returns>
        string GetLastSortComponents(bool sortRows);

        /// <summary>
        /// Gets the array of field metadata headers.
        /// </summary>
        /// <param name="chunkSize">Size of response page</param>
        /// <param name="callbackId">Optional id to pass to callback to manage response</param>
        /// <param name="doneMethod">Callback on completion, will be identified using 'method:' prefix</param>
        /// <param name="errorMethod">Callback on error, will be identified using 'method:' prefix</param>
        void GetHeadersAsync(int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Gets a list of rows for a count starting at a specified index.
        /// </summary>
        /// <param name="start">Index of the first row to return.</param>
        /// <param name="count">Count of rows to return.</param>
        /// <param name="chunkSize">Size of response page</param>
        /// <param name="callbackId">Optional id to pass to callback to manage response</param>
        /// <param name="doneMethod">Callback on completion, will be identified using 'method:' prefix</param>
        /// <param name="errorMethod">Callback on error, will be identified using 'method:' prefix</param>
        void GetRowsAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Applies sorting to the results.
        /// </summary>
        /// <param name="sortComponentsJson">JSON string representing array of sort components to apply.</param>
        /// <param name="sortRows">Indicates whether to sort the rows or the columns.</param>
        /// <param name="callbackId">Optional id to pass to callback to manage response</param>
        /// <param name="doneMethod">Callback on completion, will be identified using 'method:' prefix</param>
        /// <param name="errorMethod">Callback on error, will be identified using 'method:' prefix</param>
        void SortAsync(string sortComponentsJson, bool sortRows, string callbackId, string doneMethod, string errorMethod);   
    }
}
