/*
 * Answers metric searches against the shared cache from MetricSearchDataManager.Default. Every
 * query first calls the blocking GetMetricSearchData, so a query made before the build finishes
 * waits for it. Fuzzy, literal-wildcard and strict single-property searches map onto the cache's
 * SearchItems and QueryItems. PrePopulateParents then fills in folder parents for returned items
 * in one batch lookup.
 */
using LanbeLio.OfficeFormulas.MetricLookup;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class MetricSearchService : IMetricSearchService
    {
        public List<MetricSearchItem> GetSearchResultsFuzzy(string searchText, int maxResults = 50)
        {
            var searchCache = MetricSearchDataManager.Default.GetMetricSearchData();
            var searchItems = searchCache.SearchItems<MetricSearchItem>(searchText, maxResults);
            return searchItems.ToList();
        }

        public List<MetricSearchItem> GetSearchResultsLiteral(string searchText, int maxResults, bool wildcardPrefix, bool wildcardSuffix)
        {
            var searchCache = MetricSearchDataManager.Default.GetMetricSearchData();
            var searchItems = searchCache.QueryItems<MetricSearchItem>(searchText, maxResults, wildcardPrefix: wildcardPrefix, wildcardSuffix: wildcardSuffix);
            return searchItems.ToList();
        }

        public List<MetricSearchItem> GetSearchResultsStrict(string searchText, MetricSearchItem.Property property, int maxResults)
        {
            var searchCache = MetricSearchDataManager.Default.GetMetricSearchData();
            // Strict matching is limited to one field, named by the property enum value's name.
            var searchItems = searchCache.QueryItems<MetricSearchItem>(searchText, maxResults, strict: true, propertyNames: new[] { property.ToString() });
            return searchItems.ToList();
        }

        public void PrePopulateParents(IEnumerable<MetricSearchItem> items)
        {
            // An empty input returns at once without touching the cache.
            if (items.Any())
            {
                IEnumerable<int> parentIds = items.Select(i => i.ParentItemId);
                // All parent folders are fetched in one call and keyed by ItemId. Each item's
                // ParentItemId must then be among them, or the indexer below throws.
                var parents = MetricSearchDataManager.Default.GetMetricSearchData().GetItemsById<FolderSearchItem>(parentIds).ToDictionary(f => f.ItemId);
                foreach (var mi in items)
                {
                    mi.Parent = parents[mi.ParentItemId];
                }
            }
        }

        private Task _initializationTask = null;

        public Task InitializationTask
        {
            get
            {
                if (_initializationTask == null)
                {
                    // The manager's task is captured on the first read and returned unchanged on
                    // later reads, even after the manager is invalidated.
                    _initializationTask = MetricSearchDataManager.Default.AsyncEnsureMetricSearchData();
                }
                return _initializationTask;
            }
        }
    }
}
