/*
 * Holds a query result grid as an array of row value arrays, fronted by key-group collections for
 * rows, columns and summary statistics. A cell is read by passing a row group and a column group
 * to ordinalAccessor, which yields the index into rows and the position within that row, so Sort
 * reorders row groups and leaves rows in place. Sort looks up columns in the "key" index, so
 * CreateIndexes must run before it. After DisposeManaged, every method that calls GuardDispose
 * throws ObjectDisposedException.
 */
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Models.OfficeDocument;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Services.Common.Client;
using WELRINIX.Services.Common.Client.DataContract;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    public class ProductQueryResults : RemoteObject, IProductQueryResults, IDisposable
    {
        protected static readonly int[] primaryKey = { 1 };
        protected static readonly int[] fieldKey = new int[1];
        public static readonly List<string> NumericTypes = new List<string> { "numeric", "int" };
        public static readonly List<string> StringTypes = new List<string> { "varchar", "nstring" };

        public const string NotMeaningfulValue = "NM";

        private bool isDisposed;
        /// <summary>
        /// Indexed by the rowIndex passed to AddRow; it is never allocated in this class, so it
        /// must be sized before rows are added.
        /// </summary>
        protected object[][] rows;
        /// <summary>
        /// Passed to SortComparer, where each sort column derives its null marker from it.
        /// </summary>
        protected string nullValue;
        /// <summary>
        /// Maps a (row group, column group) pair to (index into rows, index within that row), and
        /// must be set before GetValue is called.
        /// </summary>
        protected Func<KeyGroup, KeyGroup, KeyValuePair<int, int>> ordinalAccessor;

        /// <summary>
        /// The mixed-case names are aliases, so Column equals ITEMSDOWNCOLUMN, Row equals
        /// ITEMSACROSSROW and Split equals SPLIT.
        /// </summary>
        public enum OrientationTypes
        {
            ITEMSDOWNCOLUMN,
            ITEMSACROSSROW,
            SPLIT,
            Column = ITEMSDOWNCOLUMN,
            Row = ITEMSACROSSROW,
            Split = SPLIT
        }

        public OrientationTypes Orientation { get; set; }

        public IKeyGroupCollection ColumnKeyGroups
        {
            get { return InternalColumnKeyGroups; }
        }

        protected KeyGroupCollection InternalColumnKeyGroups { get; set; }

        public IKeyGroupCollection RowKeyGroups
        {
            get { return InternalRowKeyGroups; }
        }

        protected KeyGroupCollection InternalRowKeyGroups { get; set; }

        public IKeyGroupCollection RowKeyStatisticsGroups
        {
            get { return InternalRowKeyStatisticsGroups; }
        }

        protected KeyGroupCollection InternalRowKeyStatisticsGroups { get; set; }
        
        public FieldInformation[] Headers { get; protected set; }

        protected ProductQueryResults Origin { get; set; }

        protected ProductQueryOperationRequest Request { get; set; }

        public string KeyPerspective { get; protected set; }

        public IDictionary<string, ICollection<string>> ExtensionProperties { get; protected set; }

        public object[][] SummaryStatistics { get; protected set; }

        protected void GuardDispose()
        {
            if (isDisposed)
            {
                var exception = new ObjectDisposedException("ProductQueryResults");
                exception.Data.Add("SuppressAssertion", true);
                exception.Data.Add("SuppressReport", true);
                throw exception;
            }
        }

        public void AddRow(int rowIndex, object[] row, bool internStrings = false)
        {
            GuardDispose();

            // Interning makes repeated string cells share one instance.
            if (internStrings)
            {
                for (int j = 0; j < row.Length; j++)
                {
                    string stringValue = row[j] as string;
                    if (stringValue != null)
                    {
                        row[j] = string.Intern(stringValue);
                    }
                }
            }

            // Element 1 of the row becomes the group's single key and element 0 its caption, so a
            // row needs at least two values; rowIndex is given to the group and is also the slot
            // the row is stored in.
            var group = new KeyGroup(InternalRowKeyGroups, rowIndex, new[] { Convert.ToString(row[1]) }, Convert.ToString(row[0]));
            RowKeyGroups.Add(group);

            rows[rowIndex] = row;
        }

        public void CreateSummaryStatisticsKeyGroups()
        {
            // Each statistics row yields a group keyed by its first value with an empty caption,
            // indexed by its position in SummaryStatistics.
            int statisticsCount = SummaryStatistics == null ? 0 : SummaryStatistics.Count();

            if (statisticsCount > 0)
            {
                for (int statIndex = 0; statIndex < statisticsCount; statIndex++)
                {
                    object[] row = SummaryStatistics[statIndex];
                    var group = new KeyGroup(InternalRowKeyStatisticsGroups, statIndex, new[] { Convert.ToString(row[0]) }, "");
                    RowKeyStatisticsGroups.Add(group);
                }
            }
        }

        public void CreateIndexes()
        {
            GuardDispose();
            // Keys each column group by "k" plus its original index, such as "k3", which is the
            // form SortComponent keys use.
            InternalColumnKeyGroups.CreateIndex("key", g => ProductQueryResultsUtilities.KeyFromIndex(g.OriginalIndex));
        }

        public void Sort(SortComponent[] sortComponents, bool sortRows = true)
        {
            GuardDispose();

            KeyGroupCollection keyGroups;
            IDictionary<string, KeyGroup> byKeyGroups;

            if (sortRows)
            {
                keyGroups = InternalRowKeyGroups;
                byKeyGroups = InternalColumnKeyGroups.GetIndex("key");
            }
            else
            {
                // Only row sorting exists; asking for column sorting throws.
                throw new NotImplementedException();
            }

            Func<KeyGroup, KeyGroup, object> valueAccessor = (keyGroup1, keyGroup2) => GetValue(keyGroup1, keyGroup2);

            // Each sort component's key must be present in the "key" index; components apply in
            // the given order, and each row group is compared on its value in that column.
            var comparer = new SortComparer(valueAccessor,
                                            sortComponents.Select(c => new KeyValuePair<KeyGroup, bool>(byKeyGroups[c.Key], c.Ascending)),
                                            nullValue);
            keyGroups.Sort(comparer);
        }

        public Dictionary<string, object>[] GetRows(int start, int count)
        {
            GuardDispose();

            // Rows come back in the current sort order starting at start, and each dictionary is
            // keyed by the column keys made by KeyFromIndex, such as "k0".
            var rowKeyGroups = RowKeyGroups.GetRange(start, count);
            var columnKeyGroups = ColumnKeyGroups.GetRange(0, ColumnKeyGroups.Count);
            var result = new Dictionary<string, object>[rowKeyGroups.Count];

            int rowOffset = 0;
            foreach (var rowKeyGroup in rowKeyGroups)
            {
                var row = result[rowOffset] = new Dictionary<string, object>();

                int columnOffset = 0;
                foreach (var columnKeyGroup in columnKeyGroups)
                {
                    row[ProductQueryResultsUtilities.KeyFromIndex(columnKeyGroup.OriginalIndex)] = GetValue(rowKeyGroup, columnKeyGroup);
                    columnOffset++;
                }
                rowOffset++;
            }

            return result;
        }

        public object GetValue(KeyGroup rowKeyGroup, KeyGroup columnKeyGroup)
        {
            GuardDispose();

            var ordinals = ordinalAccessor(rowKeyGroup, columnKeyGroup);
            // Both ordinals come from ordinalAccessor, so neither group's position in its
            // collection matters here.
            return rows[ordinals.Key][ordinals.Value];
        }

        public string GetNumberFormat(KeyGroup keyGroup)
        {
            // Dates use the current culture's short date pattern in lower case, so for example
            // "M/d/yyyy" becomes "m/d/yyyy"; an int column with no format gets "0", and anything
            // else returns NumberFormat unchanged, possibly null or empty.
            if (keyGroup.DataType == "date")
            {
                return DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToLowerInvariant();
            }

            if (keyGroup.DataType == "int" && string.IsNullOrEmpty(keyGroup.NumberFormat))
            {
                return "0";
            }

            return keyGroup.NumberFormat;
        }

        public int ColumnCount
        {
            get { return ColumnKeyGroups.Count; }
        }

        public int RowCount
        {
            get { return RowKeyGroups.Count; }
        }

        public int SelectedRowCount
        {
            get
            {
                var count = RowKeyGroups.SelectedCount;
                // When no rows are selected, every row counts as selected.
                return count != 0 ? count : RowKeyGroups.Count;
            }
        }
        private static IEnumerable<KeyValuePair<int, object>> GetValueKeyComponents(KeyGroupCollection keyGroups, KeyGroup keyGroup)
        {
            int position = 0;
            foreach (int index in keyGroups.KeyIndexes)
            {
                if (position < keyGroup.Keys.Length)
                {
                    yield return new KeyValuePair<int, object>(index, keyGroup.Keys[position]);
                }
                position++;
            }
        }

        public override void DisposeManaged()
        {
            // Clears the references so the data can be collected, disposes the row and column
            // collections, and disposes the statistics collection only when one exists.
            base.Dispose();

            KeyPerspective = null;
            SummaryStatistics = null;
            Headers = null;
            Origin = null;
            rows = null;
            ExtensionProperties = null;

            InternalRowKeyGroups.Dispose();
            InternalColumnKeyGroups.Dispose();

            if (InternalRowKeyStatisticsGroups != null)
            {
                InternalRowKeyStatisticsGroups.Dispose();
            }

            InternalRowKeyGroups = null;
            InternalColumnKeyGroups = null;
            InternalRowKeyStatisticsGroups = null;
            Headers = null;
            isDisposed = true;
            
            if (!RemoteHost.IsEnabled)
            {
                CommonUtilities.CompactMemory();
            }
        }

        public ProductQueryResults() : base(true) { }
    }
}
