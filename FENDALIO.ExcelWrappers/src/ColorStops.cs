/*
 * Wraps a gradient's collection of color stops. It supports adding a stop at a position, clearing
 * all stops, range-checked zero-based indexing, and typed enumeration through
 * ComWrapperEnumerator.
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
	public class ColorStops : ComWrapper<Excel.ColorStops>, IEnumerable<ColorStop>, IEnumerableComWrapper<ColorStop>
	{
		public static ColorStops CreateWrapper(Excel.ColorStops wrappedObject)
		{
			ColorStops wrapper = WrapperPoolsManager.GetWrapper(typeof(ColorStops)) as ColorStops;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ColorStops(wrappedObject);
			}

			return wrapper;
		}

		private ColorStops(Excel.ColorStops wrappedObject)
			: base(wrappedObject)
		{
		}

		public ColorStop Add(double position)
		{
			// The new stop is returned as a pooled wrapper around the stop the host has just
			// added.
			return ColorStop.CreateWrapper(WrappedObject.Add(position));
		}

		public void Clear()
		{
			WrappedObject.Clear();
		}

		public int Count => WrappedObject.Count;

	    public ColorStop this[int index]
		{
			get
			{
				// With Count 2, index 1 passes and reads the host's element 2, while index 2
				// throws before any element is read.
				if (index < 0 || index > Count - 1) { throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Areas)); }
				return ColorStop.CreateWrapper(WrappedObject[index + 1]);
			}
		}

		#region IEnumerable_Members

		public IEnumerator<ColorStop> GetEnumerator()
		{
			// Enumeration is handed to ComWrapperEnumerator along with this collection.
			return new ComWrapperEnumerator<ColorStop>(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
}
