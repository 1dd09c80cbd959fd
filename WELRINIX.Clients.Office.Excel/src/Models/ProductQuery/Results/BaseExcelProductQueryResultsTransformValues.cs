/*
 * Formats single cells of a result row into display text for Excel result transforms, and gives
 * subclasses the stored result value for a row and column key pair. A token such as "D3" or "H3"
 * names a nested header by number. The D form formats the row's value at that position by the
 * header's declared data type and display mask. The H form returns that header's caption, and any
 * failure while parsing the token or reading the value leaves the result as an empty string.
 */
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Services.Common.Client.DataContract;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Holds the results object shared by every transform built on it; subclasses supply the key
    /// groups and the tokens.
    /// </summary>
    public abstract class BaseExcelProductQueryResultsTransformValues
    {
        protected ExcelProductQueryResults excelProductQueryResults;

        public BaseExcelProductQueryResultsTransformValues(ExcelProductQueryResults excelProductQueryResults)
        {
            this.excelProductQueryResults = excelProductQueryResults;
        }

        /// <summary>
        /// Returns empty text when the token names neither a data nor a header position, null when
        /// a date or number cell holds no usable value, and otherwise text built from the header's
        /// declared type. The same index addresses both the nested header list and the row array.
        /// </summary>
        protected string getDisplayValue(FieldInformation header, ObjectArrayWrapper objectArrayWrapper, string param)
        {
            string value = string.Empty;

            try
            {
                // Stripping each D, K and H letter leaves the position, so "D3" and "H3" both give
                // 3; a token with any other letter fails to parse and falls to the catch, leaving
                // empty text.
                int numberIndex = int.Parse(param.Replace("D", string.Empty).Replace("K", string.Empty).Replace("H", string.Empty));
                if (param.Contains("D"))
                {
                    var dataType = header.NestedHeaderInformation[numberIndex].DataType;
                    var dataMask = header.NestedHeaderInformation[numberIndex].DisplayMask;
                    switch (dataType)
                    {
                        case "date":

                            DateTime? dateValue = objectArrayWrapper.ObjectArray[numberIndex] as DateTime?;
                            // The display mask acts as a .NET format string in the current
                            // thread's culture; a value that is not a DateTime gives null, not
                            // empty text.
                            value = dateValue != null ? dateValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                            break;

                        case "long":
                        case "decimal":
                        case "double":
                        case "number":
                        case "float":
                        case "numeric":
                        case "int":
                            // The declared type only picks this branch, and the runtime type of
                            // the stored value picks the cast, since a boxed value unboxes only to
                            // its own type. A null cell makes GetType throw and ends in empty
                            // text.
                            var typeString = objectArrayWrapper.ObjectArray[numberIndex].GetType().ToString();
                            switch (typeString)
                            {
                                case "System.Single":
                                    float? floatValue = objectArrayWrapper.ObjectArray[numberIndex] as float?;
                                    value = floatValue != null ? floatValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;
                                case "System.Decimal":
                                    decimal? decimalValue = objectArrayWrapper.ObjectArray[numberIndex] as decimal?;
                                    // With a mask of "0.00", a decimal 3.14159 becomes "3.14" in a
                                    // culture that uses a point as its decimal separator.
                                    value = decimalValue != null ? decimalValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;
                                case "System.Double":
                                    double? doubleValue = objectArrayWrapper.ObjectArray[numberIndex] as double?;
                                    value = doubleValue != null ? doubleValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;
                                case "System.Int16":
                                    short? shortValue = objectArrayWrapper.ObjectArray[numberIndex] as short?;
                                    value = shortValue != null ? shortValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;
                                case "System.Int32":
                                    int? intValue = objectArrayWrapper.ObjectArray[numberIndex] as int?;
                                    value = intValue != null ? intValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;
                                case "System.Int64":
                                    long? longValue = objectArrayWrapper.ObjectArray[numberIndex] as long?;
                                    value = longValue != null ? longValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;
                                // Any other runtime type is not a boxed int, so the cast gives
                                // null and the result is null.
                                default:
                                    int? defaultValue = objectArrayWrapper.ObjectArray[numberIndex] as int?;
                                    value = defaultValue != null ? defaultValue.GetValueOrDefault().ToString(dataMask, System.Threading.Thread.CurrentThread.CurrentCulture) : null;
                                    break;

                            }
                            break;
                        case "varchar":
                        case "string":
                        case "nvarchar":
                        case "nstring":
                        case "nmemo":
                            // A null or non-string cell makes Trim throw, which leaves empty text.
                            value = (objectArrayWrapper.ObjectArray[numberIndex] as string).Trim();
                            break;
                        case "logical":
                            bool? boolValue = objectArrayWrapper.ObjectArray[numberIndex] as bool?;
                            // A missing value shows as the localized No caption, and true as the
                            // localized Yes caption.
                            value = boolValue != null ? boolValue.GetValueOrDefault() ? Resources.UserInterface.YesCaption : Resources.UserInterface.NoCaption : Resources.UserInterface.NoCaption;
                            break;

                        case "bool":
                        case "byte":
                        case "boolean":
                            bool? nbool = objectArrayWrapper.ObjectArray[numberIndex] as bool?;
                            // Here the text is the framework's "True" or "False", and a missing or
                            // non-bool value, including a boxed byte, gives null.
                            value = nbool != null ? nbool.ToString() : null;
                            break;
                        default:

                            value = objectArrayWrapper.ObjectArray[numberIndex].ToString();
                            break;
                    }
                }
                else if (param.Contains("H"))
                {
                    // A header token returns the caption of that nested header without reading the
                    // row.
                    value = header.NestedHeaderInformation[numberIndex].DisplayCaption;
                }
            }
            catch
            {
            }

            return value;
        }

        /// <summary>
        /// Looks up the value stored in the results for one row and column key pair; subclasses
        /// call this before formatting.
        /// </summary>
        protected object GetResultValue(KeyGroup rowKeyGroup, KeyGroup columnKeyGroup)
        {
            return excelProductQueryResults.GetValue(rowKeyGroup, columnKeyGroup);
        }
    }
}
