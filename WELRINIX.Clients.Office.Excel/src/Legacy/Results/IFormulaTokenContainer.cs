/*
 * Exposes a container's formula tokens as an enumerable sequence.
 */
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IFormulaTokenContainer
	{
		IEnumerable<IFormulaToken> Tokens
		{
			get;
		}
	}
}
