/*
 * Colours only the part of the selection that lies in its sheet's used range. A whole-sheet
 * selection becomes the used range itself, and any other selection becomes its intersection with
 * the used range.
 */
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;

namespace MITEZA.StylesAndCyclesApi
{
    public class AutoColorSelectionAutomationAction : AutoColorAutomationAction
    {
        public AutoColorSelectionAutomationAction(ExcelAutomationContext context, string activityType, string category, FormatCycle cycle) : base(context, activityType, category, cycle)
        {
        }

        protected override IEnumerable<Range> GetListOfRangesForAutoColor(Range selection)
        {
            using (var ws = selection.Worksheet)
            {
                // A null element in the returned array makes the base class skip colouring.
                return new[] { selection.IsEntireWorksheet ? ws.UsedRange : GetUsedRangeForAutoColor(selection) };
            }
        }

        private Range GetUsedRangeForAutoColor(Range selection)
        {
            using (var ws = selection.Worksheet)
            using (var usedRange = ws.UsedRange)
            {
                return Range.Intersect(usedRange, selection);
            }
        }
    }
}
