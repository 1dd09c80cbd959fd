/*
 * Turns one cell of product query results, found by a row key group and a column key group, into
 * the value written to an export sheet. When the header carries nested header information, the
 * cell holds an array of sub-rows. Each sub-row fills a display mask whose tokens become numbered
 * placeholders, with values formatted by the nested field's data type, and the filled sub-rows are
 * joined into one string. Otherwise a date header reformats the value with the header's display
 * mask, and any other non-empty value goes through the no-mask regular expression replacement.
 */
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Excel.Resources;
using WELRINIX.Services.Common.Client.DataContract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;


namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
	public class TransformExcelExportResults : BaseExcelProductQueryResultsTransformValues, IExcelProductQueryResultsTransformValues
	{
        private FieldInformation Header { get; set; }
        /// <summary>
        /// The header decides which path TransformValue takes and supplies the masks, data types
        /// and captions used there.
        /// </summary>
        public TransformExcelExportResults(ExcelProductQueryResults excelProductQueryResults, FieldInformation header)
            : base(excelProductQueryResults)
        {
            Header = header;
        }

        public object TransformValue(KeyGroup rowKeyGroup, KeyGroup columnKeyGroup)
        {
            // These leftover tokens are stripped after formatting, so a token whose value came out
            // empty leaves no "(:)" or "()" in the text.
            string emptyTokenAndParenthesis = @"(:))";
            string emptyToken = @"(:)";
            string NomaskRegEx = UserInterface.NoMask_RegEx_v1;
            string NomaskReplace = UserInterface.NoMask_Replace_v1;
            char[] trailingSeparators = new char[] { ';' };
            // Sub-rows are separated by a blank line unless the chosen mask ends with ';'.
            string rowSeparator = "\r\n\r\n";
            List<string> displayMasks = new List<string>();
            StringBuilder sb = new StringBuilder();
            // when there's an aggregate in the value we are the "results in the head" in that case each value of the results[row].Valeus[column]
            // are actually array of values ...
            object dataValue;
            dataValue = base.GetResultValue(rowKeyGroup, columnKeyGroup);
            // array is the cell value seen as a list of sub-rows; it is null when the value is not
            // an object[].
            object[] array = dataValue as object[];

            if (Header?.NestedHeaderInformation?.Length > 0)
            {
                string regStr = UserInterface.CrossDataSet_RegEx_v2;
                int numberIndex = 0;

                // With a DisplayMasks list, entry 0 serves a cell with a single sub-row and entry
                // 1 a cell with several; without one, the single DisplayMask is used for both.
                if (Header.DisplayMasks?.Count > 0)
                {
                    displayMasks.Add(Header.DisplayMasks[0]);
                    displayMasks.Add(Header.DisplayMasks[1]);
                }
                else
                {
                    displayMasks.Add(Header.DisplayMask);
                    displayMasks.Add(Header.DisplayMask);
                }
                string displayMask = displayMasks[array.Length > 1 ? 1 : 0];


                if (displayMask.EndsWith(";"))
                {
                    rowSeparator = ";";
                }

                // Each token matched by the v2 pattern becomes a numbered placeholder, in order: a
                // mask with three tokens becomes "{0}", "{1}" and "{2}" around its literal text.
                // Escaped "\n" becomes a real line break, and trailing ';' is removed so that it
                // does not repeat inside the text.
                string resultHandler = Regex.Replace(displayMask, regStr, x => $"{{{numberIndex++}}}").Replace(@"\n", "\r\n");
                resultHandler = resultHandler.TrimEnd(trailingSeparators);
                // These matches come from the original mask and produce one value per token, in
                // the same order as the placeholders built above.
                MatchCollection filter = new Regex(UserInterface.CrossDataSet_RegEx).Matches(displayMask);


                for (int columnIndex = 0, columnCount = Math.Min(array.Length, array.Length); columnIndex < columnCount; columnIndex++)
                {
                    List<string> results = new List<string>();
                    if (array[columnIndex] is object[] element1)
                    {
                        for (int i = 0; i < filter.Count; i++)
                        {
                            try
                            {
                                Group group;
                                // The token's last successful group gives text such as "D2" or
                                // "H1"; a token with no usable group adds no value.
                                if ((group = filter[i].Groups.Cast<Group>().LastOrDefault(r => r.Success)) == null ||
                                    (string.IsNullOrWhiteSpace(group.Value)))
                                {
                                    continue;
                                }
                                string s = group.Value;
                                // Removing the letters leaves the nested field index, so "D2"
                                // gives 2 and "H0" gives 0; a non-numeric remainder throws and is
                                // caught below as an empty value.
                                int m = int.Parse(s.Replace("D", string.Empty).Replace("K", string.Empty).Replace("H", string.Empty));
                                // An index past the nested header list adds an empty value, which
                                // keeps the later placeholders aligned.
                                if (m > Header.NestedHeaderInformation.Length - 1)
                                {
                                    results.Add(string.Empty);
                                    continue;
                                }
                                // A "D" token formats the sub-row's value at that index using that
                                // nested field's data type and display mask, under the current
                                // thread culture.
                                if (s.Contains("D"))
                                {
                                    var dataType = Header.NestedHeaderInformation[m].DataType;
                                    var formatString = Header.NestedHeaderInformation[m].DisplayMask;
                                    switch (dataType)
                                    {
                                        case "date":
                                            // The value is parsed from its text; text that does
                                            // not parse as a date adds null, which String.Format
                                            // renders as empty text.
                                            if (DateTime.TryParse(element1[m].ToString(), out var d))
                                            {
                                                results.Add(!String.IsNullOrEmpty(d.ToString()) ? d.ToString(formatString, Thread.CurrentThread.CurrentCulture) : null);
                                            }
                                            else
                                            {
                                                results.Add(null);
                                            }
                                            break;
                                        case "int":
                                        case "long":
                                        case "decimal":
                                        case "numeric":
                                        case "double":
                                        case "number":
                                        case "float":
                                            // The runtime type name picks the matching nullable
                                            // cast, so a boxed double 1234.5 with mask "N1" gives
                                            // "1,234.5" under an en-US culture. An unlisted type
                                            // is tried as Int32, and when that cast fails the
                                            // value becomes null and renders as empty.
                                            var type = element1[m].GetType().ToString();
                                            switch (type)
                                            {
                                                case "System.Single":
                                                    var floatValue = element1[m] as float?;
                                                    {
                                                        results.Add(floatValue?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                                case "System.Decimal":
                                                    var decimalValue = element1[m] as decimal?;
                                                    {
                                                        results.Add(decimalValue?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                                case "System.Double":
                                                    var doubleValue = element1[m] as double?;
                                                    {
                                                        results.Add(doubleValue?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                                case "System.Int16":
                                                    var shortValue = element1[m] as Int16?;
                                                    {
                                                        results.Add(shortValue?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                                case "System.Int32":
                                                    var intValue = element1[m] as Int32?;
                                                    {
                                                        results.Add(intValue?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                                case "System.Int64":
                                                    var longValue = element1[m] as Int64?;
                                                    {
                                                        results.Add(longValue?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                                default:
                                                    var otherAsInt = element1[m] as Int32?;
                                                    {
                                                        results.Add(otherAsInt?.ToString(formatString, Thread.CurrentThread.CurrentCulture));
                                                    }
                                                    break;
                                            }
                                            break;
                                        case "nstring":
                                        case "varchar":
                                        case "string":
                                        case "nvarchar":
                                        case "nmemo":
                                            // A null or non-string value throws on Trim, and the
                                            // catch turns it into an empty value.
                                            results.Add((element1[m] as string).Trim());
                                            break;
                                        case "logical":
                                            {
                                                // Only a real true shows YesCaption; false, null or
                                                // any non-bool shows NoCaption.
                                                if (element1[m] is bool b)
                                                {
                                                    results.Add(b ? UserInterface.YesCaption : UserInterface.NoCaption);
                                                }
                                                else
                                                {
                                                    results.Add(UserInterface.NoCaption);
                                                }
                                            }
                                            break;
                                        case "boolean":
                                        case "bool":
                                        case "byte":
                                            // A boxed bool gives "True" or "False"; anything else,
                                            // including byte values, is not a bool and yields
                                            // null.
                                            var boolValue = element1[m] as bool?;
                                            results.Add(boolValue.HasValue ? boolValue.Value.ToString() : null);
                                            break;
                                        default:
                                            results.Add(element1[m].ToString());
                                            break;
                                    }
                                }
                                else if (s.Contains("H"))// we are in the head, so we take the display caption...
                                {
                                    // An "H" token shows the nested field's caption instead of a
                                    // value, so the mask can label its values.
                                    results.Add(Header.NestedHeaderInformation[m].DisplayCaption);
                                }
                            }
                            catch
                            {
                                // Any failure while converting one token becomes an empty value,
                                // so the remaining tokens still line up with their placeholders.
                                results.Add(string.Empty);
                            }
                        }
                    }
                    // Only sub-rows that are object arrays produce text; other entries are skipped
                    // without adding a separator.
                    if (array[columnIndex] is object[] element)
                    {
                        string rowFormat = resultHandler;
                        // String.Format fills the numbered placeholders with the per-token values
                        // in order. The replacements then remove "(:))", "(:)", "())" and "()",
                        // and reduce "))" to ")", so that tokens which came out empty leave no
                        // empty brackets behind.
                        var rowText = string.Format(rowFormat, results.ToArray()).Replace(emptyTokenAndParenthesis, string.Empty);
                        rowText = rowText.Replace(emptyToken, string.Empty);
                        sb.Append(rowText.Replace(@"())", string.Empty).Replace(@"()", string.Empty).Replace(@"))", ")"));
                        // The separator goes between sub-rows only, not after the last index.
                        if (columnIndex < columnCount - 1)
                            sb.Append(rowSeparator);
                    }
                }
                return sb.ToString();
            }
                // Null values and values whose text is empty are returned unchanged.
                if (!String.IsNullOrEmpty(dataValue?.ToString()))
            {
                if (Header?.DataType=="date")
                {
                    // A date that parses is rewritten with the header's display mask; one that
                    // does not parse is returned as it came.
                    if (DateTime.TryParse(dataValue.ToString(), out var checkformat))
                    {
                        dataValue = checkformat.ToString(Header.DisplayMask);
                    }
                    return dataValue;
                }

                // Every other non-empty value is converted to text and rewritten by the no-mask
                // pattern and replacement from the UserInterface resources.
                dataValue = Regex.Replace(dataValue.ToString(),  NomaskRegEx, NomaskReplace);
            }
            return dataValue;
        }
    }
}
