/*
 * Inserts rows or columns at the selection, depending on the destination type given at
 * construction, which also picks the usage-tracking name. CommandValidate uses the base class
 * checks to reject whole-worksheet selections, sheets whose protection forbids the insert, and
 * mixed, overlapping or mismatched selections. Execute registers an undo step when single-step
 * undo is enabled, then runs the base class's per-area insertion. The internal Execute overload
 * inserts a given count at a given size and registers no undo step. In both, an
 * InvalidOperationException about possible data loss becomes a toast, while other exceptions
 * propagate.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using System;
using System.Linq;
using MITEZA.Localization;
namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Inserts a row or column at the active cell or range selection in the Active worksheet.
    /// </summary>
    public class InsertRowColumnCommand : InsertDeleteRowColumnCommandBase
    {
        public InsertRowColumnCommand(ExcelAutomationContext context, RangeType destinationRangeType)
            : base(context, destinationRangeType)
        {
            string functionName = destinationRangeType == RangeType.Rows? "InsertRow": "InsertColumn";
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(functionName,
                "CELLS", true);
        }

        protected override bool CommandValidate(Range selection)
        {
            // A whole-sheet selection is refused before the protection and shape checks run.
            if (selection.IsEntireWorksheet)
            {
                return false;
            }
            if (IsSheetProtected(selection, CommandType.Insert))
            {
                return false;
            }
            if (IsNonContigiousSelection(selection))
                return false;
            return true;
        }

        protected override void Execute(Range selection)
        {
            try
            {
                if (DestinationRangeType == RangeType.Columns)
                {
                    // The undo step is created from the selection before the columns move.
                    if (this.SingleStepUndoEnabled())
                    {
                        RegisterCommandUndoOnSuccess(InsertColumnsUndoStep.Create(selection), ResourceStrings.Excel_Undo_InsertColumns, true);
                    }
                    ColumnsOperation(selection, CommandType.Insert);
                }
                else if (DestinationRangeType == RangeType.Rows)
                {
                    if (this.SingleStepUndoEnabled())
                    {
                        RegisterCommandUndoOnSuccess(InsertRowsUndoStep.Create(selection), ResourceStrings.Excel_Undo_InsertRows, true);
                    }
                    RowsOperation(selection, CommandType.Insert);
                }
            }
            catch (System.InvalidOperationException ex)
            {
                // The error is recognised by its message text; string.Empty fills the warning's
                // placeholder, and the appended resource string explains that non-blank cells
                // cannot be shifted.
                if (ex.Message.Contains("To prevent possible loss of data"))
                {
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.Excel_ShortCutKeys_IneligibleSelectionWarning, string.Empty) + ResourceStrings.Excel_ShortCutKeys_CannotShiftNonBlankCells, ToastNotificationType.Warning);
                }
                else
                    throw;
            }
        }

        internal void Execute(Range selection, int InsertCount, double Width)
        {
            try
            {
                if (DestinationRangeType == RangeType.Columns)
                {
                    ColumnsOperation(selection, CommandType.Insert, InsertCount, Width);
                }
                else if (DestinationRangeType == RangeType.Rows)
                {
                    // For rows, the Width argument is passed on as the row height.
                    RowsOperation(selection, CommandType.Insert, InsertCount, Width);
                }
            }
            catch (System.InvalidOperationException ex)
            {
                if(ex.Message.Contains("To prevent possible loss of data"))
                {
                    // Same handling as Execute, but shown as a notification rather than a warning.
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.Excel_ShortCutKeys_IneligibleSelectionWarning, string.Empty) + ResourceStrings.Excel_ShortCutKeys_CannotShiftNonBlankCells, ToastNotificationType.Notification);
                }
                else
                    throw;
            }
        }
    }
}
