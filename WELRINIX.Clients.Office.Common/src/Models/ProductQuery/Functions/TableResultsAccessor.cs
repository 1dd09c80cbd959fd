/*
 * Gives COM callers row-and-column access to a table result. The table is either supplied decoded
 * or decoded on first use from GZip-compressed binary XML, and then cached in the results field.
 * GetData turns a window of rows into a two-dimensional object array by reading each cell's type
 * code and offset from parallel arrays and looking up the matching typed pool. GetFormats copies
 * per-column number formats and maps alignment codes. Disposing drops both references.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.IO.Compression;
using WELRINIX.Services.Common.Client.DataContract;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Services.Common.Client.Health.Exceptions;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    [ComDefaultInterface(typeof(ITableResultAccessor))]
    public class TableResultsAccessor : Disposable, ITableResultAccessor
    {
        private CompressedTableResults compressedResults;
        private TableResults results;

        public TableResultsAccessor(CompressedTableResults compressedResults)
        {
            this.compressedResults = compressedResults;
        }

        public TableResultsAccessor(TableResults results)
        {
            this.results = results;
        }

        private TableResults DecompressResults()
        {
            // Decoding happens once; later calls, and instances built from TableResults, return
            // the cached object.
            if (results == null)
            {
                try
                {
                    using (MemoryStream ms = new MemoryStream(compressedResults.Data))
                    {
                        using (GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress, true))
                        {
                            // The payload is read as binary XML with maximum quotas, then
                            // deserialized with DataContractSerializer into TableResults.
                            XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(gzip, XmlDictionaryReaderQuotas.Max);
                            DataContractSerializer serializer = new DataContractSerializer(typeof(TableResults));
                            results = (TableResults)serializer.ReadObject(reader);
                        }
                    }
                }
                catch (Exception e)
                {
                    // The failure is passed to HandleException and then rethrown with its original
                    // stack, so callers still see the exception.
                    e.HandleException();
                    throw;
                }
            }

            return results;
        }

        public int RowCount
        {
            get
            {
                TableResults results = DecompressResults();
                return results.RowCount;
            }
        }

        public int ColumnCount
        {
            get
            {
                TableResults results = DecompressResults();
                return results.ColumnCount;
            }
        }

        public object[,] GetData(int startRowIndex, int rowCount)
        {
            TableResults results = DecompressResults();

            // The window is clipped at the table end, so with RowCount 10, startRowIndex 8 and
            // rowCount 5, totalRows is min(2, 5) = 2.
            int totalRows = Math.Min(results.RowCount - startRowIndex, rowCount);
            object[,] values = new object[totalRows, results.ColumnCount];

            int totalItems = totalRows * results.ColumnCount;
            // Cells are stored row-major in one flat sequence; with 3 columns and startRowIndex 8,
            // reading begins at item 24 and runs through item 29.
            int startingItemIndex = startRowIndex * results.ColumnCount;
            int maximumItemIndex = startingItemIndex + totalItems;
            int itemIndex = startingItemIndex;

            for (int r = 0; r < totalRows; r++)
            {
                for (int c = 0; c < results.ColumnCount; c++)
                {
                    // Offsets and Types are parallel: the type code selects which typed array to
                    // index and the offset is the position within it.
                    uint offset = results.Offsets[itemIndex];
                    byte type = results.Types[itemIndex];

                    object value = null;
                    // A type code not listed below leaves the cell null.
                    switch (type)
                    {
                        case 2:
                            value = results.Strings[offset];
                            break;
                        case 3:
                            value = results.Ints[offset];
                            break;
                        case 4:
                            value = results.Shorts[offset];
                            break;
                        case 5:
                            value = results.Doubles[offset];
                            break;
                        case 6:
                            value = results.Decimals[offset];
                            break;
                        case 8:
                            value = SanitizeDate(results.Dates[offset]);
                            break;
                        case 9:
                            value = results.Bytes[offset];
                            break;
                        case 11:
                            // For code 11 no pool is read; the offset itself holds the boolean,
                            // and 1 means true.
                            value = offset == 1;
                            break;
                        case 10:
                            value = results.Longs[offset];
                            break;
                        case 12:
                            value = results.Floats[offset];
                            break;
                    }

                    values[r, c] = value;
                    itemIndex++;
                }
            }

            return values;
        }

        private object SanitizeDate(DateTime date)
        {
            // Check for dates preceding January 1, 1900 (a double value of 0)
            double oaDate = date.ToOADate();

            // Only a date whose OLE Automation value is exactly 0 is returned as a short date
            // string; every other date stays a DateTime.
            if (oaDate == 0)
            {
                // report the date as a string
                return date.ToShortDateString();
            }

            return date;
        }

        public bool GetFormats(out Object[] numberFormats, out Object[] horizontalAlignment)
        {
            TableResults results = DecompressResults();

            numberFormats = new Object[results.NumberFormats.Length];

            for (int i = 0; i < results.NumberFormats.Length; i++)
            {
                numberFormats[i] = results.NumberFormats[i];
            }

            horizontalAlignment = new Object[results.HAlignments.Length];

            for (int i = 0; i < results.HAlignments.Length; i++)
            {
                var encodedValue = results.HAlignments[i];
                // Alignment codes map 2 to Right and 3 to Center, and any other value, including 0
                // or 1, to Left.
                DataFormatHorizontalAlignment value = (encodedValue == 2)
                    ? DataFormatHorizontalAlignment.Right
                    : (encodedValue == 3
                        ? DataFormatHorizontalAlignment.Center
                        : DataFormatHorizontalAlignment.Left);
                horizontalAlignment[i] = value;
            }

            // The output arrays are filled in every case; the returned flag comes straight from
            // the results.
            return results.FormatColumns;
        }

        public override void DisposeManaged()
        {
            // Both references are cleared; the accessor is not meant to be read after disposal.
            this.results = null;
            this.compressedResults = null;
        }
    }
}
