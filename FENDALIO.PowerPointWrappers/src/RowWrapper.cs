/*
 * Wraps one row of a PowerPoint table, giving access to its cells and height and allowing its
 * deletion; RowsWrapper creates these for its indexer, DeleteRows and CutRowTo.
 */
#region using

using FENDALIO.ComWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class RowWrapper : ComWrapper<PPT.Row>
	{
		#region Constructors
		public static RowWrapper CreateWrapper(PPT.Row wrappedObject)
		{
			RowWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(RowWrapper)) as RowWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new RowWrapper(wrappedObject);

			return wrapper;
		}

		private RowWrapper (PPT.Row wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

		/// <summary>
		/// Every read builds a new CellRangeWrapper, which the caller disposes.
		/// </summary>
		public CellRangeWrapper Cells { get => CellRangeWrapper.CreateWrapper(WrappedObject.Cells); }

		public float Height
		{
			get => WrappedObject.Height;
			set { WrappedObject.Height = value; }
		}

		public void Delete()
		{
			WrappedObject.Delete();
		}
	}
}
