/*
 * Unhides rows or columns through the shared hide and unhide base class, passing false as its
 * third argument. It also records usage tracking under the CELLS category with a name chosen by
 * the range type.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;

namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Responsible to perform and undo "UnHide Row Column" command(s). 
    /// </summary>
    public class UnHideRowColumnCommand : HideUnHideRowColumnCommandBase
    {
        #region Constructors
        public UnHideRowColumnCommand(ExcelAutomationContext context, RangeType destinationRangeType) : base(context, destinationRangeType, false)
        {
            // Row gives "UnHideRow"; any other range type gives "UnHideColumn".
            string unhideRowColumn = destinationRangeType == RangeType.Row ?
                                        "UnHideRow" :
                                        "UnHideColumn";

            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(unhideRowColumn, "CELLS", true);
        }
        #endregion
    }
}
