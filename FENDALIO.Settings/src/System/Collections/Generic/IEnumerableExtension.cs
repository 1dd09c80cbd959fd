/*
 * Joins strings with a separator, so {"a","b","c"} with ", " gives "a, b, c". An empty sequence
 * gives "" and a null sequence throws. The sequence may be enumerated up to three times, and null
 * items add nothing.
 */
using System.Linq;
using System.Text;

namespace System.Collections.Generic
{
    /// <summary>
    /// This class is an extension on System.Collections.Generic.IEnumerable&lt;&gt;
    /// </summary>
    public static class IEnumerableExtension
    {
        public static string Join(this IEnumerable<string> ie, string separator)
        {
            if (ie == null)
            {
                throw new ArgumentNullException(nameof(ie));
            }
            var first = ie.FirstOrDefault();
            if (!ie.Any())
            {
                return "";
            }
            var sb = new StringBuilder(first);
            foreach (var s in ie.Skip(1))
            {
                sb.Append(separator).Append(s);
            }
            return sb.ToString();
        }
    }
}
