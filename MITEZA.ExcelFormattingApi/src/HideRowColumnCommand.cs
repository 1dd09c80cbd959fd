/*
 * Hides the rows or columns of the current selection by setting the shared hide and unhide base to
 * hide. It records usage as HideRow or HideColumn under the CELLS category.
 */
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.UsageTracking;

namespace MITEZA.ExcelFormattingApi
{
	public class HideRowColumnCommand : HideUnHideRowColumnCommandBase
	{
		public HideRowColumnCommand(ExcelAutomationContext context, RangeType destinationRangeType) : base(context, destinationRangeType, true)
		{
			string activityType =
				destinationRangeType == RangeType.Rows
					? "HideRow"
					: "HideColumn";

			CommandUsageTrackingToken = FENDALIO.UsageTracking.UsageTracking.EnableUsageTracking(
				activityType,
				"CELLS",
				true);
		}
	}
}
