/*
 * Wraps a chart's plot area, passing its position, size and placement straight to the Excel object
 * on every get or set; the wrapper caches nothing and instances come from the wrapper pool when
 * possible.
 */
using Microsoft.Office.Interop.Excel;

using FENDALIO.OfficeWrappers;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	public class PlotArea : ComWrapper<Microsoft.Office.Interop.Excel.PlotArea>, IPlotArea
	{
		public static PlotArea CreateWrapper(Microsoft.Office.Interop.Excel.PlotArea wrappedObject)
		{
			PlotArea pA = WrapperPoolsManager.GetWrapper(typeof(PlotArea)) as PlotArea;
			if (pA != null)
			{
				pA.Initialize(wrappedObject);
			}
			else
			{
				pA = new PlotArea(wrappedObject);
			}

			return pA;
		}

		private PlotArea(Microsoft.Office.Interop.Excel.PlotArea obj) : base(obj){}

		#region "Object Properties"
		public double Left
		{
			get { return WrappedObject.Left; }
			set { WrappedObject.Left = value; }
		}

		public double Top
		{
			get { return WrappedObject.Top; }
			set { WrappedObject.Top = value; }
		}

		/// <summary>
		/// Only a setter exists, so the inside-left value can be assigned through this wrapper but
		/// not read back.
		/// </summary>
		public double InsideLeft { set { WrappedObject.InsideLeft = value; } }

		public double Height
		{
			get { return WrappedObject.Height; }
			set { WrappedObject.Height = value; }
		}

		public double Width
		{
			get { return WrappedObject.Width; }
			set { WrappedObject.Width = value; }
		}

		/// <summary>
		/// Converts between the two enum types by numeric value, so both enums must keep the same
		/// underlying number for each position.
		/// </summary>
		public OfficeWrapperEnums.XlChartElementPosition Position
		{
			get { return (OfficeWrapperEnums.XlChartElementPosition)WrappedObject.Position; }
			set { WrappedObject.Position = (Microsoft.Office.Interop.Excel.XlChartElementPosition)value; }
		}
		#endregion
	}
}
