/*
 * Wraps a single Excel Border and exposes its color index, weight, line style, color, tint and
 * theme color as nullable or translated values. Most getters turn a DBNull value, or any exception
 * thrown while reading, into null or Color.Empty, so callers can tell an unreadable value from a
 * real one. Most setters ignore null and silently discard any exception thrown by Excel. Color and
 * ColorQwerty work differently: they read and write the raw value without a try block. Instances
 * come from the wrapper pool through CreateWrapper, so a wrapper object may be reused for a
 * different COM border.
 */
using System;
using Microsoft.Office.Interop.Excel;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using D = System.Drawing;
using ExcelCOM = Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class Border : ComWrapper<ExcelCOM.Border>, IBorder
    {
		/// <summary>
		/// Like the other wrappers, this reuses a pooled instance through Initialize when the pool
		/// returns one, and otherwise constructs a new wrapper.
		/// </summary>
		public static new Border CreateWrapper(ExcelCOM.Border wrappedObject)
		{
			Border wrappedComObject = WrapperPoolsManager.GetWrapper(typeof(Border)) as Border;
			if (wrappedComObject != null)
				wrappedComObject.Initialize(wrappedObject);
			else
				wrappedComObject = new Border(wrappedObject);
			return wrappedComObject;
		}

		private Border(ExcelCOM.Border wrappedObject) : base(wrappedObject) { }

        #region IBorder Members

        /// <summary>
        /// Returns or sets the color index of the border.
        /// </summary>
        public int? ColorIndex
        {
            get
            {
                // Any exception while reading, including a failed cast, makes the getter return
                // null, the same as a DBNull value.
                try
                {
                    if (Convert.IsDBNull(WrappedObject.ColorIndex))
                        return null;
                    return (int)WrappedObject.ColorIndex;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // A null value leaves the border unchanged, and errors from Excel are
                    // swallowed, so a rejected value gives no signal to the caller.
                    if (value != null)
                        WrappedObject.ColorIndex = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns or sets the weight of the border.
        /// </summary>
        public ExcelBorderWeight? Weight
        {
            get
            {
                try
                {
                    // Weight comes back as an object; DBNull maps to null, and other values are
                    // cast straight to ExcelBorderWeight.
                    if (Convert.IsDBNull(WrappedObject.Weight))
                        return null;
                    return (ExcelBorderWeight)WrappedObject.Weight;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // The enum is cast to its integer value before it is written, so
                    // ExcelBorderWeight must keep Excel's numeric codes.
                    if (value != null)
                        WrappedObject.Weight = (int)value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns/sets the type of the border line style (dashed or solid).
        /// </summary>
        public ExcelLineStyle? LineStyle
        {
            get
            {
                try
                {
                    if (Convert.IsDBNull(WrappedObject.LineStyle))
                        return null;
                    return (ExcelLineStyle)WrappedObject.LineStyle;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // As with Weight, the line-style enum goes to Excel as its integer code, and
                    // null means no change.
                    if (value != null)
                        WrappedObject.LineStyle = (int)value;
                }
                catch { }
            }
        }

        public D.Color ColorQwerty
        {
            get
            {
                try
                {
                    // A DBNull color is reported as Color.Empty rather than as an error.
                    if (Convert.IsDBNull(WrappedObject.Color)) return D.Color.Empty;

                    // Excel returns the color as a double in OLE BGR order, so it is cast to int
                    // first; FromOle(255), for example, yields red.
                    return D.ColorTranslator.FromOle((int)(double)WrappedObject.Color);
                }
                catch
                {
                    return D.Color.Empty;
                }
            }
            set
            {
                // Converts the System.Drawing color back to an OLE integer. Unlike the getter,
                // this setter has no try block, so COM errors reach the caller.
                WrappedObject.Color = D.ColorTranslator.ToOle(value);
            }
        }

        public int Color
        {
            // Returns the raw OLE integer through the same double-to-int cast, with no DBNull
            // check.
            get => (int)(double)WrappedObject.Color;

			set => WrappedObject.Color = value;
		}

        /// <summary>
        /// Gets the tint and shade (lightening or darkening) of the border color. Tint and shade values range from -1 (darken by 100 percent) through 0 (unchanged) to 1 (lighten by 100 percent).
        /// </summary>
        public double? TintAndShade
        {
            get
            {
                try
                {
                    // Tint values range from -1 to 1. DBNull or a read failure yields null.
                    if (Convert.IsDBNull(WrappedObject.TintAndShade))
                        return null;

                    return (double)WrappedObject.TintAndShade;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    if (value != null)
                        WrappedObject.TintAndShade = value;
                }
                catch { }
            }
        }
		/// <summary>
		/// Gets the theme color of the border color.
		/// </summary>
		public ExcelThemeColor? ThemeColor
		{
			get
			{
				try
				{
					if (Convert.IsDBNull(WrappedObject.ThemeColor))
						return null;

					// The enum is cast directly from Excel's value, so ExcelThemeColor must match
					// Excel's numbering.
					return (ExcelThemeColor)WrappedObject.ThemeColor;
				}
				catch
				{
					return null;
				}
			}
			set
			{
				try
				{
					// A null theme color is ignored; any other value is written as its integer
					// code.
					if (value != null)
						WrappedObject.ThemeColor = (int)value;
				}
				catch { }
			}
		}
		#endregion IBorder Members
	}
}
