/*
 * Names Office hosts by number; ExcelPlugin and EXCEL equal Excel, and POWERPOINT11 equals
 * PowerPoint.
 */
namespace FENDALIO.Utilities.Enums
{
	public enum OfficeApplicationId
	{
		Excel,
		PowerPoint,
		Word,
		Outlook,
		ExcelConsole = 4,
		BdcVba = 5,
		SdkUnknownDocument = 6,
		None = -1,
		ExcelPlugin = Excel,
		EXCEL = Excel,
		POWERPOINT11 = PowerPoint,
	}
}
