namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    using WELRINIX.Services.Common.Client.DataContract;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for a Product Query Results object.
    /// </summary>
    public interface IProductQueryResults : IDisposable
    {
        /// <summary>
        /// Gets the key perspective for the query.
        /// </summary>
        string KeyPerspective { get; }

        /// <summary>
        /// Gets a collection of extension properties.
        /// </summary>
        IDictionary<string, ICollection<string>> ExtensionProperties { get; }

        /// <summary>
        /// Gets the summary statistics for the results.
        /// </summary>
        object[][] SummaryStatistics { get; }

        /// <summary>
        /// Gets the array of field metadata headers.
        /// </summary>
        FieldInformation[] Headers { get; }

        /// <summary>
        /// Gets the column key groups object.
        /// </summary>
        IKeyGroupCollection ColumnKeyGroups { get; }

        /// <summary>
        /// Gets the row key groups object.
        /// </summary>
        IKeyGroupCollection RowKeyGroups { get; }

        /// <summary>
        /// Gets the count of columns in the results.
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the count of rows in the results.
        /// </summary>
        int RowCount { get; }

        /// <summary>
        /// Gets the count of selected rows in the results.
        /// </summary>
        int SelectedRowCount { get; }

        /// <summary>
        /// Gets a list of rows for a count starting at a specified index.
        /// </summary>
        /// <param name="start">Index of the first row to return.</param>
        /// <param name="count">Count of rows to return.</param>
        /// <returns>Array of dictionaries of properties mapped to column indexes for each row.</returns>
        Dictionary<string, object>[] GetRows(int start, int count);

        /// <summary>
        /// Applies sorting to the results.
        /// </summary>
        /// <param name="sortComponents">Array of sort components to apply.</param>
        /// <param name="sortRows">Indicates whether to sort the rows or the columns.</param>
        void Sort(SortComponent[] sortComponents, bool sortRows = true);

        /// <summary>
        /// Adds a row to the results.
        /// </summary>
        /// <param name="rowIndex">Index for the new row.</param>
        /// <param name="row">Dictionary of column indexes mapped to values for the new row.</param>
        /// <param name="internStrings">Indicates whether values that are strings should be interned.</param>
        void AddRow(int rowIndex, object[] row, bool internStrings = false);

        /// <summary>
        /// Manually create any indexes that are being used for this query.
        /// </summary>
        void CreateIndexes();
    }
}
