/*
 * Represents a referenced Excel range in a trace as an expandable node whose sub-ranges are loaded
 * in pages. The constructor counts how many sub-ranges the range splits into, and for a single row
 * or column it takes a header from the first cell. Traversal paths are delegated to the parent
 * node. LoadMoreSubRange appends each page and moves the offset forward.
 */
using FENDALIO.ExcelWrappers;
using Newtonsoft.Json;
using MITEZA.ExcelWrappers;
using MITEZA.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MITEZA.Trace.Models
{
    public class ListRange : ExcelSheetObject, IExpandable
    {
        public override TraceObjectType TraceType => TraceObjectType.ListRange;

        private string _header;

        public override string Header
        {
            get
            {
                return _header;
            }
        }

        public override string Value => ResourceStrings.Trace_RangePrecedent;

        public int TotalSubrangeSize { get; private set; } = 0;
        public int SubRangeOffSet { get; private set; }
        public bool IsNotEntireRowOrCol { get => _isNotEntireRoworCol; set =>_isNotEntireRoworCol = value; }

        private bool _isNotEntireRoworCol = true;
        public List<IExpression> SubRanges { get; set; }


        [JsonIgnore]
        [ComVisible(false)]
        public IExpandable Parent;

        /// <summary>
        /// This reads through Parent, so Parent must be set. It returns the parent's own set, not a
        /// copy.
        /// </summary>
        [JsonIgnore]
        [ComVisible(false)]
        public ISet<string> TraversalPath => Parent.TraversalPath;

        public ListRange(Range xlRange, ExcelAddressData originalAddress, bool isWbOpen, ExcelAddressData rootAddressData, IExpandable parent, int start, string originalStr)
            : base(xlRange, originalAddress, isWbOpen, rootAddressData, start, originalStr)
        {
            // A block with several rows and columns counts one sub-range per row and gets no
            // header, so 10 rows by 3 columns gives 10. A single 10-cell column also gives 10 and
            // takes its first cell's column header. A single row, or a single cell, counts its
            // columns and takes the row header.
            if(xlRange.RowCount > 1 && xlRange.ColumnCount > 1)
            {
                _header = null;
                TotalSubrangeSize = xlRange.RowCount;
            }
            else
            {
                if (xlRange.RowCount > 1)
                {
                    TotalSubrangeSize = xlRange.RowCount;
                    using (var firstCell = xlRange.First())
                        _header = firstCell.GetColumnHeader();
                }
                else
                {
                    TotalSubrangeSize = xlRange.ColumnCount;
                    using (var firstCell = xlRange.First())
                        _header = firstCell.GetRowHeader();
                }
            }
            SubRangeOffSet = 0;
            Parent = parent;
        }

        public void LoadMoreSubRange(IEnumerable<IExpression> subranges)
        {
            // Nothing here creates SubRanges, so it must be assigned before the first call. The
            // offset grows by the number of items added, for example from 20 to 30 after a page of
            // ten.
            SubRanges.AddRange(subranges);
            SubRangeOffSet += subranges.Count();
        }

    }
}
