/*
 * A cloneable formula token with its start position, text in either culture and an optional
 * numeric reading.
 */
using System;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IFormulaToken : ICloneable
	{
		int TokenStart
		{
			get;
		}

		IFormulaToken Clone();

		string ToString(bool useEnglishCulture);

		bool TryGetNumericValue(out double val);
	}
}
