/*
 * Builds the cell text for a business-relationship field whose value is a list of rows, by turning
 * the header's display mask into a caption format and a detail format. Each row is wrapped on a
 * key column, sorted, grouped by that key, and formatted through getDisplayValue once for each
 * token in the mask. Consecutive entries with the same caption merge into one "caption
 * [detail;detail]" entry, and entries are joined by a blank line or by ";". A value that is not a
 * list of rows, or a field with no nested headers, is returned unchanged.
 */
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Services.Common.Client.DataContract;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    public class TransformBusinessRelationshipValues : BaseExcelProductQueryResultsTransformValues, IExcelProductQueryResultsTransformValues
    {
        private FieldInformation Header { get; set; }

        public TransformBusinessRelationshipValues(ExcelProductQueryResults excelProductQueryResults, FieldInformation header) : base(excelProductQueryResults)
        {
            Header = header;
        }

        public object TransformValue(KeyGroup rowKeyGroup, KeyGroup columnKeyGroup)
        {
            // These literal fragments are stripped from the detail text and from the final output,
            // so for example a "[]" left by an empty detail disappears. The separator between
            // entries defaults to a blank line.
            var RegExpLookBehind = "(:))";
            var RegExpLookBehind1 = "[]";
            var RegExpLookBehind2 = "(:)";
            var trimChars = new char[] { ';' };
            var captionSeparator = "\r\n\r\n";

            var value = GetResultValue(rowKeyGroup, columnKeyGroup);
            // A single non-array value becomes a one-element array, so the length check and the
            // first-element test below work the same way.
            var values = value.GetType().IsArray ? value as object[] : new object[] { value };
            if (values.Length == 0)
                return string.Empty;

            var sortData = new ObjectArrayWrapper[values.Length];
            List<string> masks = new List<string>();

            // Method overview. It divides the Header Mask into a main Caption and detail captions.
            // The captions and value are placed into a key value pair and sorted by the caption.
            var displayValue = new System.Text.StringBuilder();
            // Only a list whose first entry is itself an array of fields is formatted; otherwise
            // the raw value falls through to the return at the end.
            if (values[0].GetType().IsArray)
            {
                if (Header?.NestedHeaderInformation?.Length > 0)
                {
                    string RegExp = WELRINIX.Clients.Office.Excel.Resources.UserInterface.CrossDataSet_RegEx;
                    int numberIndex = 0;
                    if (Header.DisplayMasks?.Count > 0)
                    {
                        // With display masks present, index 0 is used for a single entry and index
                        // 1 for several; a single mask serves both.
                        masks.Add(Header.DisplayMasks[0]);
                        masks.Add(Header.DisplayMasks.Count > 1 ? Header.DisplayMasks[1] : Header.DisplayMasks[0]);
                    }
                    else
                    {
                        masks.Add(Header.DisplayMask);
                        masks.Add(Header.DisplayMask);
                    }
                    // The mask is picked by entry count, so one row uses the first mask and two or
                    // more use the second.
                    string originalString = masks[values.Length > 1 ? 1 : 0];
                    // A mask ending in ";" switches the separator between entries from a blank
                    // line to ";", and that trailing ";" is trimmed off the format below.
                    if (originalString.EndsWith(";"))
                        captionSeparator = ";";

                    // Each token matched by the resource pattern becomes a numbered placeholder in
                    // order of appearance, so the first is {0} and the second {1}; the two
                    // characters \n in the mask become a real line break.
                    string replaced = Regex.Replace(originalString, RegExp, _ => "{" + numberIndex++ + "}").Replace(@"\n", "\r\n");

                    int  numberOfCloseParens = replaced.Count(c => c == ')');
                    int  numberOfOpenParens = replaced.Count(c => c == '(');

                    // When closing parentheses outnumber opening ones, each ")]" loses its
                    // parenthesis so the detail section ends with a plain bracket.
                    if (numberOfCloseParens > numberOfOpenParens)
                        replaced = replaced.Replace(")]" , "]");
                    
                    replaced = replaced.TrimEnd(trimChars);

                    // Text before the first '[' becomes the caption format, and the text between
                    // it and the last character becomes the detail format. For "{0} [{1}, {2}]"
                    // the bracket is at 4, the caption mask is "{0} " and the detail mask is the 8
                    // characters "{1}, {2}".
                    int openBracketIndex = replaced.IndexOf('[');
                    string captionMask = replaced.Substring(0, openBracketIndex);
                    string detailMask = replaced.Substring(openBracketIndex + 1, replaced.Length - openBracketIndex - 2);

                    Regex regex = new Regex(RegExp);
                    MatchCollection matches = regex.Matches(originalString);

                    var defaultNumberIndex = 0;
                    try
                    {
                        // The first token's number picks the row column used as the sort and
                        // grouping key; if it can't be parsed, column 0 is used.
                        defaultNumberIndex = int.Parse(matches[0].Groups.OfType<Group>().LastOrDefault(r => r.Success).Value.Replace("D", string.Empty).Replace("K", string.Empty).Replace("H", string.Empty));
                    }
                    catch { }

                    //  Place the data into a wrapper classs that allows us to sort the Cross database value keys
                    for (int i = 0; i < (values.Length); i++)
                    {
                        sortData[i] = new ObjectArrayWrapper(values[i] as object[], defaultNumberIndex);
                    }

                    // The first row decides the sort for all rows: numeric keys sort through
                    // CompareTo, largest first, and text keys sort by their text in the current
                    // culture.
                    if (sortData[0].IsNumeric)
                    {
                        System.Array.Sort(sortData);
                    }
                    else
                    {
                        System.Array.Sort(sortData, new AscendingStringComparer());
                    }

                    // Group the main data together along with the detail captions
                    var grouped = sortData.GroupBy(objectArrayWrapper => objectArrayWrapper.Key);
                    List<KeyValuePair<string, string>> keyValuePairs = new List<KeyValuePair<string, string>>();
                    // GroupBy keeps groups in the order each key first appears, so the sorted
                    // order carries into the pairs.
                    foreach (var group in grouped)
                    {
                        // The dictionary is declared per group, so later rows in the same group
                        // overwrite earlier values per token position. Each placeholder is matched
                        // to the value at its token position, or empty when none was set.
                        Dictionary<int, string> subMatches = new Dictionary<int, string>();
                        string displayedValue = string.Empty;
                        foreach (var obj in group)
                        {
                            for (int x = 0; x < matches.Count; x++)
                            {
                                try
                                {
                                    // The last successful group of each match holds the token
                                    // text, such as "D2"; blank tokens are skipped.
                                    var lastSuccess = matches[x].Groups.OfType<Group>().LastOrDefault(r => r.Success);
                                    if (lastSuccess == null || string.IsNullOrWhiteSpace(lastSuccess.Value))
                                        continue;
                                    var real = lastSuccess.Value;

                                    var realNumberIndex = int.Parse(real.Replace("D", string.Empty).Replace("K", string.Empty).Replace("H", string.Empty));
                                    // Tokens that point past the nested headers are skipped and
                                    // their placeholders are left empty.
                                    if (realNumberIndex > Header.NestedHeaderInformation.Length - 1)
                                    {
                                        displayedValue = string.Empty;
                                        continue;
                                    }
                                    // Formats this row's cell for the token and stores it under
                                    // the token's position; any failure leaves that position as it
                                    // was.
                                    displayedValue = getDisplayValue(Header, obj, real);
                                    subMatches[x] = displayedValue;
                                }
                                catch { }
                            }

                            var detailValues = Enumerable.Range(0, matches.Count).Select(i => subMatches.ContainsKey(i) ? subMatches[i] : string.Empty).ToArray();
                            // One value is supplied for every placeholder.
                            string caption = string.Format(captionMask, detailValues).Trim();
                            string detail = string.Format(detailMask, detailValues);
                            // Only the detail text is cleaned of the literal fragments here; the
                            // caption is just trimmed.
                            detail = detail.Replace(RegExpLookBehind, string.Empty).Replace(RegExpLookBehind2, string.Empty).Replace(RegExpLookBehind1, string.Empty).Trim();
                            // One pair is added per row, so a group of two rows adds two pairs,
                            // each with its own caption.
                            keyValuePairs.Add(new KeyValuePair<string, string>(caption, detail));
                        }
                    }

                    var groupByCaption = string.Empty;
                    var groupDetail = string.Empty;
                    // Consecutive pairs with the same caption are merged with ";" between their
                    // details, and a change of caption writes out the previous entry. Pairs (A,
                    // x), (A, y), (B, z) give "A [x;y]", then the separator, then "B [z]".
                    foreach (var pair in keyValuePairs)
                    {
                        if (string.IsNullOrEmpty(groupByCaption))
                        {
                            groupByCaption = pair.Key;
                            groupDetail = pair.Value;
                        }
                        else if (pair.Key == groupByCaption)
                        {
                            groupDetail += ";";
                            groupDetail += pair.Value;
                        }
                        else
                        {
                            displayValue.Append(groupByCaption).Append(string.Format(" [{0}]", groupDetail)).Append(captionSeparator);
                            groupByCaption = pair.Key;
                            groupDetail = pair.Value;
                        }
                    }
                    // The last entry is written without a trailing separator.
                    if (!string.IsNullOrEmpty(groupByCaption))
                    {
                        displayValue.Append(groupByCaption).Append(string.Format(" [{0}]", groupDetail));
                    }
                    // Removing "[]" drops the brackets of any entry whose detail came out empty,
                    // and Trim then only affects the two ends of the whole text.
                    return displayValue.ToString().Replace(RegExpLookBehind1, string.Empty).Trim();
                }
            }
            return value;
        }
    }
}
