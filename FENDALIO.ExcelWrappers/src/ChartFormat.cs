/*
 * Wraps a chart element's format object. Each read of its line, fill or text frame returns a
 * pooled wrapper over that part.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ChartFormat : ComWrapper<Excel.ChartFormat>, IChartFormat
	{
		public static ChartFormat CreateWrapper(Excel.ChartFormat wrappedObject)
		{
			ChartFormat wrapper = WrapperPoolsManager.GetWrapper(typeof (ChartFormat)) as ChartFormat;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ChartFormat(wrappedObject);
			}

			return wrapper;
		}

		private ChartFormat(Excel.ChartFormat wrappedObject) : base(wrappedObject)
		{
		}

		public LineFormat Line => LineFormat.CreateWrapper(WrappedObject.Line);

		public FillFormat Fill => FillFormat.CreateWrapper(WrappedObject.Fill);

		/// <summary>
		/// The namespace-qualified name is needed because, inside this class, TextFrame2 alone
		/// would refer to the property itself.
		/// </summary>
		public ITextFrame2 TextFrame2 => ExcelWrappers.TextFrame2.CreateWrapper(WrappedObject.TextFrame2);
	}
}
