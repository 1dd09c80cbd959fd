/*
 * Wraps a chart group and the collection of chart groups. A group exposes its high-low lines and
 * up/down bars. It also offers shortcut methods that walk from bars to format, fill and fore color
 * to read or set the RGB value of the bar fill. The collection maps zero-based indexes onto the
 * host's one-based Item calls after a range check.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartGroup : ComWrapper<Excel.ChartGroup>
	{
		public static ChartGroup CreateWrapper(Excel.ChartGroup wrappedObject)
		{
			ChartGroup wrapper = WrapperPoolsManager.GetWrapper(typeof (ChartGroup)) as ChartGroup;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartGroup(wrappedObject);
			}

			return wrapper;
		}
		private ChartGroup(Excel.ChartGroup wrappedObject) : base(wrappedObject)
		{
		}

		public bool HasHiLoLines => WrappedObject.HasHiLoLines;

		public HiLoLines HiLoLines => HiLoLines.CreateWrapper(WrappedObject.HiLoLines);

		public bool HasUpDownBars => WrappedObject.HasUpDownBars;

		public UpBars UpBars => UpBars.CreateWrapper(WrappedObject.UpBars);

		public DownBars DownBars => DownBars.CreateWrapper(WrappedObject.DownBars);

		/// <summary>
		/// Each using disposes its wrapper in reverse order, color format first and bars last, even
		/// when the RGB access throws, so none of the four intermediate wrappers is left
		/// undisposed.
		/// </summary>
		public void UpBarsSetFillColor(int color)
		{
			using (UpBars upBars = UpBars)
			using (ChartFormat upBarsFormat = upBars.Format)
			using (FillFormat upBarsFillFormat = upBarsFormat.Fill)
			using (ColorFormat upBarsFillColorFormat = upBarsFillFormat.ForeColor)
			{
				// The int is passed straight to the host's RGB property without conversion or
				// validation.
				upBarsFillColorFormat.RGB = color;
			}
		}

		public void DownBarsSetFillColor(int color)
		{
			using (DownBars downBars = DownBars)
			using (ChartFormat downBarsFormat = downBars.Format)
			using (FillFormat downBarsFillFormat = downBarsFormat.Fill)
			using (ColorFormat downBarsFillColorFormat = downBarsFillFormat.ForeColor)
			{
				downBarsFillColorFormat.RGB = color;
			}
		}

		/// <summary>
		/// This is the same chain as the setter; the RGB value is read before the usings dispose
		/// the wrappers, because the return expression is evaluated first.
		/// </summary>
		public int UpBarsGetFillColor()
		{
			using (UpBars upBars = UpBars)
			using (ChartFormat upBarsFormat = upBars.Format)
			using (FillFormat upBarsFillFormat = upBarsFormat.Fill)
			using (ColorFormat upBarsFillColorFormat = upBarsFillFormat.ForeColor)
			{
				return upBarsFillColorFormat.RGB;
			}
		}

		public int DownBarsGetFillColor()
		{
			using (DownBars downBars = DownBars)
			using (ChartFormat downBarsFormat = downBars.Format)
			using (FillFormat downBarsFillFormat = downBarsFormat.Fill)
			using (ColorFormat downBarsFillColorFormat = downBarsFillFormat.ForeColor)
			{
				return downBarsFillColorFormat.RGB;
			}
		}
	}

	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartGroups : ComWrapper<Excel.ChartGroups>
	{
		public static ChartGroups CreateWrapper(Excel.ChartGroups wrappedObject)
		{
			ChartGroups wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartGroups)) as ChartGroups;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartGroups(wrappedObject);
			}

			return wrapper;
		}
		private ChartGroups(Excel.ChartGroups wrappedObject) : base(wrappedObject)
		{
		}

		public int Count => WrappedObject.Count;

		public ChartGroup this[int index]
		{
			get
			{
				// With Count 2, indexes 0 and 1 pass and map to Item(1) and Item(2); any other
				// index throws with the Groups resource text.
				if (index < 0 || index > Count - 1) { throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Groups)); }
				return ChartGroup.CreateWrapper(WrappedObject.Item(index + 1));
			}
		}
	}
}
