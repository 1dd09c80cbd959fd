/*
 * Wraps a host color format and passes its RGB integer through in both directions; ChartGroup uses
 * it to read and set up/down bar fill colors.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ColorFormat : ComWrapper<Excel.ColorFormat>
	{
		public static ColorFormat CreateWrapper(Excel.ColorFormat wrappedObject)
		{
			ColorFormat wrapper = WrapperPoolsManager.GetWrapper(typeof(ColorFormat)) as ColorFormat;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ColorFormat(wrappedObject);
			}

			return wrapper;
		}

		private ColorFormat(Excel.ColorFormat wrappedObject)
			: base(wrappedObject)
		{
		}

		public int RGB
		{
			get => WrappedObject.RGB;
		    // No conversion happens here, unlike ColorStop, which translates to and from
		    // System.Drawing colors.
		    set => WrappedObject.RGB = value;
		}
	}
}
