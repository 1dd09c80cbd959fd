using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Stores each named query as one row of a hidden worksheet: column 1 holds the name, the next
    /// columns hold the serialized data in chunks, and a final cell holds the end marker.
    /// </summary>
    internal class QuerySheet : QuerySheetBase
    {
        // The name of the embedded query sheet
        // NOTE: Changing this value may break existing worksheets.
        private const string EmbeddedQuerySheetName = "___snlofficequeries";

        /// <summary>
        /// Static, so it is shared by every workbook and instance, and keyed by workbook and query
        /// name. It is used as a fallback when a locked sheet returns no cell value.
        /// </summary>
        private static readonly Dictionary<string, TextExcelWorkbookPersistedQuery> CachedQueries =
            new Dictionary<string, TextExcelWorkbookPersistedQuery>();

        // The text that is placed at the end of the query to know we've reached
        // the end.
        private const string EndQueryDataMarker = "--END QUERY--";

        /// <summary>
        /// A chunk never exceeds this many characters. For example, 20000 characters become chunks
        /// of 7684, 7684 and 4632 in columns 2 to 4, with the marker in column 5.
        /// </summary>
        private const int MaxQueryDataBatchSize = 7684;

        /// <summary>
        ///     Creates a new instance of the <see cref="QuerySheet"/> class.
        /// </summary>
        public QuerySheet(ReferenceCountingProvider<OfficeModel> officeModelProvider, string workbookFullName) : base(officeModelProvider, workbookFullName)
        {
        }

        /// <summary>
        ///     Embeds query data into the current Excel worksheet.
        /// </summary>
        /// <param name="name">The name of the query.</param>
        /// <param name="queryData">
        ///     The query data (i.e. the query in serialized form).
        /// </param>
        public void EmbedQuery(string name, string queryData)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (string.IsNullOrEmpty(queryData))
            {
                throw new ArgumentNullException(nameof(queryData));
            }

            EnsureQuerySheet();

            // The true argument asks for the row to be created if it is missing.
            var queryRow = GetQueryRow(name, true);

            var sanitizedName = GetSanitizedName(name);

            try
            {
                // Clearing first removes leftover chunks and the old marker when the new data
                // needs fewer cells than the previous data did.
                queryRow.Clear();

                // The name is sanitized so that Excel stores it as text rather than turning it
                // into a number, date or formula.
                queryRow.Cells[1, 1].Value = sanitizedName;

                var cellRow = 2;
                foreach (var chunk in ChunkQueryData(queryData))
                {
                    queryRow.Cells[1, cellRow++].Value = "'" + chunk;
                }

                // Put the end query data marker at the end of the chunks
                queryRow.Cells[1, cellRow].Value = EndQueryDataMarker;
            }
            catch
            {
                // On failure the row is cleared so that no half-written query without an end
                // marker is left behind. Errors from the clear itself are swallowed so the
                // original exception is the one rethrown.
                try
                {
                    queryRow.Clear();
                }
                catch
                {
                }

                throw;
            }
        }

        /// <summary>
        ///     Gets the query data of the named query if it exists.
        /// </summary>
        /// <param name="queryName">The name of the query.</param>
        /// <param name="throwException">Whether to throw an exception or not.</param>
        /// <returns>Returns a query.</returns>
        public override IPersistedQuery GetQuery(string queryName, bool throwException = true)
        {
            var queryRow = GetQueryRow(queryName, false);
            if (queryRow == null)
            {
                return null;
            }

            var cacheKey = WorkbookFullName + "|" + queryName;

            try
            {
                var querySheet = GetQuerySheet();

                var sb = new StringBuilder();
                // Reading starts after the name column and stops at the end marker. A blank cell
                // before the marker counts as malformed data.
                for (var cellCol = 2; cellCol < queryRow.Columns.Count; cellCol++)
                {
                    var wasWorksheetLocked = false;

                    var result = ExcelUtility.EvaluateCellValue(queryRow.Cells[1, cellCol], querySheet,
                        out wasWorksheetLocked);

                    // A null value with an unlocked sheet falls through and is treated as empty
                    // data below.
                    if (result == null)
                    {
                        // We couldn't get an answer, but was the worksheet locked?
                        // If so, then we'd better return the cached query. This situation
                        // is very unique and only occurs from opening a 2007 XLS file for
                        // the first time.
                        if (wasWorksheetLocked && CachedQueries.ContainsKey(cacheKey))
                        {
                            return CachedQueries[cacheKey];
                        }
                    }

                    var data = Convert.ToString(result);
                    if (string.IsNullOrEmpty(data))
                    {
                        if (throwException)
                        {
                            throw new MalformedEmbeddedQueryException("Malformed embedded query.");
                        }
                        return null;
                    }

                    // Check for the end
                    if (EndQueryDataMarker.Equals(data))
                    {
                        break;
                    }

                    sb.Append(data);
                }

                // A row whose first data cell is the marker yields no data and counts as
                // malformed.
                if (sb.Length == 0)
                {
                    if (throwException)
                    {
                        throw new MalformedEmbeddedQueryException("Malformed embedded query.");
                    }
                    return null;
                }

                var persistedQuery = new TextExcelWorkbookPersistedQuery(PersistedQueryFormat.TextExcelWorkbook, queryName,
                    sb.ToString());

                // Cache the query so we can get back to it if ever we can't get at it
                if (CachedQueries.ContainsKey(cacheKey))
                {
                    CachedQueries[cacheKey] = persistedQuery;
                }
                else
                {
                    CachedQueries.Add(cacheKey, persistedQuery);
                }

                return persistedQuery;
            }
            catch (MalformedEmbeddedQueryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Other errors are passed to the shared handler rather than rethrown, so this method
                // then returns null even when throwException is true.
                e.HandleException(true, false);
            }

            return null;
        }

        /// <summary>
        ///     Breaks the query data into batches.
        /// </summary>
        private IEnumerable<string> ChunkQueryData(string queryData)
        {
            // The loop is lazy and yields nothing for an empty string. EmbedQuery rejects empty
            // data before calling it.
            for (var index = 0; index < queryData.Length; index += MaxQueryDataBatchSize)
            {
                yield return queryData.Substring(index, Math.Min(queryData.Length - index, MaxQueryDataBatchSize));
            }
        }

        /// <summary>
        /// Finializer
        /// </summary>
        ~QuerySheet()
        {
            Dispose(false);
        }

        /// <summary>
        ///     Gets the embedded query sheet (if one exists)
        /// </summary>
        public override ExcelInterop.Worksheet GetQuerySheet()
        {
            return base.GetQuerySheet(EmbeddedQuerySheetName);
        }

        /// <summary>
        ///     Ensures that the query sheet exists.
        /// </summary>
        public ExcelInterop.Worksheet EnsureQuerySheet()
        {
            return base.EnsureSheet(EmbeddedQuerySheetName);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Prefixes an apostrophe so Excel keeps the name as literal text. Names that parse as a
        /// number or a date, or that start with '=', would otherwise be converted or evaluated.
        /// </summary>
        private string GetSanitizedName(string name)
        {
            // Check that the name is a real literal.
            double dblValue;
            if (double.TryParse(name, out dblValue))
            {
                return $"'{name}";
            }

            // Also check to see if it looks like a date.
            DateTime dtValue;
            if (DateTime.TryParse(name, out dtValue))
            {
                return $"'{name}";
            }

            // finally, check to see if it starts with an '='
            if (name.StartsWith("=", StringComparison.OrdinalIgnoreCase))
            {
                return $"'{name}";
            }

            return name;
        }
    }
}
