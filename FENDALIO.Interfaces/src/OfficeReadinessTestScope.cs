/*
 * None 0, ExcelOnly 1 and All 2. ExcelAutomationEnabled aliases 1, and the later members are
 * single bits from 4 to 1024.
 */
namespace FENDALIO.Interfaces
{
	public enum OfficeReadinessTestScope
	{
		None,
		ExcelOnly,
		All,
		ExcelAutomationEnabled = ExcelOnly,
		Local = 4,
		Host = 8,
		Standard = 16,
		WhenActivePresentation = 32,
		OfApplication = 64,
		OfficeApplication = 128,
		OfAnyPivotComActiveDocument = 256,
		OfficeApplicatonIsReady = 512,
		OfficeWindowIsActive = 1024
	}
}
