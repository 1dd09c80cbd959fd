/*
 * Wraps one stop of a gradient. It translates the stop's color between the host's OLE integer and
 * System.Drawing.Color, and it shields callers from DBNull values in the color and tint.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class ColorStop : ComWrapper<Excel.ColorStop>
	{
		public static ColorStop CreateWrapper(Excel.ColorStop wrappedObject)
		{
			ColorStop wrapper = WrapperPoolsManager.GetWrapper(typeof(ColorStop)) as ColorStop;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ColorStop(wrappedObject);
			}

			return wrapper;
		}

		private ColorStop(Excel.ColorStop wrappedObject)
			: base(wrappedObject)
		{
		}

		public Color Color
		{
			get
			{
				Color color = Color.Empty;
				// A DBNull color reads as Color.Empty; any other value is converted to an int and
				// decoded as an OLE color.
				if (!Convert.IsDBNull(WrappedObject.Color))
				{
					color = ColorTranslator.FromOle(Convert.ToInt32(WrappedObject.Color));
				}
				return color;
			}
		    // The Color struct is converted back to an OLE color before it is handed to the host.
		    set => WrappedObject.Color = ColorTranslator.ToOle(value);
		}

		public int ThemeColor
		{
			get => WrappedObject.ThemeColor;
		    set => WrappedObject.ThemeColor = value;
		}

		public double? TintAndShade
		{
			get
			{
				double? tintAndShadeVal;
				// Both a DBNull value and any exception while reading or unboxing give null, so
				// this getter does not throw from the tint read.
				try
				{
					if (Convert.IsDBNull(WrappedObject.TintAndShade))
					{
						tintAndShadeVal = null;
					}
					else
					{
						tintAndShadeVal = (double)WrappedObject.TintAndShade;
					}
				}
				catch
				{
					tintAndShadeVal = null;
				}
				return tintAndShadeVal;
			}
			set
			{
				// A null value is ignored, leaving the stop's current tint unchanged.
				if (value.HasValue)
				{
					WrappedObject.TintAndShade = value;
				}
			}
		}

		public double Position
		{
			get => WrappedObject.Position;
		    set => WrappedObject.Position = value;
		}

	}
}
