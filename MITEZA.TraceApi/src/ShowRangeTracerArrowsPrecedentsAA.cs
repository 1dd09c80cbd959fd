using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using System;

namespace MITEZA.TraceApi
{
    /// <summary>
    /// Draws Excel precedent tracer arrows for every cell in the selection.
    /// </summary>
    public class ShowRangeTracerArrowsPrecedentsAA : RangeCommandBase
    {
        /// <summary>
        /// Selections above 10,000 cells, e.g. A1:J1001 with 10,010 cells, trigger the size prompt.
        /// </summary>
        protected override int CellCountWarningThreshold => 10000;

        public ShowRangeTracerArrowsPrecedentsAA(ExcelAutomationContext context)
            : base(context, RangeType.Cell, false)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking("ShowTracePrecendentArrows", "AUDITING", true);
        }
        
        /// <summary>
        /// Undo is not disabled for this command.
        /// </summary>
        protected override bool CanDisableUndo => false;

        protected override bool CommandValidate(Range selection)
        {
            // The base result is ignored; only the checks below decide.
            base.CommandValidate(selection);

            string noPrecedentsWarning = ResourceStrings.Excel_ShortCutKeys_TracePrecedents_NoRefs;

            // Can NOT show tracer arrows on protected worksheets.
            using (var ws = selection.Worksheet) if (ws.IsProtected) return false;

            // Can NOT show tracer arrows on entire column/row references.
            using (var areas = selection.Areas)
            {
                // One whole row or column area among several still blocks the whole command.
                for (int i = 0; i < areas.Count; ++i) using (var area = areas[i])
                {
                    if (area.IsEntireRow || area.IsEntireColumn)
                    {
                        ToastNotificationManager.Instance.Show(noPrecedentsWarning, ToastNotificationType.Warning);
                        return false;
                    }
                }
            }

            // If selection is larger that 10,000 cells, ask the user for confirmation first, as tracer
            // arrow logic can take a very long time to complete.
            if (selection.CellCount > CellCountWarningThreshold && _automationContext.PromptManager.WarnAboutLargeSelectionSize())
                return false;

            // Notify the user if there are no precedents.
            if (!selection.HasPrecedents)
            {
                ToastNotificationManager.Instance.Show(noPrecedentsWarning, ToastNotificationType.Warning);

                return false;
            }

            return true;
        }

        protected override void Execute(Range selection)
        {
            // true selects precedents; the dependents command passes false.
            selection.DoShowRangeTracerArrowsCommand(true);
        }
    }
}
