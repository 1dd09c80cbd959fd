/*
 * Exposes an IProductQueryResults to the browser view through asynchronous calls. Each call passes
 * a callback id and the names of a done method and an error method to AsyncUtilities.InvokeAsync,
 * and its work serializes part of the results to JSON and sends it to queryProvider.Browser in
 * pieces of chunkSize through ViewUtilities.TransferContent. The constructor gives the adapter a
 * new Id and registers it with the provider, and DisposeManaged unregisters it by that Id.
 * GetRowsAsync and DisposeManaged share syncObject, and SortAsync keeps the last applied sort JSON
 * for each direction.
 */
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Properties;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    /// <summary>
    /// Serves results to the browser view as chunked JSON through callback names, and remembers the
    /// last sort in each direction.
    /// </summary>
    public abstract class ProductQueryResultsAdapter : Disposable, IProductQueryResultsAdapter, IDisposable
    {
        /// <summary>
        /// Set to null in DisposeManaged. Only GetRowsAsync checks it for null, so other members
        /// read it as it stands.
        /// </summary>
        protected IProductQueryResults results;
        protected readonly object syncObject = new object();
        /// <summary>
        /// Keyed by the sortRows flag: true holds the last row-sort JSON and false the other
        /// direction.
        /// </summary>
        protected readonly Dictionary<bool, string> lastSortComponentsJson;
        /// <summary>
        /// Optional. When null, DisposeManaged skips disposing a remote host.
        /// </summary>
        private readonly IRemoteHost remoteHost;

        protected readonly ProductQueryProvider queryProvider;

        public Guid Id { get; private set; }

        protected ProductQueryResultsAdapter(IProductQueryResults results, 
                                             ProductQueryProvider queryProvider, 
                                             IRemoteHost remoteHost = null)
        {
            this.results = results;
            this.queryProvider = queryProvider;
            this.remoteHost = remoteHost;
            // A new Guid for each adapter, which DisposeManaged passes to
            // UnregisterResultsAdapter.
            Id = Guid.NewGuid();
            queryProvider.RegisterResultsAdapter(this);
            // Starts both directions at "[]" so that a request for an empty sort is skipped.
            lastSortComponentsJson = new Dictionary<bool, string> { { true, "[]" }, { false, "[]" } };
        }

        public IProductQueryResults Results
        {
            get { return results; }
        }

        public string KeyPerspective
        {
            get { return results.KeyPerspective; }
        }

        public string ExtensionProperties
        {
            // Serialized again on every read, so each read reflects the current dictionary.
            get { return results.ExtensionProperties.ToJson(true, false); }
        }

        public void GetSummaryStatisticsAsync(int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            // Serialization runs inside the delegate, so it reads SummaryStatistics as they are
            // when the work runs, not when the call is made.
            AsyncUtilities.InvokeAsync(queryProvider.Browser, callbackId, doneMethod, errorMethod, () => 
                ViewUtilities.TransferContent(queryProvider.Browser, chunkSize, callbackId, results.SummaryStatistics.ToJson(true, false)));
        }

        public void GetHeadersAsync(int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(queryProvider.Browser, callbackId, doneMethod, errorMethod, () =>
                ViewUtilities.TransferContent(queryProvider.Browser, chunkSize, callbackId, results.Headers.ToJson(true, false)));
        }

        public void GetRowsAsync(int start, int count, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(queryProvider.Browser, callbackId, doneMethod, errorMethod, () =>
            {
                // Takes the same lock as DisposeManaged, so rows are never read while the results
                // are being torn down.
                lock (syncObject)
                {
                    if (results == null)
                    {
                        var exception = new ObjectDisposedException("results");
                        exception.Data.Add("SuppressAssertion", true);
                        exception.Data.Add("SuppressReport", true);
                        throw exception;
                    }

                    // GetRows takes count row groups from position start in the current order of
                    // the row key groups, so the rows returned follow the last sort.
                    var rows = results.GetRows(start, count);
                    return ViewUtilities.TransferContent(queryProvider.Browser, chunkSize, callbackId, rows.ToJson(true, false));
                }
            });
        }

        public int ColumnCount
        {
            get { return results.ColumnCount; }
        }

        public int RowCount
        {
            get { return results.RowCount; }
        }

        public int SelectedRowCount
        {
            get { return results.SelectedRowCount; }
        }

        public string GetLastSortComponents(bool sortRows)
        {
            // Returns "[]" for a direction until a sort in that direction succeeds.
            return lastSortComponentsJson[sortRows];
        }

        public void SortAsync(string sortComponentsJson, bool sortRows, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(queryProvider.Browser, callbackId, doneMethod, errorMethod, () =>
            {
                // Sorts only when the JSON text differs. The comparison is on the exact string, so
                // the same sort written differently sorts again.
                if (lastSortComponentsJson[sortRows] != sortComponentsJson)
                {
                    // Invalid JSON throws here, before Sort runs, so the recorded JSON for that
                    // direction stays as it was.
                    var sortComponents = JsonConvert.DeserializeObject<SortComponent[]>(sortComponentsJson);
                    results.Sort(sortComponents, sortRows);
                    // Recorded only after Sort succeeds, so a failed sort is tried again on the
                    // next request.
                    lastSortComponentsJson[sortRows] = sortComponentsJson;
                }

                // The delegate has no data to send, so it returns true once the sort is done or
                // skipped.
                return true;
            });
        }

        public override void DisposeManaged()
        {
            // Unregisters first, so the provider no longer hands this adapter out.
            queryProvider.UnregisterResultsAdapter(Id);

            lock (syncObject)
            {
                if (results != null)
                {
                    try
                    {
                        results.Dispose();
                    }
                    catch (Exception exception)
                    {
                        // Errors are handled here and not thrown, so the remote host is still
                        // disposed.
                        exception.HandleException(false, false);
                    }

                    try
                    {
                        results.Dispose();
                    }
                    catch (Exception exception)
                    {
                        exception.HandleException(false, false);
                    }

                    // After this, a GetRowsAsync call finds null and throws
                    // ObjectDisposedException with the suppress flags set.
                    results = null;
                }
            }

            if (remoteHost != null)
            {
                try
                {
                    // Disposed outside the lock, after the results are released.
                    remoteHost.Dispose();
                }
                catch (Exception exception)
                {
                    exception.HandleException(false, false);
                }
            }

            // Memory is compacted only when RemoteHost.IsEnabled is false, which is the same check
            // that ProductQueryResults.DisposeManaged makes.
            if (!RemoteHost.IsEnabled)
            {
                CommonUtilities.CompactMemory();
            }
        }
    }
}
