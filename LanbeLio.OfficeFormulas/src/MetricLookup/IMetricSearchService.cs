/*
 * Searches metrics in three modes. Fuzzy search returns up to 50 results by default, literal
 * search can add wildcards before and after the text, and strict search matches one item property.
 * A task is exposed so callers can await setup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanbeLio.OfficeFormulas.MetricLookup
{
    public interface IMetricSearchService
    {
        Task InitializationTask { get; }
        List<MetricSearchItem> GetSearchResultsFuzzy( string searchText, int maxResults = 50 );
        List<MetricSearchItem> GetSearchResultsLiteral( string searchText, int maxResults, bool wildcardPrefix, bool wildcardSuffix );
        List<MetricSearchItem> GetSearchResultsStrict( string searchText, MetricSearchItem.Property property, int maxResults );
        void PrePopulateParents(IEnumerable<MetricSearchItem> items);
    }
}
