/*
 * Groups Excel error codes as static int fields for comparing against Cell.Value2 results.
 */
namespace FENDALIO.ExcelWrappers
{
	/// <summary>
	/// Error values for Cell.Value2
	/// </summary>
	public struct CellErrorValues
	{
		/// <summary>
		/// Each literal exceeds int.MaxValue, so unchecked wraps it to a negative int with the same
		/// 32-bit pattern.
		/// </summary>
		public static int XlErrNull = unchecked((int)2148141008);
		public static int XlErrDiv0 = unchecked((int)2148141015);
		public static int XlErrValue = unchecked((int)2148141023);
		public static int XlErrRef = unchecked((int)2148141031);
		public static int XlErrName = unchecked((int)2148141037);
		public static int XlErrNum = unchecked((int)2148141044);
		public static int XlErrNA = unchecked((int)2148141050);
	}
}
