/*
 * Wraps the chart objects of a sheet. It supports adding a chart at a given position and size,
 * range-checked zero-based indexing over the host's one-based Item, lookup by name, copying, the
 * shape range, and typed enumeration through ComWrapperEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartObjects : ComWrapper<Excel.ChartObjects>, IEnumerable<ChartObject>, IEnumerableComWrapper<ChartObject>
	{
		public static ChartObjects CreateWrapper(Excel.ChartObjects wrappedObject)
		{
			ChartObjects wrapper = WrapperPoolsManager.GetWrapper(typeof (ChartObjects)) as ChartObjects;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartObjects(wrappedObject);
			}

			return wrapper;
		}
		private ChartObjects(Excel.ChartObjects obj) : base(obj)
		{
		}

		public ChartObject Add(double Left, double Top, double Width, double Height)
		{
			// The four values go to the host's Add in the order left, top, width, height, and the
			// new chart object is returned already wrapped.
			return ChartObject.CreateWrapper(WrappedObject.Add(Left, Top, Width, Height));
		}

		public int Count => WrappedObject.Count;

		public ChartObject this[int index]
		{
			get
			{
				if (index < 0 || index > Count - 1) { throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.ChartObjects)); }
				// Item returns an object, so it is cast to a chart object; index 0 reads Item(1).
				return ChartObject.CreateWrapper((Excel.ChartObject)WrappedObject.Item(index + 1));
			}
		}

		public void Copy() => WrappedObject.Copy();

		public ChartObject GetItem(string name)
		{
			// Unlike the indexer, this has no range or existence check, so an unknown name fails
			// inside the host call or the cast.
			return ChartObject.CreateWrapper((Excel.ChartObject)WrappedObject.Item(name));
		}

		public ShapeRange ShapeRange => ShapeRange.CreateWrapper(WrappedObject.ShapeRange);

		#region IEnumerable_Members

		public IEnumerator<ChartObject> GetEnumerator()
		{
			return new ComWrapperEnumerator<ChartObject>(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
}
