/*
 * Wraps a PowerPoint table's Rows collection to add, delete and enumerate rows and to move cell
 * text between rows. The indexer is zero-based and converts to PowerPoint's one-based indices.
 * DeleteRows and CutRowTo pass their indices to the COM collection unchanged.
 */
#region using

using FENDALIO.ComWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class RowsWrapper : ComWrapper<PPT.Rows>, System.Collections.Generic.IEnumerable<RowWrapper>, IEnumerableComWrapper<RowWrapper>
	{
		#region Constructors
		public static RowsWrapper CreateWrapper(PPT.Rows wrappedObject)
		{
			RowsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(RowsWrapper)) as RowsWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new RowsWrapper(wrappedObject);

			return wrapper;
		}

		private RowsWrapper (PPT.Rows wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

		public int Count { get => WrappedObject.Count; }
		/// <summary>
		/// Passing -1 as BeforeRow makes PowerPoint append the row after the last one.
		/// </summary>
		public void Add() { WrappedObject.Add(-1); }
		public void Add(int BeforeRow) { WrappedObject.Add(BeforeRow); }

		public void AddRows(int rows)
		{
			for (int i = 0; i < rows; i++)
				WrappedObject.Add(-1);
		}

		/// <summary>
		/// Every new row is inserted before the same index, so they form one block: BeforeRow 2
		/// with rows 3 gives new rows at positions 2, 3 and 4.
		/// </summary>
		public void AddRows(int BeforeRow, int rows)
		{
			for (int i = 0; i < rows; i++)
				WrappedObject.Add(BeforeRow);
		}
		/// <summary>
		/// Deletes at index start each time because the rows below move up after every delete:
		/// start 2 with rows 3 removes the rows first at 2, 3 and 4.
		/// </summary>
		public void DeleteRows(int start, int rows)
		{
			for (int r = 0; r < rows; r++)
			{
				using (RowWrapper row = RowWrapper.CreateWrapper(this.WrappedObject[start]))
				{
					row.Delete();
				}
			}
		}

		/// <summary>
		/// For each cell of the dest row, copies the text of the matching source cell and then
		/// empties the source cell; only text moves, and the loop runs over the dest row's cell
		/// count.
		/// </summary>
		public void CutRowTo(int dest, int source)
		{
			using (RowWrapper row_dest = RowWrapper.CreateWrapper(this.WrappedObject[dest]))
			using (RowWrapper row_source = RowWrapper.CreateWrapper(this.WrappedObject[source]))
			using (CellRangeWrapper cell_range_dest = row_dest.Cells)
			{
				for (int c = 0; c < cell_range_dest.Count; c++)
				{
					using (CellWrapper cell_dest = row_dest.Cells[c])
					using (CellWrapper cell_source = row_source.Cells[c])
					using (ShapeWrapper shape_dest = cell_dest.Shape)
					using (TextFrameWrapper text_frame_dest = shape_dest.TextFrame)
					using (TextRangeWrapper text_range_dest = text_frame_dest.TextRange)
					using (ShapeWrapper shape_source = cell_source.Shape)
					using (TextFrameWrapper text_frame_source = shape_source.TextFrame)
					using (TextRangeWrapper text_range_source = text_frame_source.TextRange)
					{
						text_range_dest.Text = text_range_source.Text;
						text_range_source.Text = "";
					}
				}
			}
		}

		public RowWrapper this[int index]
		{
			get
			{
				// Accepts only 0 to Count - 1; index 0 maps to COM row 1.
				if (index < 0 || index > (Count - 1))
				{
					throw new System.IndexOutOfRangeException(string.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, MITEZA.Localization.ResourceStrings.Rows));
				}

				return RowWrapper.CreateWrapper(WrappedObject[index + 1]);
			}
		}

		public System.Collections.Generic.IEnumerator<RowWrapper> GetEnumerator()
		{
			return new ComWrapperEnumerator<RowWrapper>(this);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
