/*
 * Wraps a chart embedded on a sheet: its chart, name, size, shape range and corner cells, plus
 * select, copy, delete and activate actions. Related host objects come back as pooled wrappers
 * built on each read.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartObject : ComWrapper<Excel.ChartObject>, ICopyable
	{
		public static ChartObject CreateWrapper(Excel.ChartObject wrappedObject)
		{
			ChartObject wrapper = WrapperPoolsManager.GetWrapper(typeof (ChartObject)) as ChartObject;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartObject(wrappedObject);
			}

			return wrapper;
		}
		private ChartObject(Excel.ChartObject obj) : base(obj)
		{
		}

		public Chart Chart => Chart.CreateWrapper(WrappedObject.Chart);

		public string Name
		{
			get => WrappedObject.Name;
		    set => WrappedObject.Name =  value;
		}

		public void Select() => WrappedObject.Select();
		public void Delete() => WrappedObject.Delete();

		public Worksheet Worksheet
		{
			get
			{
				object worksheet = WrappedObject.Parent;

				// Parent is wrapped only when it is a worksheet; otherwise the reference just
				// obtained is released through SafeComRelease and null is returned.
				if (!(worksheet is Excel.Worksheet wsRef))
				{
					ComWrapperHelperFunctions.SafeComRelease(worksheet);
					return null;
				}

				return Worksheet.CreateWrapper(wsRef);
			}
		}

		public double Width
		{
			get => WrappedObject.Width;
		    set => WrappedObject.Width = value;
		}

		public double Height
		{
			get => WrappedObject.Height;
		    set => WrappedObject.Height = value;
		}

		public ShapeRange ShapeRange
		{
			get
			{
				Excel.ShapeRange shapeRange = WrappedObject.ShapeRange;
				// A null shape range from the host yields null rather than a wrapper around
				// nothing.
				return shapeRange == null ? null : ShapeRange.CreateWrapper(shapeRange);
			}
		}

		/// <summary>
		/// Each read wraps the host's current top-left cell, so moving the chart changes what the
		/// next read returns.
		/// </summary>
		public Range TopLeftCell => Range.CreateWrapper(WrappedObject.TopLeftCell);

		public Range BottomRightCell => Range.CreateWrapper(WrappedObject.BottomRightCell);

		public void Copy() => WrappedObject.Copy();

		public void Activate()
		{
			WrappedObject.Activate();
		}
	}
}
