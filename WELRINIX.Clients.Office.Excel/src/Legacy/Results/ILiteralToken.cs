/*
 * A formula token that also exposes its literal text.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface ILiteralToken : IFormulaToken, System.ICloneable
	{
		string Literal
		{
			get;
		}
	}
}
