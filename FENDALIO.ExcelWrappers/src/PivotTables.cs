/*
 * Wraps Excel's pivot-table collection, exposing its count, wrapped items by index and foreach
 * enumeration through ComWrapperEnumerator, with wrappers reused from the pool when one is free.
 */
using System.Collections;
using System.Collections.Generic;

using Microsoft.Office.Interop.Excel;

using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	public class PivotTables : ComWrapper<Microsoft.Office.Interop.Excel.PivotTables>, IEnumerable<PivotTable>, IEnumerableComWrapper<PivotTable>
	{
		/// <summary>
		/// A pooled wrapper is rebound with Initialize; when the pool gives null, or an object the
		/// as-cast rejects, a new wrapper is built.
		/// </summary>
		public static PivotTables CreateWrapper(Microsoft.Office.Interop.Excel.PivotTables wrappedObject)
		{
			PivotTables pT = WrapperPoolsManager.GetWrapper(typeof(PivotTables)) as PivotTables;
			if (pT != null)
			{
				pT.Initialize(wrappedObject);
			}
			else
			{
				pT = new PivotTables(wrappedObject);
			}

			return pT;
		}

		private PivotTables(Microsoft.Office.Interop.Excel.PivotTables wrappedObject) : base(wrappedObject){}

		public int Count { get { return WrappedObject.Count; } }

		/// <summary>
		/// Index goes to Excel unchanged, with no bounds check or shift.
		/// </summary>
		public PivotTable Item(int Index) { return PivotTable.CreateWrapper(WrappedObject.Item(Index)); }

		public IEnumerator<PivotTable> GetEnumerator() { return new ComWrapperEnumerator<PivotTable>(this); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		PivotTable IEnumerableComWrapper<PivotTable>.this[int Index] { get { return Item(Index); } }
	}
}
