/*
 * Records a run of rows or columns on one sheet so they can be hidden again as a single block.
 * Spans of the same mode on a sheet with the same name that touch or overlap are combined with
 * CanMerge and Merge. RehideRowsAndColumns then hides the whole run and disposes the sheet.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ComWrappers;
using System;

namespace MITEZA.Trace
{
    internal class RangeSpanReHideInfo : IReHideInfo
    {
        internal enum SpanMode { Rows, Columns }

        private readonly Worksheet _sheet;
        private int _start;
        private int _end;
        private readonly SpanMode _mode;

        internal RangeSpanReHideInfo(Worksheet sheetClone, int start, int end, SpanMode mode)
        {
            _sheet = sheetClone;
            _start = start;
            _end = end;
            _mode = mode;
        }

        internal bool CanMerge(RangeSpanReHideInfo other)
        {
            if (other == null || _mode != other._mode)
                return false;

            if (_sheet.Name != other._sheet.Name)
                return false;

            // This is an overlap-or-adjacency test. With this span at 5..8, a span at 9..12 passes
            // (9 <= 9, 12 >= 4), but a span at 10..12 fails.
            return other._start <= _end + 1 && other._end >= _start - 1;
        }

        /// <summary>
        /// _start and _end both widen, so a span that starts before this one's start is taken in
        /// below it as well.
        /// </summary>
        internal void Merge(RangeSpanReHideInfo other)
        {
            if (!CanMerge(other)) return;
            _start = Math.Min(_start, other._start);
            _end = Math.Max(_end, other._end);
            // Only the merged-away span's sheet is released; this instance keeps its own for
            // rehiding.
            other._sheet?.Dispose();
        }

        public void RehideRowsAndColumns()
        {
            try
            {
                if (_mode == SpanMode.Rows)
                {
                    using (var span = _sheet.GetRange(_start, 1, _end, 1).EntireRow)
                    {
                         span.Hidden = true;
                    }
                }
                else
                {
                    using (var span = _sheet.GetRange(1, _start, 1, _end).EntireColumn)
                    {
                         span.Hidden = true;
                    }
                }
            }
            finally
            {
                // The sheet is disposed even if hiding throws, so an instance rehides only once.
                _sheet?.Dispose();
            }
        }
    }
}
