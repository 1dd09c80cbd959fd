/*
 * Wraps PowerPoint's PrintOptions so callers can reach the print ranges and read or set the range
 * type; CreateWrapper takes a spare wrapper from WrapperPoolsManager when there is one and
 * otherwise constructs a new one.
 */
#region using

using FENDALIO.ComWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class PrintOptionsWrapper : ComWrapper<PPT.PrintOptions>
	{
		#region Constructors
		public static PrintOptionsWrapper CreateWrapper(PPT.PrintOptions wrappedObject)
		{
			PrintOptionsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PrintOptionsWrapper)) as PrintOptionsWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new PrintOptionsWrapper(wrappedObject);

			return wrapper;
		}

		private PrintOptionsWrapper (PPT.PrintOptions wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

		public PrintRangesWrapper Ranges { get { return PrintRangesWrapper.CreateWrapper(WrappedObject.Ranges); } }
		/// <summary>
		/// Converts between EnumsWrapper.PPTPrintRangeType and PpPrintRangeType with plain casts,
		/// so both enums must share numeric values.
		/// </summary>
		public EnumsWrapper.PPTPrintRangeType RangeType { get => (EnumsWrapper.PPTPrintRangeType)WrappedObject.RangeType; set => WrappedObject.RangeType = (Microsoft.Office.Interop.PowerPoint.PpPrintRangeType)value; }
	}
}
