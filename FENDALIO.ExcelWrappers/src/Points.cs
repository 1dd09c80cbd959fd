/*
 * Wraps the points of a chart series, offering a zero-based, bounds-checked indexer, a count and
 * foreach enumeration through ComWrapperEnumerator, with wrappers reused from the pool where
 * possible.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	public class Points : ComWrapper<Microsoft.Office.Interop.Excel.Points>, IEnumerable<Point>, IEnumerableComWrapper<Point>
	{
		public static Points CreateWrapper(Microsoft.Office.Interop.Excel.Points wrappedObject)
		{
			Points p = WrapperPoolsManager.GetWrapper(typeof(Points)) as Points;
			if (p != null)
			{
				p.Initialize(wrappedObject);
			}
			else
			{
				p = new Points(wrappedObject);
			}

			return p;
		}

		private Points(Microsoft.Office.Interop.Excel.Points wrappedObject) : base(wrappedObject){}

		#region "Object Properties"
		public Point this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1, so with Count 0 every index throws; the
				// message is built from localized resource strings with the index and count.
				if (index < 0 || index > Count - 1)
				{
					throw new System.IndexOutOfRangeException(string.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, MITEZA.Localization.ResourceStrings.Points));
				}
				// Excel numbers points from 1, so index 2 of a three-point series fetches Item(3).
				return Point.CreateWrapper(WrappedObject.Item(index + 1));
			}
		}

		public int Count { get { return WrappedObject.Count; } }

		public IEnumerator<Point> GetEnumerator() { return new ComWrapperEnumerator<Point>(this); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		#endregion
	}
}
