/*
 * Keeps a range address and the interior colour read from it, and writes that colour back to the
 * same address on a given worksheet.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;

namespace FENDALIO.ExcelUndo
{
    internal class FillColorState
    {
        private readonly string _address;
        private readonly ColorEntity color;

        internal FillColorState(Range range)
        {
            _address = ExcelHelper.GetRangeAddress(range);
            // This using disposes the range passed to the constructor, so the caller's range is
            // spent once the state is built.
            using (var transformedRange = range)
            using (var interior = transformedRange.Interior)
            {
                color = interior.ColorEntity;
            }
        }

        internal void RecoverState(Worksheet worksheet)
        {
            using (var transfRange = worksheet.GetRange(_address))
            using (var range = transfRange)
            using (var interior = range.Interior)
            {
                // make sure we are not erasing the old color
                if (interior.ColorEntity != color)
                {
                    interior.ColorEntity = color;
                }
            }
        }
    }
}
