/*
 * Wraps an Excel Interior COM object and converts its loosely typed values into .NET types.
 * Instances come from CreateWrapper, which may reuse a pooled wrapper, and every property reads or
 * writes the wrapped object directly, with no cached state. DBNull, which Excel returns when a
 * multi-cell range holds differing values, becomes null or Color.Empty. Most nullable setters
 * ignore null and swallow COM exceptions. ColorEntity builds one color description from Pattern,
 * Color, ThemeColor and TintAndShade, and its setter writes several of those properties in a fixed
 * order.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Microsoft.Office.Interop.Excel;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using System.Drawing;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Manages these Excel elements:
    ///     Interior Object
    ///         Represents the interior of an object.
    /// </summary>
    public class Interior : ComWrapper<Microsoft.Office.Interop.Excel.Interior>, IInterior
    {
        #region STATIC CONSTRUCTORS

        /// <summary>
        /// Returns a wrapper around the specified xl Interior object.
        /// </summary>
        public static FENDALIO.ExcelWrappers.Interior CreateWrapper(Microsoft.Office.Interop.Excel.Interior wrappedObject)
        {
            // When the pool hands back a wrapper of this type, Initialize rebinds it to the new
            // COM object; otherwise a new wrapper is built through the private constructor, so
            // callers get instances only through this method.
            FENDALIO.ExcelWrappers.Interior retWrapper = WrapperPoolsManager.GetWrapper(typeof(Interior)) as FENDALIO.ExcelWrappers.Interior;
            if (retWrapper != null)
            {
                retWrapper.Initialize(wrappedObject);
            }
            else
            {
                retWrapper = new FENDALIO.ExcelWrappers.Interior(wrappedObject);
            }

            return retWrapper;
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        private Interior(Microsoft.Office.Interop.Excel.Interior wrappedObject)
            : base(wrappedObject)
        { }
        #endregion

        #region METHODS

        /// <summary>
        /// Determines if the color for the interior is xlColorIndexNone
        /// </summary>
        /// <returns></returns>
        public bool IsColorIndexNone()
        {
            // ColorIndex arrives as a boxed variant, so both sides are compared as Int32;
            // Convert.ToInt32 throws InvalidCastException on DBNull, which requires
            // IsColorIndexNull to be false before calling this.
            return (Convert.ToInt32(base.WrappedObject.ColorIndex) == Convert.ToInt32(XlColorIndex.xlColorIndexNone));
        }

        /// <summary>
        /// Determines if the color for the interior is null
        /// </summary>
        /// <returns></returns>
        public bool IsColorIndexNull()
        {
            // Excel reports DBNull for a range whose cells have different color indexes.
            return (base.WrappedObject.ColorIndex is DBNull);
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the object's color
        /// </summary>
        public System.Drawing.Color Color
        {
            get
            {
                Color retColor = Color.Empty;

                // Excel stores colors as OLE integers in 0x00BBGGRR order; for example 255 becomes
                // Color.FromArgb(255, 0, 0), pure red, through FromOle.
                if (!Convert.IsDBNull(this.WrappedObject.Color))
                {
                    retColor = ColorTranslator.FromOle(Convert.ToInt32(this.WrappedObject.Color));
                }

                return retColor;
            }
            set
            {
                // Color.Empty serves as a "no value" marker, matching what the getter returns for
                // mixed ranges, so assigning it leaves Excel untouched.
                if (value != System.Drawing.Color.Empty)
                {
                    this.WrappedObject.Color = System.Drawing.ColorTranslator.ToOle(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the object.
        /// </summary>
        public ColorEntity ColorEntity
        {
            get
            {
                // A null Pattern, from a mixed range or a failed read, makes the whole entity
                // null, because the fill type cannot be determined.
                ExcelPattern? pattern = Pattern;
                if (!pattern.HasValue)
                {
                    return null;
                }
                switch (pattern.Value)
                {
                    case ExcelPattern.None:
                        return new ColorEntity(Color, ColorEntityType.Transparent, 0);
                    case ExcelPattern.Solid:
                        // Both branches yield Regular; a theme color only decides whether
                        // TintAndShade is carried, e.g. a solid theme fill with tint 0.4 gives a
                        // Regular entity with tint 0.4, while a non-theme solid fill always gets
                        // tint 0.
                        if (ThemeColor.HasValue)
                        {
                            if (TintAndShade.HasValue)
                            {
                                return new ColorEntity(Color, ColorEntityType.Regular, TintAndShade.Value);
                            }
                            else
                            {
                                return new ColorEntity(Color, ColorEntityType.Regular, 0);
                            }
                        }
                        else
                        {
                            return new ColorEntity(Color, ColorEntityType.Regular, 0);
                        }
                }
                // Patterns other than None and Solid, such as hatched or gray fills, have no
                // ColorEntity form and return null.
                return null;
            }
            set
            {
                // The Pattern setter ignores null, so assigning a null entity leaves the interior
                // as it was.
                if (value == null)
                {
                    this.Pattern = null;
                }
                else
                {
                    if (value.ItemType == ColorEntityType.Transparent)
                    {
                        this.Pattern = ExcelPattern.None;
                    }
                    else if (value.ItemType == ColorEntityType.Regular)
                    {
                        // The solid pattern is written before the color so the cell ends with a
                        // plain fill of value.Color; Color.Empty is skipped by the Color setter,
                        // leaving the existing color.
                        this.Pattern = ExcelPattern.Solid;
                        this.Color = value.Color;
                    }
                    else if (Enum.GetName(typeof(ColorEntityType), value.ItemType).StartsWith("Theme"))
                    {
                        // Theme types are matched by their enum member name beginning with
                        // "Theme", and ItemType is then cast numerically to ExcelThemeColor, so
                        // those ColorEntityType members must share numeric values with
                        // ExcelThemeColor; types matching no branch, such as FontAutomatic, write
                        // nothing.
                        this.Pattern = ExcelPattern.Solid;
                        // The pattern-layer color index and tint are reset to Automatic and 0 so
                        // only the theme color and its tint define the fill.
                        this.PatternColorIndex = ExcelColorIndex.Automatic;
                        this.ThemeColor = (ExcelThemeColor)value.ItemType;
                        this.TintAndShade = value.TintAndShade;
                        this.PatternTintAndShade = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the object's pattern
        /// </summary>
        public ExcelPattern? Pattern
        {
            get
            {
                try
                {
                    // The variant is cast straight to ExcelPattern, so the enum values must mirror
                    // Excel's pattern constants; any exception during the read also yields null.
                    if (Convert.IsDBNull(WrappedObject.Pattern))
                        return null;
                    else
                        return (ExcelPattern)WrappedObject.Pattern;
                }
                catch { return null; }
            }
            set
            {
                try
                {
                    // Null is skipped and COM errors are swallowed, so a rejected write fails
                    // silently and the caller cannot detect it.
                    if (value != null)
                        WrappedObject.Pattern = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns or sets a lightened or darkened version of a theme color. 
        /// </summary>
        public double? TintAndShade
        {
            get
            {
                try
                {
                    // Excel expresses tint and shade as a double from -1 (darkest) to 1
                    // (lightest); out-of-range writes end in the catch and change nothing.
                    if (Convert.IsDBNull(WrappedObject.TintAndShade))
                        return null;
                    else
                        return (double)WrappedObject.TintAndShade;
                }
                catch { return null; }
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
        /// Returns or sets a lightened or darkened version of a theme color. 
        /// </summary>
        public double? PatternTintAndShade
        {
            get
            {
                try
                {
                    if (Convert.IsDBNull(WrappedObject.PatternTintAndShade))
                        return null;
                    else
                        return (double)WrappedObject.PatternTintAndShade;
                }
                catch { return null; }
            }
            set
            {
                try
                {
                    // ColorEntity's theme branch writes 0 here to clear any pattern tint left from
                    // an earlier fill.
                    if (value != null)
                        WrappedObject.PatternTintAndShade = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets the interior ExcelThemeColor
        /// </summary>
        public ExcelThemeColor? PatternThemeColor
        {
            get
            {
                try
                {
                    // Null covers both a mixed range and a failed read; the two cases cannot be
                    // told apart.
                    if (Convert.IsDBNull(WrappedObject.PatternThemeColor))
                        return null;
                    else
                        return (ExcelThemeColor)WrappedObject.PatternThemeColor;
                }
                catch { return null; }
            }
            set
            {
                try
                {
                    if (value != null)
                        WrappedObject.PatternThemeColor = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets the interior ExcelThemeColor
        /// </summary>
        public ExcelThemeColor? ThemeColor
        {
            get
            {
                try
                {
                    // ColorEntity reads this to decide whether TintAndShade belongs in the
                    // returned entity; it returns null on DBNull or on a failed read.
                    if (Convert.IsDBNull(WrappedObject.ThemeColor))
                        return null;
                    else
                        return (ExcelThemeColor)WrappedObject.ThemeColor;
                }
                catch { return null; }
            }
            set
            {
                try
                {
                    if (value != null)
                        WrappedObject.ThemeColor = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets the interior color index
        /// </summary>
        public ExcelColorIndex? PatternColorIndex
        {
            get
            {
                try
                {
                    // The raw index is cast to ExcelColorIndex, so the enum must carry Excel's
                    // numeric color index values.
                    if (Convert.IsDBNull(WrappedObject.PatternColorIndex))
                        return null;
                    else
                        return (ExcelColorIndex)WrappedObject.PatternColorIndex;
                }
                catch { return null; }
            }
            set
            {
                try
                {
                    if (value != null)
                        WrappedObject.PatternColorIndex = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets the interior color index
        /// </summary>
        public ExcelColorIndex? ColorIndex
        {
            get
            {
                try
                {
                    // Unlike IsColorIndexNone, this getter does not throw on DBNull; it returns
                    // null instead, which makes it usable on mixed ranges.
                    if (Convert.IsDBNull(WrappedObject.ColorIndex))
                        return null;
                    else
                        return (ExcelColorIndex)WrappedObject.ColorIndex;
                }
                catch { return null; }
            }
            set
            {
                try
                {
                    if (value != null)
                        WrappedObject.ColorIndex = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Gets or sets the pattern color
        /// </summary>
        public System.Drawing.Color PatternColor
        {
            get
            {
                Color retColor = Color.Empty;

                // Uses the same OLE conversion and Empty convention as Color, applied to the
                // foreground color of patterned fills.
                if (!Convert.IsDBNull(this.WrappedObject.PatternColor))
                {
                    retColor = ColorTranslator.FromOle(Convert.ToInt32(this.WrappedObject.PatternColor));
                }

                return retColor;
            }
            set
            {
                if (value != System.Drawing.Color.Empty)
                {
                    this.WrappedObject.PatternColor = System.Drawing.ColorTranslator.ToOle(value);
                }
            }
        }

        /// <summary>
        /// Read-only; the gradient is returned as the raw COM object with no wrapper, or null when
        /// Excel reports DBNull or the read throws.
        /// </summary>
        public object Gradient
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(this.WrappedObject.Gradient) ? null : this.WrappedObject.Gradient;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Exposed as an untyped object, so callers must cast the value; the setter skips null and
        /// swallows COM errors like the other setters.
        /// </summary>
        public object InvertIfNegative
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(this.WrappedObject.InvertIfNegative) ? null : this.WrappedObject.InvertIfNegative;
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
                        this.WrappedObject.InvertIfNegative = value;
                }
                catch
                { }
            }
        }

        #endregion

    } // END class Interior

} // END namespace FENDALIO.ExcelWrappers
