/*
 * Colours the used range of the selection's worksheet, returned as a one-item list.
 */
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;

namespace MITEZA.StylesAndCyclesApi
{
    public class AutoColorWorksheetAutomationAction : AutoColorAutomationAction
    {
        public AutoColorWorksheetAutomationAction(ExcelAutomationContext context, string activityType, string category, FormatCycle cycle) : base(context, activityType, category, cycle)
        {
        }

        protected override IEnumerable<Range> GetListOfRangesForAutoColor(Range selection)
        {
            var list = new List<Range>();

            using (var worksheet = selection.Worksheet)
                list.Add(worksheet.UsedRange);

            return list;
        }
    }
}
