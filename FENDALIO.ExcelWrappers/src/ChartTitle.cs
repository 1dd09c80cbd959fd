/*
 * Wraps a chart title, passing its caption through in both directions and returning its format as
 * a pooled ChartFormat wrapper behind the IChartFormat interface.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartTitle : ComWrapper<Excel.ChartTitle>, IChartTitle
	{
		public static ChartTitle CreateWrapper(Excel.ChartTitle wrappedObject)
		{
			ChartTitle wrapper = WrapperPoolsManager.GetWrapper(typeof (ChartTitle)) as ChartTitle;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartTitle(wrappedObject);
			}

			return wrapper;
		}
		private ChartTitle(Excel.ChartTitle obj) : base(obj)
		{
		}

		public string Caption
		{
			get => WrappedObject.Caption;
		    // The setter hands the string to the host unchanged.
		    set => WrappedObject.Caption = value;
		}

		/// <summary>
		/// Each read builds a wrapper for the title's current format object.
		/// </summary>
		public IChartFormat Format => ExcelWrappers.ChartFormat.CreateWrapper(WrappedObject.Format);
	}
}
