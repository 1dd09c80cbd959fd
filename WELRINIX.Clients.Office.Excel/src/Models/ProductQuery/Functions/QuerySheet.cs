using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    class QuerySheet : QuerySheetBase
    {     
        static QuerySheet()
        {
            // One cache serves every QuerySheet instance and is keyed by workbook and query name,
            // so each workbook has its own entries.
            CachedQueries = new Dictionary<string, TextExcelWorkbookPersistedQuery>();
        }

        public QuerySheet(ReferenceCountingProvider<OfficeModel> officeModelProvider, string workbookFullName)
            : base(officeModelProvider, workbookFullName)
        {
            cacheWorkbookName = workbookFullName;
        }

        private readonly string cacheWorkbookName;

        private string GetCacheKey(string queryName)
        {
            return cacheWorkbookName + "|" + queryName;
        }

        /// <summary>
        /// Embeds the specified query into the Q worksheet.
        /// </summary>
        /// <param name="name">Query name</param>
        /// <param name="queryData">Query data</param>
        /// <exception cref="System.ArgumentNullException">
        ///   <para>name</para>
        ///   <para>queryData</para>
        /// </exception>
        public void EmbedQuery(string name, string queryData)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (string.IsNullOrEmpty(queryData))
            {
                throw new ArgumentNullException("queryData");
            }

            EnsureQuerySheet();

            // The second argument is true here and false in GetQuery, where a null row means the
            // query is not found.
            var range = GetQueryRow(name, true);
            string sanitizedName = GetSanitizedName(name);

            try
            {
                // Make sure we write strings out as strings.  Otherwise, trailing characters in any of our names
                // would then turn 12345R and 50005T into doubles instead of strings.

                range.Clear();
                // Row layout: the sanitized name goes in column 1, then one chunk per cell from
                // column 2, then the end marker. With a batch size of 1000, a 2500-character query
                // fills columns 2 to 4 (1000, 1000 and 500 characters) and puts the marker in
                // column 5.
                range.Cells[1, 1].Value = sanitizedName;

                int index = 2;
                foreach (var chunk in ChunkQueryData(queryData))
                {
                    range.Cells[1, index++].Value = "'" + chunk;
                }

                range.Cells[1, index].Value = EndQueryDataMarker;
            }
            catch
            {
                try
                {
                    // On failure the row is cleared so no half-written query is left behind. A
                    // failure to clear is ignored and the original exception is rethrown.
                    range.Clear();
                }
                catch
                {
                    // Lost the race with VBA.
                }

                throw;
            }
        }

        /// <summary>
        /// Gets the query with the specified query name.
        /// </summary>
        /// <param name="queryName">The query name.</param>
        /// <param name="throwException">whether or not to throw an exception when an embedded query is not found</param>
        /// <returns>
        /// <para>The query data, or null if the query cannot be found.</para>
        /// </returns>
        /// <exception cref="WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.MalformedEmbeddedQueryException">Any malformed-query condition is encountered.</exception>
        public override IPersistedQuery GetQuery(string queryName, bool throwException = true)
        {
            var row = GetQueryRow(queryName, false);
            if (row == null) return null;

            try
            {
                var querySheet = GetQuerySheet();
                StringBuilder builder = new StringBuilder();

                // Reading starts after the name cell and stops before the row's last column. If no
                // marker is found, the text gathered so far is used.
                for (int i = 2; i < row.Columns.Count; i++)
                {
                    object cellValue = ExcelUtility.EvaluateCellValue(row.Cells[1, i], querySheet, out bool isNull);
                    // An empty cell returns the cached query if there is one. Otherwise the empty
                    // string below makes the query malformed.
                    if (cellValue == null && isNull)
                    {
                        // there is no query here, but there is a header. Return the cached values.
                        if (CachedQueries.ContainsKey(GetCacheKey(queryName))) return CachedQueries[GetCacheKey(queryName)];
                    }

                    var cellStr = Convert.ToString(cellValue);

                    // An empty chunk before the marker means the stored data is broken.
                    if (string.IsNullOrEmpty(cellStr))
                    {
                        if (throwException)
                        {
                            throw new MalformedEmbeddedQueryException("Malformed embedded query.");
                        }
                        else
                        {
                            return null;
                        }
                    }

                    if (EndQueryDataMarker.Equals(cellStr))
                    {
                        break;
                    }

                    builder.Append(cellStr);
                }

                // A marker straight after the name, with no chunks, is treated as malformed as
                // well.
                if (builder.Length == 0)
                {
                    if (throwException)
                    {
                        throw new MalformedEmbeddedQueryException("Malformed embedded query.");
                    }
                    else
                    {
                        return null;
                    }
                }

                var result = new TextExcelWorkbookPersistedQuery(Common.Proxies.PersistedQueryFormat.CriteriaNativeQuery, queryName, builder.ToString());

                // Every successful read refreshes the cache entry for this workbook under the name
                // the caller passed, not the sanitized one.
                if (CachedQueries.ContainsKey(GetCacheKey(queryName)))
                {
                    CachedQueries[GetCacheKey(queryName)] = result;
                }
                else
                {
                    CachedQueries.Add(GetCacheKey(queryName), result);
                }

                return result;
            }
            catch (MalformedEmbeddedQueryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Other errors are handled here, so callers get null unless the handler throws.
                e.HandleException(true);
            }

            return null;
        }

        private IEnumerable<string> ChunkQueryData(string queryData)
        {
            // An empty string yields no chunks. EmbedQuery rejects empty data before calling this.
            for (int chunkIndex = 0; chunkIndex < queryData.Length; chunkIndex += MaxQueryDataBatchSize)
            {
                yield return queryData.Substring(chunkIndex, Math.Min(queryData.Length - chunkIndex, MaxQueryDataBatchSize));
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~QuerySheet()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets the Q worksheet (if there is one).
        /// </summary>
        public override Worksheet GetQuerySheet()
        {
            return GetQuerySheet(EmbeddedQuerySheetName);
        }

        /// <summary>
        /// Ensures that a Q worksheet exists on the Excel workbook and returns it.
        /// </summary>
        /// <returns>The Q worksheet.</returns>
        public Worksheet EnsureQuerySheet()
        {
            return EnsureSheet(EmbeddedQuerySheetName);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private string GetSanitizedName(string name)
        {
            // Make sure the Name does not appear like scientific notation, a date, or a Excel Formular
            if (double.TryParse(name, out double _))
            {
                // A leading apostrophe makes Excel store the name as text, so numbers, dates or
                // formulas are not converted or evaluated.
                return string.Format("'{0}", name);

            }
            else if (DateTime.TryParse(name, out DateTime _))
            {
                return string.Format("'{0}", name);
            }
            else if (name.StartsWith("=", StringComparison.OrdinalIgnoreCase))
            {
                return string.Format("'{0}", name);
            }

            return name;
        }
    }
}
