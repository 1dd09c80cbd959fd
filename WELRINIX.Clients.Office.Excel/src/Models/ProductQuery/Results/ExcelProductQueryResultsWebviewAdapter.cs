/*
 * Serves query results to a webview as JSON strings and builds webview adapters for the column and
 * row key groups. It does not inherit from a base adapter; instead it holds a
 * ProductQueryResultsWebviewAdapter, and sorting, row reads and ExcelResults go through that
 * object. Transform and export run synchronously and return new adapters. GetRows checks the
 * provider's results under syncObject, and DisposeManaged disposes the provider under the same
 * lock, so a row read and disposal do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IExcelProductQueryResultsWebviewAdapter))]
    public class ExcelProductQueryResultsWebviewAdapter : IExcelProductQueryResultsWebviewAdapter
    {
        /// <summary>
        /// Headers, counts, summary statistics and key ranges read this field directly, while
        /// GetRows and ExcelResults read provider.Results, which GetRows treats as possibly null.
        /// </summary>
        private IProductQueryResults results;
        /// <summary>
        /// This is the lock shared by GetRows and the provider disposal in DisposeManaged.
        /// </summary>
        protected readonly object syncObject;
        private ProductQueryResultsWebviewAdapter provider;
        private ExcelProductQueryProviderWebview queryProvider;

        #region Constructor
        public ExcelProductQueryResultsWebviewAdapter(IProductQueryResults results, ExcelProductQueryProviderWebview queryProvider, IRemoteHost remoteHost = null)
        {
            syncObject = new object();
            this.results = results;
            this.queryProvider = queryProvider;
            provider = new ProductQueryResultsWebviewAdapter(results, queryProvider, remoteHost);
            // Both casts throw if the results' key groups are not ExportableKeyGroupCollection
            // instances.
            ColumnKeyGroups = new ExportableKeyGroupCollectionWebviewAdapter((ExportableKeyGroupCollection)results.ColumnKeyGroups, queryProvider.ExcelModel, queryProvider.Browser);
            RowKeyGroups = new ExportableKeyGroupCollectionWebviewAdapter((ExportableKeyGroupCollection)results.RowKeyGroups, queryProvider.ExcelModel, queryProvider.Browser);
        }

        #endregion

        #region Properties
        public IExportableKeyGroupCollectionWebviewAdapter ColumnKeyGroups { get; protected set; }
        public IExportableKeyGroupCollectionWebviewAdapter RowKeyGroups { get; protected set; }
        public ExcelProductQueryResults ExcelResults => (ExcelProductQueryResults)provider.Results;
        public string Headers => JsonUtilities.ToJson(results.Headers);
        public string KeyPerspective => results.KeyPerspective;
        public string ExtensionProperties => JsonUtilities.ToJson(results.ExtensionProperties);
        public int ColumnCount => results.ColumnCount;
        public int RowCount => results.RowCount;
        public int SelectedRowCount => results.SelectedRowCount;
        #endregion

        /// <summary>
        /// ExtensionProperties is already a JSON string, so it appears as a string value inside
        /// this JSON. Headers and SummaryStatistics are serialized from their objects. The key
        /// index entries come from the webview key group adapters, so calling this after
        /// DisposeManaged has set them to null throws.
        /// </summary>
        public string GetProperties()
        {
            var properties = new Dictionary<string, object>
            {
                { "Headers", results.Headers },
                { "RowCount", RowCount },
                { "SelectedRowCount", SelectedRowCount },
                { "ColumnCount", ColumnCount },
                { "KeyPerspective", KeyPerspective },
                { "ExtensionProperties", ExtensionProperties },
                { "SummaryStatistics", results.SummaryStatistics },
                { "KeyRowIndexes", RowKeyGroups.KeyIndexes },
                { "KeyColumnIndexes", ColumnKeyGroups.KeyIndexes }
            };
            return JsonUtilities.ToJson(properties);
        }
        public string GetSummaryStatistics() => JsonUtilities.ToJson(results.SummaryStatistics);
        public string GetLastSortComponents(bool sortRows) => provider.GetLastSortComponents(sortRows);
        public void Sort(string sortComponentsJson, bool sortRows) => provider.Sort(sortComponentsJson, sortRows);
        /// <summary>
        /// When the provider's results are gone, the method throws ObjectDisposedException instead
        /// of serializing rows; otherwise it returns the requested row range as JSON.
        /// </summary>
        public string GetRows(int start, int count)
        {
            lock (syncObject)
            {
                if (provider.Results == null)
                {
                    ObjectDisposedException objectDisposedException = new ObjectDisposedException("results");
                    // These two Data entries, both set to true, travel with the exception to
                    // whatever catches it.
                    objectDisposedException.Data.Add("SuppressAssertion", true);
                    objectDisposedException.Data.Add("SuppressReport", true);
                    throw objectDisposedException;
                }
                return JsonUtilities.ToJson(provider.Results.GetRows(start, count));
            }
        }

        #region Transform
        public ExcelProductQueryResultsWebviewAdapter Transform(string columnKeysJson, string rowKeysJson)
        {
            var columnKeys = columnKeysJson.ParseJson<int[]>();
            var rowKeys = rowKeysJson.ParseJson<int[]>();
            // The transformed results come from provider.Results, and the new adapter gets no
            // remote host.
            return new ExcelProductQueryResultsWebviewAdapter(ExcelResults.Transform(columnKeys, rowKeys), queryProvider);
        }
        #endregion
        #region Export
        public OfficeDocumentExportResultsWebviewAdapter Export(string optionsJson)
        {
            try
            {
                return new OfficeDocumentExportResultsWebviewAdapter(ExcelResults.Export(optionsJson.ParseJson<ResultExportOptions>()));
            } catch (Exception)
            {
                throw;
            }

            
        }
        #endregion

        #region Column and Row Keys CoClasses
        /// <summary>
        /// The key group adapter does the export and also keeps the result in its own ExportResults
        /// property.
        /// </summary>
        public OfficeDocumentExportResultsWebviewAdapter ExportColumnKeys(string optionsJson)
        {
            var export = ColumnKeyGroups.Export(optionsJson);
            return export;
        }
        public OfficeDocumentExportResultsWebviewAdapter ExportRowKeys(string optionsJson)
        {
            var export = RowKeyGroups.Export(optionsJson);
            return export;
        }
        #endregion
        #region RowAndColumnKeys
        /// <summary>
        /// With no length, it takes the Count - index items from index to the end, as the webview
        /// collection's GetKeys does.
        /// </summary>
        public string GetColumnKeys(int index = 0, int? length = null)
        {
            // When no length is given, it runs from index to the end. For example, with 10 groups
            // and index 3, the length is 7 and GetRange(3, 7) returns the keys of groups 3 to 9.
            var keyGroups = (ExportableKeyGroupCollection)results.ColumnKeyGroups;
            length = length ?? keyGroups.Count - index;
            return JsonUtilities.ToJson(keyGroups.GetRange(index, (int)length).Select(g=> g.Keys).ToArray());

        }
        public string GetRowKeys(int index = 0, int? length = null)
        {
            var keyGroups = (ExportableKeyGroupCollection)results.RowKeyGroups;
            length = length ?? keyGroups.Count - index;
            return JsonUtilities.ToJson(keyGroups.GetRange(index, (int)length).Select(g => g.Keys).ToArray());
        }
        #endregion

        /// <summary>
        /// Disposal goes straight to DisposeManaged.
        /// </summary>
        public void Dispose()
        {
           DisposeManaged();
        }

        public void DisposeManaged()
        {
            // Rows, then columns, then the provider are released, each in its own try block, so
            // one failure is passed to HandleException and does not stop the others.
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
            try
            {
                // Taking the lock makes disposal wait for a GetRows call that is in progress. The
                // cast to object lets the "as IDisposable" test compile whatever the provider's
                // declared interfaces are.
                lock (syncObject)
                {
                    ((object)provider as IDisposable)?.Dispose();
                }
            }
            catch (Exception e)
            {
                e.HandleException();
            }
        }
    }
}
