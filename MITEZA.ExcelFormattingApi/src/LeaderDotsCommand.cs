/*
 * Toggles leader dots in the number format of the selected cells. Validation fails when
 * CheckSelectionForProtectedOptions flags the selection. Execute registers an undo step unless
 * quick-key undo is disabled, then parses the current format, flips its leader-dots flag, and
 * writes the rebuilt string back, so running it twice restores the original flag.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Utilities.Helper;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelFormatting;
using FENDALIO.UsageTracking;
using MITEZA.Localization;
using FENDALIO.ExcelUndo;
namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Adds leader dots to the right side of cell values. Toggles the presence of leader dots.
    /// </summary>
    public class LeaderDotsCommand : RangeCommandBase
    {
        public LeaderDotsCommand(ExcelAutomationContext context, string activityType, string category)
            : base(context, RangeType.Cells, false)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(activityType, category, true);
        }

        /// <summary>
        /// Undo cannot be turned off for this command.
        /// </summary>
        protected override bool CanDisableUndo
        {
            get { return false; }
        }

        protected override bool CommandValidate(Range selection)
        {
            if (CheckSelectionForProtectedOptions(selection))
                return false;
            return true;
        }

        protected override void Execute(Range selection)
        {
            if (DisableUndo == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.No)
            {
                RegisterCommandUndoOnSuccess(RangeUndoStep.Create(selection), ResourceStrings.Excel_Undo_LeaderDots, true);
            }

            // One format, built from the format the selection reports, is written back to the
            // whole selection.
            NumberFormat numFmt = new NumberFormat(selection.NumberFormat);
            numFmt.IsLeaderDots = (!numFmt.IsLeaderDots);
            selection.NumberFormat = numFmt.ToString();
        }
    }
}
