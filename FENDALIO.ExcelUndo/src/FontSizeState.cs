/*
 * Reverses a relative font size change on a range. It stores the size delta and its direction
 * rather than the old size, and on recovery it subtracts the delta if the font had been increased
 * and adds it otherwise. When the range reports a negative font size, the range is split in two.
 * The part inside the sheet's used range is adjusted cell by cell through ProperEnumerate, and the
 * part outside it is adjusted in a single call.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using static FENDALIO.ExcelWrappers.Utils.NativeImports;
using System;

namespace FENDALIO.ExcelUndo
{
    internal class FontSizeState
    {
        private readonly string _address;

        private readonly double _fontSize;

        private bool _isFontSizeIncreased;

        private ProperEnumerateRangeCallback RangeCallback;

        internal FontSizeState(Range range, bool isFontSizeIncreased, double fontSize)
        {
            _address = ExcelHelper.GetRangeAddress(range);
            _fontSize = fontSize;
            _isFontSizeIncreased = isFontSizeIncreased;
            // The callback wraps each native cell in a Range wrapper, applies the delta, disposes
            // the wrapper and returns true for every cell.
            RangeCallback = (cell, state, formula, value, row, col) =>
            {
                using (var rcell = Range.CreateWrapper(cell))
                {
                    DoCellCallback(rcell, formula, value);
                }
                return true;
            };
        }

        private void DetermineUsedAndNonUsedRanges(Range inRange, out Range outUsed, out Range outNonUsed)
        {
            outUsed = inRange.IntersectWithUsedRange();
            // outNonUsed is what remains of inRange once outUsed is removed.
            outNonUsed = inRange.SubtractUsedRange(outUsed);
        }

        private void DoCellCallback(Range cell, string formula, string value)
        {
            using (var font = cell.Font)
            {
                if (_isFontSizeIncreased)
                {
                    // For example, text raised by 2 from 11 to 13 is lowered here to 13 - 2 = 11.
                    font.Size -= _fontSize;
                }
                else
                {
                    font.Size += _fontSize;
                }
            }
        }

        internal void RecoverState(Worksheet worksheet)
        {
            Range used = null;
            Range nonUsed = null;
            using (var range = worksheet.GetRange(_address))
            using (var font = range.Font)
            {
                if (font.Size < 0)
                {
                    DetermineUsedAndNonUsedRanges(range, out used, out nonUsed);
                    // Each part is disposed after use. The null checks cover a range that lies
                    // wholly inside or wholly outside the used range.
                    if (used != null)
                    {
                        used.ProperEnumerate(RangeCallback, false, true, true);
                        used.Dispose();
                    }
                    if (nonUsed != null)
                    {
                        DoCellCallback(nonUsed, string.Empty, string.Empty);
                        nonUsed.Dispose();
                    }
                }
                else
                {
                    if (_isFontSizeIncreased)
                    {
                        font.Size -= _fontSize;
                    }
                    else
                    {
                        font.Size += _fontSize;
                    }
                }
            }
        }
    }
}
