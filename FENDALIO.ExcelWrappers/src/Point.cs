/*
 * Wraps one chart data point: marker style, size and colours, data label, interior and position
 * pass through to the Excel point on each access. Colours are translated between
 * System.Drawing.Color and Excel's OLE colour integers, and child objects are wrapped anew on each
 * read.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;

using FENDALIO.OfficeWrappers;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	public class Point : ComWrapper<Microsoft.Office.Interop.Excel.Point>, IPoint
	{
		public static Point CreateWrapper(Microsoft.Office.Interop.Excel.Point wrappedObject)
		{
			Point p = WrapperPoolsManager.GetWrapper(typeof(Point)) as Point;
			if (p != null)
			{
				p.Initialize(wrappedObject);
			}
			else
			{
				p = new Point(wrappedObject);
			}

			return p;
		}

		private Point(Microsoft.Office.Interop.Excel.Point wrappedObject) : base(wrappedObject){}

		#region "Object Properties"
		/// <summary>
		/// Nothing is stored in this object; every read obtains a wrapper, pooled or new, around
		/// the point's current interior.
		/// </summary>
		public IInterior Interior { get { return ExcelWrappers.Interior.CreateWrapper(WrappedObject.Interior); } }

		public OfficeWrapperEnums.ExcelMarkerStyle MarkerStyle
		{
			get { return (OfficeWrapperEnums.ExcelMarkerStyle)WrappedObject.MarkerStyle; }
			set { WrappedObject.MarkerStyle = (Microsoft.Office.Interop.Excel.XlMarkerStyle)value; }
		}

		public int MarkerSize
		{
			get { return WrappedObject.MarkerSize; }
			set { WrappedObject.MarkerSize = value; }
		}

		public Color MarkerBackgroundColor
		{
			get { return ColorTranslator.FromOle(WrappedObject.MarkerBackgroundColor); }
			// ToOle puts red in the low byte, so Color.Red is stored as 255 and Color.Blue as
			// 16711680; alpha is dropped.
			set { WrappedObject.MarkerBackgroundColor = ColorTranslator.ToOle(value); }
		}

		public Color MarkerForegroundColor
		{
			get { return ColorTranslator.FromOle(WrappedObject.MarkerForegroundColor); }
			set { WrappedObject.MarkerForegroundColor = ColorTranslator.ToOle(value); }
		}

		public bool HasDataLabel
		{
			get { return WrappedObject.HasDataLabel; }
			set { WrappedObject.HasDataLabel = value; }
		}

		public IDataLabel DataLabel { get { return ExcelWrappers.DataLabel.CreateWrapper(WrappedObject.DataLabel); } }
		#endregion

		#region "Methods"
		public void Select() { WrappedObject.Select(); }
		#endregion

		#region "Object Properties"
		/// <summary>
		/// Left and Top are read-only here, unlike the settable position on PlotArea.
		/// </summary>
		public double Left { get { return WrappedObject.Left; } }

		public double Top { get { return WrappedObject.Top; } }
		#endregion
	}
}
