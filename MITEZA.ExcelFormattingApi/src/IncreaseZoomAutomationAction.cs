using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
	/// <summary>
	/// Class for increasing zoom
	/// </summary>
	public class IncreaseZoomAutomationAction : ZoomAutomationAction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="excelContext"></param>
		public IncreaseZoomAutomationAction(ExcelAutomationContext excelContext) :
			base(excelContext, "IncreaseZoom", "NAVIGATION_VIEW", true, ResourceStrings.Excel_Undo_IncreaseZoom)
		{
		}
	}
}
