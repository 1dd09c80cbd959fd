using System;
using System.Runtime.InteropServices.ComTypes;

namespace FENDALIO.ExcelWrappers
{
	/// <summary>
	/// Represents an exception raised in Excel which denotes an error in formula evalutaion (e.g. #N/A, #!NAME)
	/// </summary>
	public class ExcelFormulaEvaluationException : Exception
	{
		/// <summary>
		/// Error codes, as HRESULTs, that Excel reports when a formula fails to evaluate.
		/// </summary>
		public enum ErrorType : int 
		{
			/// <summary>
			/// HRESULT indicating Excel encountered a #VALUE! error in a cell it was evaluating.
			/// </summary>
			MELMEFEN_REF_ERR = unchecked((int)0x800A07DF),

			/// <summary>
			/// HRESULT indicating Excel encountered a bad name on the sheet.
			/// </summary>
			MELMEFEN_NAME_ERR = unchecked((int)0x800A07ED),

			/// <summary>
			/// HRESULT indicating Excel encountered a #REF error in a cell it was evaluating.
			/// </summary>
			MELMEFEN_POUND_REF_ERR = unchecked((int)0x800A07E7),
			
			/// <summary>
			/// HRESULT indicating Excel encountered a #N/A error in a cell it was evaluating.
			/// </summary>
			EXCEL_NA_ERR = unchecked((int)0x800a07fa)
		}

		/// <summary>
		/// Constructs an ExcelEvaluationException from an error code
		/// </summary>
		/// <param name="errorCode">The underlying cause of the evaluation error</param>
		public ExcelFormulaEvaluationException(int errorCode) : base(Enum.GetName(typeof(ErrorType), errorCode))
		{
		}
	}
}
