/*
 * Row-height cycle that runs the shared checks in the base classes and then asks for confirmation
 * when the selected range spans more than 500 rows, canceling the action if the prompt is
 * declined.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;
using MITEZA.Notification;

namespace MITEZA.StylesAndCyclesApi
{
    public class RowHeightRangeFormatCycleAutomationAction : RangeFormatCycleAutomationAction
    {
        public const int LARGE_ROW_COUNT_WARNING_SIZE = 500;

        public RowHeightRangeFormatCycleAutomationAction(ExcelAutomationContext context, string activityType, string category, FormatCycle cycle, bool useOptimizedRange = false) :
            base(context, activityType, category, cycle, useOptimizedRange)
        {

        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // _range is set by the base checks above; exactly 500 rows runs without asking.
            if (_range.RowCount > LARGE_ROW_COUNT_WARNING_SIZE)
            {
                if (!_automationContext.PromptManager.WarnAboutLargeSelectionSize())
                {
                    throw new AutomationActionCanceledException();
                }
            }
        }
    }
}
