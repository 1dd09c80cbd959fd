/*
 * Parses a property list such as "a,b(c;d(e))" into a tree keyed by property name, recursing into
 * each parenthesized part. A leaf maps to null, so that text yields a → null and b → {c → null, d
 * → {e → null}}. Text that fails the pattern, including an empty string, throws
 * InvalidOperationException.
 */
namespace WELRINIX.Services.Common.Client.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class NestedPropertyTree : Dictionary<string, NestedPropertyTree>
    {
        private static readonly Regex regex = new Regex(string.Format(CultureInfo.InvariantCulture, "(?n)^{0}([,;]{0})*$", @"(?<Property>\w+)(?<Nested>((?<Open>\()|(?<Close-Open>\))|(?>[^\(\)]+))*?)(?(Open)(?!))"), RegexOptions.Compiled);

        public static NestedPropertyTree Parse(string text)
        {
            var m = regex.Match(text);
            if (!m.Success)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Invalid text {0} supplied to NestedPropertyTree", text));
            }

            var nestedPropertyTree = new NestedPropertyTree();
            var properties = m.Groups["Property"].Captures.Cast<Capture>();
            var nested = m.Groups["Nested"].Captures.Cast<Capture>();
            foreach (var x in properties.Zip(nested, (p, n) => Tuple.Create(p, n)))
            {
                var propertyName = x.Item1.Value;
                var nestedText = x.Item2.Value;

                if (!string.IsNullOrEmpty(nestedText))
                {
                    // The Nested capture keeps its outer parentheses, so "(c;d(e))" is cut to
                    // "c;d(e)" before the recursive parse. "()" leaves an empty string, which
                    // fails the pattern and throws.
                    var nestedTree = Parse(nestedText.Substring(1, nestedText.Length - 2));
                    // Dictionary.Add throws on a name repeated at the same level.
                    nestedPropertyTree.Add(propertyName, nestedTree);
                }
                else
                {
                    nestedPropertyTree.Add(propertyName, null);
                }
            }

            return nestedPropertyTree;
        }
    }
}
