/*
 * Wraps PowerPoint's PrintRanges collection so callers can add a range of slides to print or clear
 * all ranges, with pooled wrapper creation through CreateWrapper.
 */
#region using

using FENDALIO.ComWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class PrintRangesWrapper : ComWrapper<PPT.PrintRanges>
	{
		#region Constructors
		public static PrintRangesWrapper CreateWrapper(PPT.PrintRanges wrappedObject)
		{
			PrintRangesWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PrintRangesWrapper)) as PrintRangesWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new PrintRangesWrapper(wrappedObject);

			return wrapper;
		}

		private PrintRangesWrapper (PPT.PrintRanges wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

		/// <summary>
		/// Each call returns a new PrintRangeWrapper for the added range, which the caller
		/// disposes.
		/// </summary>
		public PrintRangeWrapper Add(int Start, int End) { return PrintRangeWrapper.CreateWrapper(WrappedObject.Add(Start, End)); }
		public void ClearAll() { WrappedObject.ClearAll(); }
	}
}
