using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Synchronous counterpart of the results adapter, reached through late binding only because it
    /// is IDispatch with no GUID. Script resolves members by name at call time, so renaming a
    /// member breaks the page silently at run time rather than at build time. Reads return JSON
    /// strings directly instead of calling back. Transform and export return concrete adapter
    /// classes, which script then uses as further IDispatch objects. For the key getters, a null
    /// length leaves the count to the implementation, and index defaults to zero. Dispose carries
    /// the same rule: do not dispose until the datagrid that uses these results has been replaced.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    interface IExcelProductQueryResultsWebviewAdapter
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
        /// Gets the collection of column key groups.
        /// </summary>
        IExportableKeyGroupCollectionWebviewAdapter ColumnKeyGroups { get; }

        /// <summary>
        /// Gets the collection of row key groups.
        /// </summary>
        IExportableKeyGroupCollectionWebviewAdapter RowKeyGroups { get; }

        /// <summary>
        /// Gets the most recently applied sort components.
        /// </summary>
        /// <param name="sortRows">True to get sort components for the rows; false to get sort components for the columns.</param>
        string GetLastSortComponents(bool sortRows);

        /// <summary>
        /// Gets the metadata of the result.
        /// </summary>
        string GetProperties();

        /// <summary>
        /// Retrieves a range of rows based on row and column specifications.
        /// </summary>
        /// <param name="start">The index of the first row to retrieve.</param>
        /// <param name="count">The number of rows to retrieve.</param>
        string GetRows(int start, int count);

        /// <summary>
        /// Retrieves the summary statistics for the result.
        /// </summary>
        string GetSummaryStatistics();

        /// <summary>
        /// Sort the result grid based on a set of sort components.
        /// </summary>
        /// <param name="sortComponentsJson">The key and direction to use in the sorting operation.</param>
        /// <param name="sortRows">True to sort the rows; false to sort the columns.</param>
        void Sort(string sortComponentsJson, bool sortRows);

        /// <summary>
        /// Transform the contents of the result grid based on a row and column specification.
        /// </summary>
        /// <param name="rowKeysJson">The row keys to transform in the result.</param>
        /// <param name="columnKeysJson">The column keys to transform in the result.</param>
        ExcelProductQueryResultsWebviewAdapter Transform(string rowKeysJson, string columnKeysJson);

        /// <summary>
        /// Exports the current results.
        /// </summary>
        /// <param name="optionsJson">The serialized export options.</param>
        OfficeDocumentExportResultsWebviewAdapter Export(string optionsJson);

        /// <summary>
        /// Exports the current column keys.
        /// </summary>
        /// <param name="optionsJson">The serialized export options.</param>
        OfficeDocumentExportResultsWebviewAdapter ExportColumnKeys(string optionsJson);

        /// <summary>
        /// Exports the current row keys.
        /// </summary>
        /// <param name="optionsJson">The serialized export options.</param>
        OfficeDocumentExportResultsWebviewAdapter ExportRowKeys(string optionsJson);

        /// <summary>
        /// Gets the serialized column keys.
        /// </summary>
        /// <param name="index">The index of the first key to retrieve.</param>
        /// <param name="length">The number of keys to retrieve.</param>
        string GetColumnKeys(int index = 0, int? length = null);

        /// <summary>
        /// Gets the serialized row keys.
        /// </summary>
        /// <param name="index">The index of the first key to retrieve.</param>
        /// <param name="length">The number of keys to retrieve.</param>
        string GetRowKeys(int index = 0, int? length = null);

        /// <summary>
        /// Disposes the current results.
        /// </summary>
        /// <remarks>
        /// The results object must not be disposed of until the associated datagrid is replaced.
        /// </remarks>
        void Dispose();
    }
}
