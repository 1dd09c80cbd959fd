/*
 * Adapts a PowerPoint chart font to IFont. It turns COM values that come back as DBNull for mixed
 * formatting into fixed defaults: xlAutomatic for color, -1 for size, Regular flags, no underline,
 * or null for the nullable flags. Instances come from the wrapper pool through CreateWrapper and
 * are re-pointed by Initialize. Every property reads or writes WrappedObject directly on each
 * access, so values always reflect the live font and nothing is cached between calls.
 */
using System;
using System.Drawing;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class ChartFontWrapper
         : ComWrapper<ChartFont>, IFont
    {

        #region Constructor

        /// <summary>
        /// Pooled factory; the caller disposes the result.
        /// </summary>
        public static ChartFontWrapper CreateWrapper(ChartFont wrappedObject)
        {
            // The pattern match tests the type and binds the variable in one step, so a null or
            // differently typed pool result falls through to the constructor.
            if (WrapperPoolsManager.GetWrapper(typeof(ChartFontWrapper)) is ChartFontWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartFontWrapper(wrappedObject);
            }
            return wrapper;
        }

        private ChartFontWrapper(ChartFont wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region IFont Members

        public int ColorInt
        {
            get
            {
                    // ColorIndex is read as an object because it can be DBNull. For example, a
                    // font whose ColorIndex is xlAutomatic returns xlAutomatic even when Color
                    // holds an RGB value.
                    object colorIndex = WrappedObject.ColorIndex;
                    // DBNull (mixed colors) or an automatic color index both report xlAutomatic,
                    // ahead of any explicit RGB color.
                    if (Convert.IsDBNull(colorIndex) || Convert.ToInt32(colorIndex) == Convert.ToInt32(Constants.xlAutomatic))
                        return Convert.ToInt32(Constants.xlAutomatic);
                    // Color is fetched from COM twice here, once for the DBNull test and once for
                    // the conversion.
                    if (!Convert.IsDBNull(WrappedObject.Color))
                        return Convert.ToInt32(WrappedObject.Color);
                    // Falls back to xlAutomatic when Color itself is DBNull.
                    return Convert.ToInt32(Constants.xlAutomatic);
            }

            set
            {
                // xlAutomatic is restored through ColorIndex, since writing it to Color would set
                // a literal color value.
                if(value == Convert.ToInt32(Constants.xlAutomatic))
                {
                    WrappedObject.ColorIndex = Constants.xlAutomatic;
                }
                else
                {
                    // Any value other than xlAutomatic is written as a literal color integer.
                    WrappedObject.Color = value;
                }
            }
        }

        public double Size
        {
            get
            {
                    // Mixed sizes come back as DBNull and are reported as -1.
                    return Convert.IsDBNull(WrappedObject.Size) ? -1d : (double)WrappedObject.Size;
            }

            set
            {
                    WrappedObject.Size = value;
            }
        }

        /// <summary>
        /// Only Bold and Italic are mapped, so underline and strikethrough never appear in the
        /// returned flags.
        /// </summary>
        public FontStyle XlFontToDotNetFontStyle
        {
            get
            {
                // default flags
                FontStyle result = System.Drawing.FontStyle.Regular;

                // DBNull for Bold or Italic (mixed text) leaves that flag off rather than
                // throwing.
                if (!Convert.IsDBNull(WrappedObject.Bold) && (Boolean) WrappedObject.Bold)
                    result = result | System.Drawing.FontStyle.Bold;

                // The same DBNull guard as Bold applies, so an unreadable flag counts as off.
                if (!Convert.IsDBNull(WrappedObject.Italic) && (Boolean) WrappedObject.Italic)
                    result |= System.Drawing.FontStyle.Italic;

                return result;
            }
        }

        /// <summary>
        /// The raw COM value is passed through in both directions without conversion.
        /// </summary>
        public object FontStyle
        {
            get { return WrappedObject.FontStyle; }
            set { WrappedObject.FontStyle = value; }
        }

        public Boolean? Strikethrough
        {
            get
            {
                // The catch has no filter, so any exception raised while reading, not only a COM
                // failure, is reported as null.
                try
                {
                    // Null reports a mixed or unreadable value.
                    return Convert.IsDBNull(WrappedObject.Strikethrough) ? null : (Boolean?) WrappedObject.Strikethrough;
                }
                catch
                {
                    return null;
                }
            }

            // Unlike the properties below, a null value here is passed through to COM.
            set { WrappedObject.Strikethrough = value; }
        }

        public Boolean? Superscript
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(WrappedObject.Superscript) ? null : (Boolean?) WrappedObject.Superscript;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                // Null leaves the current setting unchanged.
                if (value != null)
                {
                    // Because null is ignored, clearing superscript requires writing false
                    // explicitly.
                    WrappedObject.Superscript = value;
                }
            }
        }

        public Boolean? Subscript
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(WrappedObject.Subscript) ? null : (Boolean?) WrappedObject.Subscript;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                // This follows the same rule as Superscript, where null is a no-op and false must
                // be sent to clear the flag.
                if (value != null)
                {
                    WrappedObject.Subscript = value;
                }
            }
        }

        public Boolean? Shadow
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(WrappedObject.Shadow) ? null : (Boolean?) WrappedObject.Shadow;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                // Null skips the write, so the getter's null result can be assigned back without
                // changing the font.
                if (value != null)
                {
                    WrappedObject.Shadow = value;
                }
            }
        }

        public string Name
        {
            // The "as" cast returns null instead of throwing when the name is DBNull or any other
            // non-string value.
            get { return WrappedObject.Name as string; }
            set { WrappedObject.Name = value; }
        }

        public OfficeWrapperEnums.ExcelUnderlineStyle Underline
        {
            get
            {
                // Mixed underline (DBNull) is reported as no underline.
                if (Convert.IsDBNull(WrappedObject.Underline)) return OfficeWrapperEnums.ExcelUnderlineStyle.xlUnderlineStyleNone;
                // The COM value is unboxed to int before the enum cast, so a boxed value of
                // another type throws InvalidCastException.
                return (OfficeWrapperEnums.ExcelUnderlineStyle)(int)WrappedObject.Underline;
            }

            set
            {
                WrappedObject.Underline = value;
            }
        }
        #endregion
    }

}
