/*
 * A result that holds an error as a single Value.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IErrorResult
	{
		Value Value
		{
			get;
			set;
		}
	}
}
