namespace FENDALIO.Interfaces
{
	/// <summary>
	/// Picks which Office applications a readiness test covers.
	/// </summary>
	public enum OfficeReadinessTestScope
	{
		None,
		ExcelOnly,
		All
	}
}
