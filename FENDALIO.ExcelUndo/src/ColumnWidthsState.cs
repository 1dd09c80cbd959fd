/*
 * Captures a range's column width, standard-width flag and indent level by address, and later
 * writes them back on a given worksheet. The width and the standard-width flag are read from the
 * range's entire column, while the indent level is read from the range itself.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;

namespace FENDALIO.ExcelUndo
{
	internal class ColumnWidthsState
    {
		private readonly string _address;
        private readonly double _colWidth;
        private readonly int? _rangeIndentLevel;
        private readonly bool? _useStandartWidth;

        internal ColumnWidthsState(Range range)
        {
            _address = ExcelHelper.GetRangeAddress(range);
            using (var column = range.EntireColumn)
            {
                _useStandartWidth = column.UseStandardWidth;
                _colWidth = (double)column.ColumnWidth;
            }
            _rangeIndentLevel = range.IndentLevel;
        }

        internal void RecoverState(Worksheet worksheet)
        {
            using (Range range = worksheet.GetRange(_address))
            using (Range column = range.EntireColumn)
            {
                // workaround as sometimes the indent changes the width of the column
                if (_rangeIndentLevel != null && _rangeIndentLevel < range.IndentLevel && _colWidth < (double)range.ColumnWidth)
                {
                    // This runs only when the recorded indent is lower than the current one and
                    // the recorded width is narrower than the current width. A null recorded
                    // indent skips it.
                    range.UseStandardWidth = true;
                    range.IndentLevel = _rangeIndentLevel;
                }
                // Only set back what is different.
                if (column.UseStandardWidth != _useStandartWidth)
                {
                    column.UseStandardWidth = _useStandartWidth;
                }
                // The width is read again after the steps above, so a width already brought back
                // by the standard-width change is not written a second time.
                if ((double)column.ColumnWidth != _colWidth)
                {
                    column.ColumnWidth = _colWidth;
                }
            }
        }                
        
    }
}
