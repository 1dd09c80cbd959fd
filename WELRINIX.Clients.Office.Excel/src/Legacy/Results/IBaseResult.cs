/*
 * Identifiers shared by legacy results: a correlation id and an object id.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IBaseResult
	{
		int CorrelationId
		{
			get;
			set;
		}

		int ObjectId
		{
			get;
			set;
		}
	}
}
