/*
 * Wraps Excel's DrawingObjects collection. It offers a zero-based indexer that returns raw COM
 * items, a Count read from COM and the collection's ShapeRange as a wrapper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MITEZA.Localization;
using FENDALIO.ComWrappers;


namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	public class DrawingObjects: ComWrapper<Excel.DrawingObjects>
	{
		public static DrawingObjects CreateWrapper(Excel.DrawingObjects wrappedObject)
		{
			DrawingObjects wrapper = WrapperPoolsManager.GetWrapper(typeof(DrawingObjects)) as DrawingObjects;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}
			
			return new DrawingObjects(wrappedObject);
		}
		
        private DrawingObjects(Excel.DrawingObjects wrappedObject): base(wrappedObject) { }

        public object this[int index]
		{
			get
			{
				// With Count 2, index 1 reads Item(2) and index 2 throws.
				if(index < 0 || index > Count-1)
					throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.DrawingObjects));

				// Zero-based input is converted to the one-based COM Item. The item comes back as
				// a raw object and is not wrapped.
				return WrappedObject.Item(index + 1);
			}
		}

		public int Count
		{
			get { return WrappedObject.Count; }
		}

		public ShapeRange ShapeRange
		{
			// Each read wraps a new ShapeRange, which the caller should dispose.
			get { return ShapeRange.CreateWrapper(WrappedObject.ShapeRange); }
		}
	}
}
