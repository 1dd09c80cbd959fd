/*
 * Wraps a single PowerPoint PrintRange, as returned by PrintRangesWrapper.Add, with no members
 * beyond the base wrapper; CreateWrapper reuses a pooled wrapper when WrapperPoolsManager supplies
 * one.
 */
#region using

using FENDALIO.ComWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class PrintRangeWrapper : ComWrapper<PPT.PrintRange>
	{
		#region Constructors
		public static PrintRangeWrapper CreateWrapper(PPT.PrintRange wrappedObject)
		{
			PrintRangeWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PrintRangeWrapper)) as PrintRangeWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new PrintRangeWrapper(wrappedObject);

			return wrapper;
		}

		private PrintRangeWrapper (PPT.PrintRange wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

	}
}
