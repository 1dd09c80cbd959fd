/*
 * Reads one named query row from a hidden legacy worksheet and turns its delimited cell text into
 * a persisted data source query. Columns 2 to 8 of the row hold the id, mask key, criteria,
 * statements, exchanges, an exclude flag and a final statement index, and the private parse
 * helpers convert each into arrays. Each successful parse is stored in a static cache keyed by
 * workbook path and query name. A later read whose mandatory cells evaluate to null can then fall
 * back to that stored copy. Conversion or parse failures are passed to HandleException, and the
 * method returns null.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using PersistedQueriesDataSourceExcelWorkbookPersistedQuery =
    WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries.DataSourceExcelWorkbookPersistedQuery;
using PersistedQueriesDataSourcePersistedQuery =
    WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries.DataSourcePersistedQuery;
using PersistedQueriesDataSourceStatement =
    WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries.DataSourceStatement;

#endregion

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument.Legacy
{
    /// <summary>
    ///     Represents a Hidden Data Source Query Sheet in a workbook.
    /// </summary>
    internal class DataSourceQuerySheet : QuerySheetBase
    {
        /// <summary>
        /// Fixed sheet name that GetQuerySheet passes to the base lookup, so the cells are always
        /// read from this one sheet.
        /// </summary>
        private const string LegacyEmbeddedDataSourceQuerySheetName = "___snlqueryparms";
        /// <summary>
        /// Shared by every instance and keyed by workbook and query name, so each workbook has its
        /// own entries.
        /// </summary>
        private static readonly Dictionary<string, PersistedQueriesDataSourceExcelWorkbookPersistedQuery> CachedQueries;

        /// <summary>
        /// Runs once before the type is first used, so the shared dictionary exists before any
        /// instance reads or writes it.
        /// </summary>
        static DataSourceQuerySheet()
        {
            CachedQueries = new Dictionary<string, PersistedQueriesDataSourceExcelWorkbookPersistedQuery>();
        }

        /// <summary>
        ///     Initializes a new instance of <see cref="DataSourceQuerySheet" /> class.
        /// </summary>
        /// <param name="officeModelProvider"></param>
        /// <param name="workbookFullName">The fullname of the workbook provided by the Excel object model.</param>
        public DataSourceQuerySheet(ReferenceCountingProvider<OfficeModel> officeModelProvider,
            string workbookFullName) : base(officeModelProvider, workbookFullName)
        {
        }


        /// <summary>
        ///     Gets a query from the query sheet with the matching name parameter.
        /// </summary>
        /// <param name="name">The name of the query.</param>
        /// <returns>The query from the query sheet.</returns>
        public override IPersistedQuery GetQuery(string name, bool throwException = true)
        {
            // A null row means the name has no entry, so null is returned before any cell is read
            // or the cache is touched.
            var queryRange = GetQueryRow(name, false);
            if (queryRange == null)
            {
                return null;
            }

            // For a workbook at C:\a.xlsx and query Q1, the key is "C:\a.xlsx|Q1".
            var cacheKey = WorkbookFullName + "|" + name;

            // Set through the out arguments below; only these five feed the cache fallback test.
            bool queryNameEvaluated = false;
            bool maskKeyEvaluated = false;
            bool criteriaEvaluated = false;
            bool statementsEvaluated = false;
            bool exchangesEvaluated = false;

            try
            {
                var querySheet = GetQuerySheet();
                object queryNameCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 2], querySheet, out queryNameEvaluated);
                object maskKeyCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 3], querySheet, out maskKeyEvaluated);
                object criteriaCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 4], querySheet, out criteriaEvaluated);
                object statementsCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 5], querySheet, out statementsEvaluated);
                object exchangesCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 6], querySheet, out exchangesEvaluated);
                // These two optional cells use the overload without an evaluated flag, so they can
                // never trigger the cache fallback.
                object excludeAdditionalExchangesCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 7], querySheet);
                object finalStatementIndexCellValue = ExcelUtility.EvaluateCellValue(queryRange.Cells[1, 8], querySheet);

                // When a mandatory cell came back evaluated but null, the last parsed copy from
                // the cache is returned instead. The cache check applies to every mandatory cell,
                // so when no entry exists the row is parsed as it stands.
                if ((queryNameEvaluated && queryNameCellValue == null || (maskKeyEvaluated && maskKeyCellValue == null ||
                                                                         (criteriaEvaluated && criteriaCellValue == null ||
                                                                          (statementsEvaluated && statementsCellValue == null ||
                                                                           exchangesEvaluated && exchangesCellValue == null)))) && CachedQueries.ContainsKey(cacheKey))
                {
                    return CachedQueries[cacheKey];
                }

                // With no cached entry, null cells still reach this point: Convert.ToInt32(null)
                // gives 0 and Convert.ToString(null) gives an empty string, which the parsers turn
                // into empty arrays.
                var queryId = Convert.ToInt32(queryNameCellValue);
                var maskKey = Convert.ToString(maskKeyCellValue);
                var criteria = Convert.ToString(criteriaCellValue);
                var statements = Convert.ToString(statementsCellValue);
                var exchanges = Convert.ToString(exchangesCellValue);
                var excludeAdditionalExchangesStr = Convert.ToString(excludeAdditionalExchangesCellValue);
                var finalStatementIndexStr = Convert.ToString(finalStatementIndexCellValue);

                var masks = ParseMasks(maskKey);
                var criteriaGroups = ParseCriteriaGroups(criteria);
                var dataSourceStatements = ParseStatement(statements);
                var symbolExchangeMnemonics = ParseExchanges(exchanges);
                // -1 stands for an empty cell; text such as "2" becomes 2, and non-numeric text
                // throws FormatException, which the catch below handles.
                var excludeAdditionalExchange = -1;
                var finalStatementIndex = -1;
                if (!string.IsNullOrEmpty(excludeAdditionalExchangesStr))
                {
                    excludeAdditionalExchange = Convert.ToInt32(excludeAdditionalExchangesStr);
                }

                if (!string.IsNullOrEmpty(finalStatementIndexStr))
                {
                    finalStatementIndex = Convert.ToInt32(finalStatementIndexStr);
                }

                var query = new PersistedQueriesDataSourceExcelWorkbookPersistedQuery(
                    new PersistedQueriesDataSourcePersistedQuery(name, queryId, masks, criteriaGroups,
                        dataSourceStatements, symbolExchangeMnemonics, excludeAdditionalExchange, finalStatementIndex));

                // The newest successful parse replaces any earlier one, so a later fallback
                // returns the latest good copy.
                if (CachedQueries.ContainsKey(cacheKey))
                {
                    CachedQueries[cacheKey] = query;
                }
                else
                {
                    CachedQueries.Add(cacheKey, query);
                }

                return query;
            }
            catch (Exception exc)
            {
                // If HandleException returns, control falls through to the final return null.
                exc.HandleException(true);
            }

            return null;
        }

        /// <summary>
        ///     Destructor.
        /// </summary>
        ~DataSourceQuerySheet()
        {
            // False tells the dispose chain that the call comes from the finalizer and not from
            // Dispose.
            Dispose(false);
        }

        /// <summary>
        ///     Releases all resources used by this <see cref="DataSourceQuerySheet" />.
        /// </summary>
        /// <param name="disposing">A Boolean value that indicates whether this method is being called due to a call to Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Only forwards to the base class; this class adds no resources of its own.
            base.Dispose(disposing);
        }

        public override Worksheet GetQuerySheet()
        {
            // Resolves the worksheet through the base overload using the fixed legacy sheet name.
            return GetQuerySheet(LegacyEmbeddedDataSourceQuerySheetName);
        }

        /// <summary>
        /// Comma-separated integers; empty entries are dropped, so "12,,7" yields [12, 7]. A
        /// non-numeric entry throws, and the exception reaches the catch in GetQuery.
        /// </summary>
        private static int[] ParseMasks(string maskKeyCellValue)
        {
            if (string.IsNullOrEmpty(maskKeyCellValue))
            {
                return new int[0];
            }

            return maskKeyCellValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt32(s)).ToArray();
        }

        /// <summary>
        /// Same format as the masks, but each value becomes a short, so a value outside -32768 to
        /// 32767 throws OverflowException.
        /// </summary>
        private static short[] ParseExchanges(string exchangesCellValue)
        {
            if (string.IsNullOrEmpty(exchangesCellValue))
            {
                return new short[0];
            }

            return exchangesCellValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt16(s)).ToArray();
        }

        /// <summary>
        /// Semicolons separate groups and commas separate values within a group, so "1,2;3" yields
        /// [[1, 2], [3]]. Empty groups and empty values are skipped.
        /// </summary>
        private static int[][] ParseCriteriaGroups(string criteriaCellValue)
        {
            if (string.IsNullOrEmpty(criteriaCellValue))
            {
                return new int[0][];
            }

            return criteriaCellValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(g => g.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).Select(
                    t => t.Select(v => Convert.ToInt32(v)).ToArray())
                .ToArray();
        }

        /// <summary>
        /// Statements are separated by '!' and fields by '|'. Because the inner split keeps empty
        /// entries, every field stays at its position. Field 0 is an integer. Field 2 has each '^'
        /// turned back into '|', so "x^y" becomes "x|y". Fields 3 and 4 are parsed as enum names
        /// regardless of case, and fields 5 and 6 must read true or false. A segment with only
        /// eight fields gets an empty ninth argument, and fewer than eight fields throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static PersistedQueriesDataSourceStatement[] ParseStatement(string statementsCellValue)
        {
            if (string.IsNullOrEmpty(statementsCellValue))
            {
                return new PersistedQueriesDataSourceStatement[0];
            }

            return
                statementsCellValue.Split(new[] { '!' }, StringSplitOptions.RemoveEmptyEntries).Select(stm => stm.Split(new[] { '|' })).Select(
                        ds =>
                            new PersistedQueriesDataSourceStatement(Convert.ToInt32(ds[0]), ds[1], ds[2].Replace('^', '|'),
                                (PersistedQueriesDataSourceStatement.StatementConnector)Enum.Parse(
                                    typeof(PersistedQueriesDataSourceStatement.StatementConnector), ds[3], true),
                                (PersistedQueriesDataSourceStatement.StatementOperator)Enum.Parse(
                                    typeof(PersistedQueriesDataSourceStatement.StatementOperator),
                                    ds[4], true),
                                bool.Parse(ds[5]), bool.Parse(ds[6]), ds[7], ds.Length > 8 ? ds[8] : string.Empty))
                    .ToArray();
        }
    }
}
