/*
 * Wraps a PowerPoint ProtectedViewWindow without adding members of its own; CreateWrapper hands
 * back a wrapper from WrapperPoolsManager set up with the given window, or a newly constructed one
 * when the pool returns none.
 */
#region using

using FENDALIO.ComWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class ProtectedViewWindowWrapper : ComWrapper<PPT.ProtectedViewWindow>
	{
		#region Constructors
		public static ProtectedViewWindowWrapper CreateWrapper(PPT.ProtectedViewWindow wrappedObject)
		{
			ProtectedViewWindowWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ProtectedViewWindowWrapper)) as ProtectedViewWindowWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new ProtectedViewWindowWrapper(wrappedObject);

			return wrapper;
		}

		private ProtectedViewWindowWrapper (PPT.ProtectedViewWindow wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors
	}
}
