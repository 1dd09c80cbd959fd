/*
 * Converts a visited response item into Excel-ready shapes before falling back to the base
 * visitor. JSON input is deserialized first: an array into a grid of DataFormatStructure cells, an
 * object into TableResults. A grid becomes an ExcelDataResponse of parallel two-dimensional arrays
 * for data, formats and horizontal alignment, plus functions when any cell carries a formula
 * request. Table results, compressed or not, are wrapped in a TableResultsAccessor.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.Visitors;
using WELRINIX.Services.Common.Client.DataContract;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    public class ExcelFunctionResponseVisitor : FunctionResponseVisitor
    {
        public override object Visit(object item)
        {
            //Unpack if item is a JArray or JObject. Excel uses the object[,] structure below.
            var dataFormatStruct = item as DataFormatStructure[][];
            // Already-typed inputs skip deserialization: a DataFormatStructure grid or
            // TableResults passed in directly is used as is.
            var tableResults = item as TableResults;


            if (item is JArray)
            {
                if (dataFormatStruct == null)
                {
                    var unpacker = item as JArray;
                    if (unpacker != null)
                    {
                        try
                        {
                            // Only JsonSerializationException is caught, so a JArray that does not
                            // fit the grid shape is next tried as a flat Object[]. If that also
                            // fails, the JArray itself goes on to the base visitor.
                            dataFormatStruct = unpacker.ToObject<DataFormatStructure[][]>();
                        }
                        catch (JsonSerializationException)
                        {
                            //smallest data change makes DeserializeObject fail. pass through.
                        }

                        if (dataFormatStruct == null)
                        {
                            try
                            {
                                item = unpacker.ToObject<Object[]>();
                            }
                            catch (JsonSerializationException)
                            {
                                //smallest data change makes DeserializeObject fail. pass through.
                            }
                        }
                    }
                }
            }
            else if (item is JObject)
            {
                if (tableResults == null)
                {
                    var unpacker = item as JObject;
                    if (unpacker != null)
                    {
                        try
                        {
                            tableResults = unpacker.ToObject<TableResults>();

                        }
                        catch (JsonSerializationException)
                        {
                            //smallest data change makes DeserializeObject fail. pass through.
                        }

                    }
                }
            }

            // A JObject is never unpacked into CompressedTableResults; only an item passed in with
            // that type matches here.
            var compressedTableResults = item as CompressedTableResults;

            // A grid takes precedence over table results, and compressed table results over
            // uncompressed ones.
            if (dataFormatStruct != null)
            {
                int rows = dataFormatStruct.Length;
                // The width is the longest row; e.g. rows of 3, 1 and 2 cells give 3x3 arrays.
                int cols = 0;
                foreach (var row in dataFormatStruct)
                {
                    cols = Math.Max(row.Length, cols);
                }

                var data = new Object[rows, cols];
                var formats = new Object[rows, cols];
                var horizontalAlignments = new Object[rows, cols];
                var functions = new Object[rows, cols];
                // If there are no functions, we still need to avoid marshalling a pair of nulls.
                var haveFunctions = false;

                var transformedResponse = new ExcelDataResponse()
                                              {
                                                  Data = data,
                                                  Formats = formats,
                                                  HorizontalAlignment = horizontalAlignments
                                              };

                for (int r = 0; r < rows; r++)
                {
                    var row = dataFormatStruct[r];
                    for (int c = 0; c < row.Length; c++)
                    {
                        // Cells past the end of a shorter row are left empty.
                        data[r, c] = SanitizeData(row[c].Data);
                        formats[r, c] = row[c].Format;
                        horizontalAlignments[r, c] = row[c].HorizontalAlignment;

                        if (row[c].FormulaRequest != null)
                        {
                            haveFunctions = true;
                            // A formula cell gets the same sanitized value in both data and its
                            // ExcelFunctionResponse, together with the request and the formula
                            // text.
                            functions[r, c] = new ExcelFunctionResponse
                                                  {
                                                      Request = row[c].FormulaRequest,
                                                      Data = SanitizeData(row[c].Data),
                                                      Function = row[c].Formula
                                                  };
                        }

                    }

                }

                if (haveFunctions)
                {
                    transformedResponse.Functions = functions;
                }

                return transformedResponse;
            }

            if (compressedTableResults != null)
            {
                return new TableResultsAccessor(compressedTableResults);
            }

            if (tableResults != null)
            {
                return new TableResultsAccessor(tableResults);
            }


            return base.Visit(item);
        }

        /// <summary>
        /// Guid values become their string form. A DateTime whose OLE Automation value is 0, that
        /// is 30 December 1899 at midnight, becomes a short date string in the current culture.
        /// Every other value, including other dates, passes through unchanged.
        /// </summary>
        private object SanitizeData(object data)
        {
            if (data is Guid)
            {
                return data.ToString();
            }
            else if (data is DateTime)
            {
                var date = (DateTime)data;
                // this is something of a hack for excel..
                if (date.ToOADate() == 0.0)
                {
                    return date.ToShortDateString();
                }
            }

            return data;
        }
    }
}
