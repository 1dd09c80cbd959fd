/*
 * A worksheet range command that sets up usage tracking when constructed, rejects a selection only
 * when it has several areas, and otherwise passes the whole range to Copy.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;

namespace MITEZA.ExcelCopyPasteApi
{
    /// <summary>
    /// Copies the selection to the clipboard; only multi-area selections are rejected, with a
    /// toast.
    /// </summary>
    public class CopyRangePropertiesCommand : RangeCommandBase
    {
        public CopyRangePropertiesCommand(ExcelAutomationContext context) : base(context, RangeType.ExcelWorksheet)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking("CopyRangeProperties", "COPY_PASTE", isMicrosoftApplicationFeature: true);
        }

        protected override bool CommandValidate(Range selection)
        {
            // Unlike the clever-copy commands, this does not call base.CommandValidate, so no
            // protection, merged-cell or shape checks run here.
            return !CheckAndShowToastAboutMultipleAreaRange(selection);
        }

        protected override void Execute(Range selection)
        {
            selection.Copy();
        }
    }
}
