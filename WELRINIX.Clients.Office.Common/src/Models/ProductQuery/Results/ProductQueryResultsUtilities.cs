/*
 * Converts between an index and its "k"-prefixed key with invariant formatting: 3 gives "k3", and
 * "k3" gives 3.
 */
using System.Globalization;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    public static class ProductQueryResultsUtilities
    {
        public static string KeyFromIndex(int index) { return string.Format(CultureInfo.InvariantCulture, "k{0}", index); }

        public static int IndexFromKey(string key) { return int.Parse(key.Substring(1)); }
    }
}
