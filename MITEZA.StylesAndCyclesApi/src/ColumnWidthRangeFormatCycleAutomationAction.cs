/*
 * Adds a column-count guard to the range format cycle: base preparation runs first, then a wide
 * range needs user confirmation before the cycle runs.
 */
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using MITEZA.ExcelAutomation;
using MITEZA.Notification;
namespace MITEZA.StylesAndCyclesApi
{
    public class ColumnWidthRangeFormatCycleAutomationAction : RangeFormatCycleAutomationAction
    {
        /// <summary>
        /// Selections wider than 500 columns ask for confirmation first; declining cancels the
        /// action.
        /// </summary>
        public const int LARGE_Column_COUNT_WARNING_SIZE = 500;

        public ColumnWidthRangeFormatCycleAutomationAction(ExcelAutomationContext context, string activityType, string category, FormatCycle cycle, bool useOptimizedRange = false) : base(context, activityType, category, cycle, useOptimizedRange)
        {
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // The comparison is strict, so exactly 500 columns goes ahead without a prompt.
            // Because of short-circuit evaluation, narrower ranges never reach the prompt at all.
            if (_range.ColumnCount > LARGE_Column_COUNT_WARNING_SIZE && !_automationContext.PromptManager.WarnAboutLargeSelectionSize())
            {
                throw new AutomationActionCanceledException();
            }
        }
    }
}
