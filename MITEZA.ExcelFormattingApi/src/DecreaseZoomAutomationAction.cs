using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Uses the shared zoom action with direction false, which means zoom out.
    /// </summary>
    public class DecreaseZoomAutomationAction : ZoomAutomationAction
    {
        /// <summary>
        /// Zooms out the active window.
        /// </summary>
        /// <param name="excelContext">Represents the current Excel environment/session</param>
        public DecreaseZoomAutomationAction(ExcelAutomationContext excelContext)
            : base(excelContext, "DecreaseZoom", "NAVIGATION_VIEW", false,
                ResourceStrings.Excel_Undo_DecreaseZoom)
        {
        }
    }
}
