/*
 * Wraps product query results for COM callers and builds key group adapters for the column and row
 * groups, which share the provider's ExcelModel and Browser. Transform and export parse their JSON
 * arguments inside a lambda handed to AsyncUtilities.InvokeAsync, together with the browser, the
 * callback id and the done and error method names. Transform yields a fresh adapter around the
 * transformed results. Export yields an export results adapter. Disposal releases the row groups,
 * then the column groups, then the base.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Represents the results obtained from a query in Excel.
    /// </summary>
    [ComVisible(true)]
    [Guid("CD37DCC2-6C82-4615-8E9C-5711CE15985D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelProductQueryResultsAdapter))]
    public class ExcelProductQueryResultsAdapter : ProductQueryResultsAdapter, IExcelProductQueryResultsAdapter
    {
        /// <summary>
        /// Creates a new ExcelProductQueryResultsAdapter.
        /// </summary>
        public ExcelProductQueryResultsAdapter(IProductQueryResults results, ExcelProductQueryProvider queryProvider, IRemoteHost remoteHost = null)
            : base(results, queryProvider, remoteHost)
        {
            ColumnKeyGroups = new ExportableKeyGroupCollectionAdapter(results.ColumnKeyGroups, queryProvider.ExcelModel, queryProvider.Browser);
            RowKeyGroups = new ExportableKeyGroupCollectionAdapter(results.RowKeyGroups, queryProvider.ExcelModel, queryProvider.Browser);
        }

        #region ColumnRowKeys
        public IExportableKeyGroupCollectionAdapter ColumnKeyGroups { get; protected set; }
        public IExportableKeyGroupCollectionAdapter RowKeyGroups { get; protected set; }
        #endregion
        /// <summary>
        /// The cast throws InvalidCastException when the wrapped results are not
        /// ExcelProductQueryResults, and both Transform and Export depend on it.
        /// </summary>
        private ExcelProductQueryResults ExcelResults => (ExcelProductQueryResults)results;

        #region Transform
        public void TransformAsync(string columnKeysJson, string rowKeysJson, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(queryProvider.Browser, callbackId, doneMethod, errorMethod,
                () =>
                {
                    // Parsing happens inside the lambda, so malformed JSON fails within the work
                    // given to InvokeAsync rather than in the calling method.
                    var columnKeys = columnKeysJson.ParseJson<int[]>();
                    var rowKeys = rowKeysJson.ParseJson<int[]>();
                    // The new adapter gets no remote host, so it takes the constructor's default
                    // of null whatever this adapter was given.
                    return new ExcelProductQueryResultsAdapter(ExcelResults.Transform(columnKeys, rowKeys), (ExcelProductQueryProvider)queryProvider);
                });
        }
        #endregion
        #region Export
        public void ExportAsync(string optionsJson, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(queryProvider.Browser, callbackId, doneMethod, errorMethod,
                    () =>
                    {
                        try
                        {
                            // The options JSON is deserialized as ResultExportOptions before
                            // ExcelResults.Export runs.
                            return new OfficeDocumentExportResultsAdapter(ExcelResults.Export(optionsJson.ParseJson<ResultExportOptions>()));
                        }
                        catch (Exception)
                        {
                            throw;
                        }

                    });
        }
        #endregion

        public override void DisposeManaged()
        {
            // Each group is disposed in its own try block, so a failure on the row groups is
            // passed to HandleException and does not stop the column groups or base.DisposeManaged
            // from running.
            try
            {
                (RowKeyGroups as IDisposable)?.Dispose();
                RowKeyGroups = null;
            }
            catch (Exception e)
            {
                e.HandleException();
            }
            try
            {
                (ColumnKeyGroups as IDisposable)?.Dispose();
                ColumnKeyGroups = null;
            }
            catch (Exception e)
            {
                e.HandleException();
            }
            base.DisposeManaged();
        }
        /// <summary>
        /// This explicit implementation forwards to the base method, so the COM default interface
        /// exposes the summary statistics call without this class declaring its own public one.
        /// </summary>
        void IExcelProductQueryResultsAdapter.GetSummaryStatisticsAsync(int chunkSize, string callbackId, string doneMethod, string errorMethod)
             => base.GetSummaryStatisticsAsync(chunkSize, callbackId, doneMethod, errorMethod);


    }
}
