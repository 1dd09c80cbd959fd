/*
 * An auditable result that holds a single Value.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IScalarResult : IAuditableResult
	{
		Value Value
		{
			get;
			set;
		}
	}
}
