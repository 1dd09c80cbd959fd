/*
 * Colours every worksheet of the selection's workbook, returning one used range per sheet for the
 * base class to process.
 */
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;

namespace MITEZA.StylesAndCyclesApi
{
    public class AutoColorWorkbookAutomationAction : AutoColorAutomationAction
    {
        public AutoColorWorkbookAutomationAction(ExcelAutomationContext context, string activityType, string category, FormatCycle cycle) : base(context, activityType, category, cycle)
        {
        }

        protected override IEnumerable<Range> GetListOfRangesForAutoColor(Range selection)
        {
            using (var worksheet = selection.Worksheet)
            using (var workbook = worksheet.Workbook)
            using (var worksheets = workbook.Worksheets)
            {
                // ToList reads each used range now, before the worksheets collection and the
                // workbook and worksheet wrappers are disposed.
                return worksheets.Select(ws => ws.UsedRange).ToList();
            }
        }
    }
}
