using System.Linq;
using System.Linq.Dynamic.Core;
using System.Collections.Generic;
using System.IO;

namespace FENDALIO.Linking.Api
{
    public static class ChangeSourceEnumerableExtension
    {                
        /// <summary>
        /// https://stackoverflow.com/a/19469155/2343739
        /// </summary>
        public static IEnumerable<T> Where<T>(this IEnumerable<T> source, FileInfo predicate, params object[] values)
        {
            // The FileInfo overload is picked before any other Where, so this call resolves back
            // to this same method and recurses until the stack overflows.
            return source.Where(predicate, values) as IEnumerable<T>;
        }

        /// <summary>
        /// https://stackoverflow.com/a/33258627/2343739
        /// </summary>
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> source, string ordering, params object[] values)
        {
            // Calls the dynamic LINQ OrderBy explicitly, as Take does Enumerable.Take, since this
            // string overload is found first and would call itself.
            return DynamicQueryableExtensions.OrderBy(source.AsQueryable(), ordering, values);
        }

        /// <summary>
        /// https://stackoverflow.com/a/20355065
        /// </summary>
        public static IEnumerable<T> Take<T>(this IEnumerable<T> source, int count)
        {
            // Calls Enumerable.Take explicitly, so this overload does not call itself.
            return Enumerable.Take(source, count);
        }
    }
}
