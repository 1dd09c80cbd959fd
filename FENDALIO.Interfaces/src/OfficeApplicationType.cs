/*
 * EXCEL 0, POWERPOINT 1 and WORD 2. The mixed-case names alias the same values.
 */
namespace FENDALIO.Interfaces
{
	public enum OfficeApplicationType
	{
		EXCEL,
		POWERPOINT,
		WORD,
		Excel = EXCEL,
		PowerPoint = POWERPOINT,
		Word = WORD
	}
}
