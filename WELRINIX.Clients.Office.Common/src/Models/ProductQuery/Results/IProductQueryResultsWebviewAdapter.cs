namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    /// <summary>
    /// Adapter interface for a Product Query Results.
    /// </summary>
    public interface IProductQueryResultsWebviewAdapter : IProductQueryResultsAdapter
    {
        /// <summary>
        /// Array of field metadata headers.
        /// </summary>
        /// <returns>JSON string of field headers.</returns>
        string GetHeaders();

        /// <summary>
        /// Gets a list of rows for a count starting at a specified index.
        /// </summary>
        /// <param name="start">Index of the first row to return.</param>
        /// <param name="count">Count of rows to return.</param>
        /// <returns>JSON string of the array of dictionaries of properties mapped to column indexes for each row.</returns>
        string GetRows(int start, int count);

        /// <summary>
        /// Applies sorting to the results.
        /// </summary>
        /// <param name="sortComponentsJson">JSON string representing array of sort components to apply.</param>
        /// <param name="sortRows">Indicates whether to sort the rows or the columns.</param>
        void Sort(string sortComponentsJson, bool sortRows);
    }
}
