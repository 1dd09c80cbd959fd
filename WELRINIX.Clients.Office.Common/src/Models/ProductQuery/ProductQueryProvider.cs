/*
 * Base class for product query providers that keeps the Office, host and browser objects and a
 * registry of results adapters keyed by their Id. Adapters are registered and unregistered under a
 * lock on the dictionary. On dispose every adapter still registered is disposed and the registry
 * is emptied. Subclasses supply the asynchronous simple request execution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELRINIX.Services.Common.Client;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Dispose;
using ProductQueryClient = WELRINIX.Clients.Office.Common.Proxies.ProductQueryServiceClient;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery
{
    public abstract class ProductQueryProvider : Disposable, IProductQueryProvider
    {
        private readonly Dictionary<Guid, ProductQueryResultsAdapter> resultsAdapters;
        public OfficeModel OfficeModel { get; private set; }
        public HostModel HostModel { get; private set; }
        public IBrowser Browser { get; private set; }

        protected ProductQueryProvider(OfficeModel officeModel, HostModel hostModel, IBrowser browser)
        {
            this.OfficeModel = officeModel;
            this.HostModel = hostModel;
            this.Browser = browser;
            this.resultsAdapters = new Dictionary<Guid, ProductQueryResultsAdapter>();
        }

        public void RegisterResultsAdapter(ProductQueryResultsAdapter resultsAdapter)
        {
            lock (resultsAdapters)
            {
                // The indexer replaces any adapter already registered with the same Id instead of
                // throwing on a duplicate.
                resultsAdapters[resultsAdapter.Id] = resultsAdapter;
            }
        }

        public void UnregisterResultsAdapter(Guid resultsAdapterId)
        {
            lock (resultsAdapters)
            {
                resultsAdapters.Remove(resultsAdapterId);
            }
        }

        public override void DisposeManaged()
        {
            // Looping over a snapshot lets the dictionary change during an adapter's Dispose
            // without breaking the enumeration.
            foreach (ProductQueryResultsAdapter resultsAdapter in resultsAdapters.Values.ToArray())
            {
                resultsAdapter.Dispose();
            }

            resultsAdapters.Clear();
        }

        /// <summary>
        /// Completion is reported by naming callback methods through callbackId, doneMethod and
        /// errorMethod rather than by a return value.
        /// </summary>
        public abstract void ExecuteSimpleRequestAsync(string requestJson, string callbackId, string doneMethod, string errorMethod);
    }
}
