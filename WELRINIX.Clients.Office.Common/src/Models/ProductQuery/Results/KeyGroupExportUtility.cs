/*
 * Turns a key group into an export value by expanding the braces template of the first passing
 * predicate in FormatOptions, and maps alignment text to HAlign. Placeholders are {n} for export
 * key n, {c} for the caption and {f} for the field identifier.
 */
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    public static class KeyGroupExportUtility
    {
        /// <summary>
        /// Matches the text inside each pair of braces without the braces themselves: in "{c}
        /// ({0})" it finds "c" at index 1 and "0" at index 6.
        /// </summary>
        private static readonly Regex RegExComponent = new Regex(@"(?<=\{)[^}]*(?=\})", RegexOptions.Compiled);
        public static HAlign GetHorizontalAlignment(FormatOptions options)
        {
            // Comparison ignores case, and any text other than left, center or right gives
            // General.
            switch (options.Alignment.ToLowerInvariant())
            {
                case "left":
                    return HAlign.Left;
                case "center":
                    return HAlign.Center;
                case "right":
                    return HAlign.Right;
                default:
                    return HAlign.General;
            }
        }

        public static object GetExportData(FormatOptions options, KeyGroup keyGroup)
        {
            foreach (var formatPredicate in options.Formats)
            {
                string testValue = formatPredicate.TestValue != null ? RunFormat(formatPredicate.TestValue, keyGroup) : " ";

                // Predicates are tried in order and the first that passes decides, else null is
                // returned; with no Regex a predicate passes on a non-empty test value, and a
                // missing TestValue becomes a single space, so such a predicate always passes.
                if (string.IsNullOrEmpty(formatPredicate.Regex))
                {
                    if (!string.IsNullOrEmpty(testValue))
                    {
                        return RunFormat(formatPredicate.Format, keyGroup);
                    }
                }
                else
                {
                    var expression = new Regex(formatPredicate.Regex);
                    if (expression.IsMatch(testValue))
                    {
                        return RunFormat(formatPredicate.Format, keyGroup);
                    }
                }
            }

            return null;
        }

        private static string RunFormat(string format, KeyGroup keyGroup)
        {
            int index = 0;
            StringBuilder builder = new StringBuilder();
            bool isFormula = format.StartsWith("=");
            int quoteCount = 0;

            foreach (var match in RegExComponent.Matches(format).Cast<Match>())
            {
                // i is the opening brace and index the first character after the previous closing
                // brace, and the text between them is copied. Example: "{c} ({0})" with caption
                // "Sales" and key 0 "42" gives "Sales (42)".
                int i = match.Index - 1;

                if (i - index > 0)
                {
                    string text = format.Substring(index, i - index);
                    if (isFormula)
                    {
                        // In a formula, an even count of quotes copied so far means the
                        // placeholder lies outside a string literal.
                        quoteCount += text.Count(c => c == '\"');
                    }
                    builder.Append(format.Substring(index, i - index));
                }

                long value;
                if (long.TryParse(match.Value, out value))
                {
                    if (value < keyGroup.ExportKeys.Length)
                    {
                        // There, a non-numeric string key is quoted: "=LEN({0})" with "abc" gives
                        // =LEN("abc") but with "12" gives =LEN(12).
                        if (isFormula && quoteCount % 2 == 0 && IsString(keyGroup.ExportKeys[value]))
                        {
                            builder.AppendFormat("\"{0}\"", keyGroup.ExportKeys[value]);
                        }
                        else
                        {
                            builder.Append(keyGroup.ExportKeys[value]);
                        }
                    }
                }
                else
                {
                    string strValue = match.Value.ToLowerInvariant();
                    // Other names add nothing, so an unknown placeholder vanishes with its braces.
                    switch (strValue)
                    {
                        case "c":
                            builder.Append(keyGroup.Caption);
                            break;
                        case "f":
                            if (keyGroup.FieldIdentifier != null)
                            {
                                builder.Append(keyGroup.FieldIdentifier);
                            }
                            break;
                    }
                }
                index = match.Index + match.Length + 1;
            }

            if (format.Length - index > 0)
            {
                builder.Append(format.Substring(index, format.Length - index));
            }

            return builder.ToString();
        }

        /// <summary>
        /// "12" is not a string here but "12.5" is, since only long parsing is tried.
        /// </summary>
        private static bool IsString(object obj)
        {
            var str = obj as string;

            long num;

            return str != null && !long.TryParse(str, out num);
        }
    }
}
