/*
 * Wraps a chart's chart area, exposing its parent chart, its format, its position and size, and
 * copy, clear and select actions. Getters that return related objects build a pooled wrapper over
 * the host object on each read.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartArea : ComWrapper<Excel.ChartArea>, ICopyable, IChartArea
	{
		public static ChartArea CreateWrapper(Excel.ChartArea wrappedObject)
		{
			ChartArea wrapper = WrapperPoolsManager.GetWrapper(typeof (ChartArea)) as ChartArea;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartArea(wrappedObject);
			}

			return wrapper;
		}

		private ChartArea(Excel.ChartArea obj) : base(obj)
		{
		}

		/// <summary>
		/// Parent is cast directly to a chart, so a parent of any other type throws
		/// InvalidCastException.
		/// </summary>
		public Chart Chart => Chart.CreateWrapper((Excel.Chart)WrappedObject.Parent);

		public IChartFormat Format => ChartFormat.CreateWrapper(WrappedObject.Format);

		public double Height
		{
			get => WrappedObject.Height;
		    set => WrappedObject.Height = value;
		}

		public double Left
		{
			get => WrappedObject.Left;
		    set => WrappedObject.Left = value;
		}

		public double Top
		{
			get => WrappedObject.Top;
		    set => WrappedObject.Top = value;
		}

		public double Width
		{
			get => WrappedObject.Width;
		    set => WrappedObject.Width = value;
		}

		#region ICopyable_Members
		public void Copy() => WrappedObject.Copy();
		#endregion

		#region IDeletable_Members
		/// <summary>
		/// Delete, which the deletable contract requires, is carried out by the host's Clear on the
		/// chart area.
		/// </summary>
		public void Delete() => WrappedObject.Clear();
		#endregion

		#region ISelectable_Members
		public void Select() => WrappedObject.Select();
		#endregion
	}
}
