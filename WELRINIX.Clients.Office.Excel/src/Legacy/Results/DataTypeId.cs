/*
 * Data types a legacy value can carry, numbered from 0 with NotDefined first.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public enum DataTypeId
	{
		NotDefined,
		Integer,
		Numeric,
		VarChar,
		Bit,
		Date,
		DateTime,
		Time,
		Error
	}
}
