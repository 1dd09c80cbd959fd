/*
 * A function parameter with display and evaluated values and a set flag; ClearValue clears it.
 */
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IParameter
	{
		bool IsValueSet
		{
			get;
			set;
		}

		void ClearValue();

		string DisplayValue
		{
			get;
			set;
		}

		string EvaluatedValue
		{
			get;
		}
	}
}
