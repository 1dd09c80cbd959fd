/*
 * Removes tracer arrows from the selection's worksheet, after first checking that there are any to
 * remove. CommandValidate throws when the selection has protected cells. It shows a warning toast
 * and returns false when the sheet has no shapes or when no shape counts as an arrow. Execute then
 * clears the arrows and puts the user's sheet selection and active sheet back as they were.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using System;

namespace MITEZA.TraceApi
{
    public class ClearWorksheetTraceArrowsCommand : RangeCommandBase
    {
        public ClearWorksheetTraceArrowsCommand(ExcelAutomationContext _automationContext) : base(_automationContext, RangeType.Cell, false)
        {
            CommandUsageTrackingToken = FENDALIO.UsageTracking.UsageTracking.EnableUsageTracking("ClearArrows", "AUDITING", true);
        }

        protected override bool CommandValidate(FENDALIO.ExcelWrappers.Range selection)
        {
            base.CommandValidate(selection);

            // A selection with protected cells stops the command with an exception rather than a
            // false return, so no toast is shown for it.
            if (CheckSelectionForProtectedCells(selection))
                throw new Exception(ProtectedSheetWarning);

            using (var worksheet = selection.Worksheet)
            using (var shapes = worksheet.Shapes)
            {
                if (shapes.Count == 0)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_NoTracerArrowsToRemoveWarning, ToastNotificationType.Warning);
                    return false;
                }

                bool hasArrowsToRemove = false;

                // A shape whose Placement read throws is counted as a tracer arrow, and the first
                // such shape ends the scan; shapes that read without error are passed over.
                for (int i = 0; i < shapes.Count; i++)
                {
                    using (var shape = shapes[i])
                    {
                        try
                        {
                            var position = shape.Placement;
                        }
                        catch (Exception)
                        {
                            hasArrowsToRemove = true;
                            break;
                        }
                    }
                }

                if (!hasArrowsToRemove)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_NoTracerArrowsToRemoveWarning, ToastNotificationType.Warning);
                    return false;
                }
            }

            return true;
        }

        protected override void Execute(FENDALIO.ExcelWrappers.Range selection)
        {
            // When there is no active window, nothing is cleared and no error is raised.
            if (_automationContext.ExcelApplication.TryGetActiveWindow(out var window))
            {
                // The selected sheets are captured before worksheet.Select changes the selection,
                // so the original multi-sheet selection can be restored afterwards; all three
                // objects are disposed when the block ends.
                using (window)
                using (var sheets = window.SelectedSheets)
                using (var worksheet = selection.Worksheet)
                {
                    // make selected worksheet the active worksheet
                    worksheet.Select(true);

                    //remove all trace arrows
                    worksheet.ClearArrows();

                    //select back original selected worksheets
                    sheets?.Select();

                    // finally activate active worksheet since above line of code selects last selected 
                    //worksheet as active as well.

                    worksheet.Activate();
                }
            }
        }
    }
}
