using System;
using System.Drawing;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Microsoft.Office.Interop.Excel;
using FENDALIO.Exceptions;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Manages these Excel elements:
    ///     Font Object
    ///         Used for associating a font or a collection of fonts with cell or chart elements.
    /// </summary>
    public class Font : ComWrapper<Microsoft.Office.Interop.Excel.Font>, IFont
    {
        #region STATIC CONSTRUCTORS

        /// <summary>
        /// Returns a wrapper around the specified xl object.
        /// </summary>
        public static FENDALIO.ExcelWrappers.Font CreateWrapper(Microsoft.Office.Interop.Excel.Font wrappedObject)
        {
            // A pooled wrapper is reused when available; Initialize rebinds it to the new object
            // so no state from its previous use should be relied on.
            FENDALIO.ExcelWrappers.Font retWrapper = WrapperPoolsManager.GetWrapper(typeof(Font)) as FENDALIO.ExcelWrappers.Font;
            if (retWrapper != null)
            {
                retWrapper.Initialize(wrappedObject);
            }
            else
            {
                // Only reached when the pool has no spare Font wrapper.
                retWrapper = new FENDALIO.ExcelWrappers.Font(wrappedObject);
            }

            return retWrapper;
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        private Font(Microsoft.Office.Interop.Excel.Font wrappedObject)
            : base(wrappedObject)
        { }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the color of the object.
        /// If there is no difference in the color of the range the property returns a Color struct 
        /// that has the Color.Empty set.
        /// </summary>
        public Color Color
        {
            get
            {
                Color retColor = Color.Empty;

                // Excel reports a range with mixed colours as DBNull, so the getter falls back to
                // Color.Empty instead of failing the Int32 conversion.
                if (!Convert.IsDBNull(this.WrappedObject.Color))
                {
                    // Excel stores colours as OLE BGR integers; for example 255 converts to pure
                    // red.
                    retColor = ColorTranslator.FromOle(Convert.ToInt32(this.WrappedObject.Color));
                }

                return retColor;
            }
            set
            {
                // Color.Empty acts as the "no change" value, so assigning it leaves the font
                // colour untouched rather than writing black.
                if (value != Color.Empty)
                {
                    this.WrappedObject.Color = ColorTranslator.ToOle(value);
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
                // A theme colour keeps its tint, so the tint is carried into the entity; without a
                // theme the tint is always reported as 0.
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
                    // Automatic is only reported when no theme colour is set, because a theme
                    // colour wins over the index.
                    if (ColorIndex == (int)ExcelColorIndex.Automatic)
                    {
                        return new ColorEntity(Color, ColorEntityType.FontAutomatic, 0);
                    }
                    else
                    {
                        return new ColorEntity(Color, ColorEntityType.Regular, 0);
                    }
                }
            }
            set
            {
                // ColorIndex is set before Color, so a non-empty Color in the entity overrides the
                // automatic index; an empty Color leaves it automatic.
                if (value.ItemType == ColorEntityType.FontAutomatic)
                {
                    ColorIndex = (int)ExcelColorIndex.Automatic;
                    this.Color = value.Color;
                }
                else if (value.ItemType == ColorEntityType.Regular)
                {
                    // Assigning null to ThemeColor is ignored by its setter, so this line does not
                    // clear an existing theme colour; only the Color write below replaces it.
                    ThemeColor = null;
                    this.Color = value.Color;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the object.
        /// Returns null if there are multiple values in the range.
        /// </summary>
        public string Name
        {
            get
            {
                // The "as" cast turns the DBNull from a mixed range into null instead of throwing.
                return this.WrappedObject.Name as string;
            }
            set
            {
                this.WrappedObject.Name = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// Returns -1 if there are multiple values in the range.
        /// </summary>
        public double Size
        {
            get
            {
                // Mixed sizes come back as DBNull and are mapped to the -1 sentinel; callers must
                // check for it before using the size.
                if (!Convert.IsDBNull(this.WrappedObject.Size))
                {
                    return (double)this.WrappedObject.Size;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                this.WrappedObject.Size = value;
            }
        }

        /// <summary>
        /// Gets or sets the integer value of the font color.
        /// </summary>
        public int ColorInt
        {
            get
            {
                object colorIndex = this.WrappedObject.ColorIndex;

                // Both a mixed index and an automatic index yield the xlAutomatic constant, so
                // callers cannot tell these cases apart.
                if (Convert.IsDBNull(colorIndex) ||
                    (Convert.ToInt32(colorIndex) == Convert.ToInt32(Microsoft.Office.Interop.Excel.Constants.xlAutomatic)))
                {
                    return Convert.ToInt32(Microsoft.Office.Interop.Excel.Constants.xlAutomatic);
                }
                else
                {
                    // The returned value is the raw OLE colour integer, not a palette index.
                    if (!Convert.IsDBNull(this.WrappedObject.Color))
                    {
                        return Convert.ToInt32(this.WrappedObject.Color);
                    }
                    else
                    {
                        return Convert.ToInt32(Microsoft.Office.Interop.Excel.Constants.xlAutomatic);
                    }
                }
            }
            set
            {
                // The xlAutomatic constant is routed to ColorIndex because writing it to Color
                // would be read as a literal colour value.
                if (value == Convert.ToInt32(Microsoft.Office.Interop.Excel.Constants.xlAutomatic))
                {
                    this.WrappedObject.ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                }
                else
                {
                    this.WrappedObject.Color = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Excel color index of the object.
        /// Returns -1 if there are multiple values in the range.
        /// </summary>
        public int ColorIndex
        {
            get
            {
                // Mixed indices map to -1, the same sentinel used by Size.
                if (IsColorIndexNull())
                {
                    return -1;
                }
                return (int)WrappedObject.ColorIndex;
            }
            set
            {
                WrappedObject.ColorIndex = value;
            }
        }

        /// <summary>
        /// Most of the FENDALIO.ExcelWrappers.Font properties have to be individually accessed
        /// when accessing Excel cell styles.  The cell style is represented as a boolean (null or non-null), and
        /// if not-null, the FENDALIO.ExcelWrappers.Font properties have to be acccessed individually.
        /// 
        /// This should only be used when the cell style has been retrieved.
        /// </summary>
        public System.Drawing.FontStyle XlFontToDotNetFontStyle
        {
            get
            {
                System.Drawing.FontStyle retStyle = System.Drawing.FontStyle.Regular;

                // Only non-DBNull values add a flag, so a mixed attribute leaves its style bit off
                // instead of throwing on the cast.
                if (!Convert.IsDBNull(WrappedObject.Underline)
                && (int)((XlUnderlineStyle)WrappedObject.Underline) != (int)XlUnderlineStyle.xlUnderlineStyleNone)
                    retStyle = retStyle | System.Drawing.FontStyle.Underline;

                if (!Convert.IsDBNull(WrappedObject.Bold)
                    && (bool)WrappedObject.Bold)
                    retStyle = retStyle | System.Drawing.FontStyle.Bold;

                if (!Convert.IsDBNull(WrappedObject.Italic)
                    && (bool)WrappedObject.Italic)
                    retStyle = retStyle | System.Drawing.FontStyle.Italic;

                if (!Convert.IsDBNull(WrappedObject.Strikethrough)
                    && (bool)WrappedObject.Strikethrough)
                    retStyle = retStyle | System.Drawing.FontStyle.Strikeout;

                return retStyle;
            }
        }

        /// <summary>
        /// Returns or sets the appearance of font.
        /// The format is: <i>StyleName</i> [<b>- <i>Script</i></b>], where Script 
        /// is Western, Cyrillic, Central European, Eastern European, Baltic, Greek, Turkish, 
        /// Arabic, Hebrew, Vietnamese, Thai, or Chinese Simplified and applies to any character in the font.
        /// </summary>
        public object FontStyle
        {
            get
            {
                return WrappedObject.FontStyle;
            }
            set
            {
                WrappedObject.FontStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the object has strikethrough. 
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? Strikethrough
        {
            get
            {
                // Any failure reading the value is swallowed and reported as null, the same result
                // as a mixed range.
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.Strikethrough))
                        return (bool)WrappedObject.Strikethrough;
                }
                catch { }
                return null;
            }
            set
            {
                // Unlike the other bool setters, a null value is passed on to Excel rather than
                // ignored.
                WrappedObject.Strikethrough = value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the font weight is bold.
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? Bold
        {
            get
            {
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.Bold))
                        return (bool)WrappedObject.Bold;
                }
                catch { }
                return null;
            }
            set
            {
                WrappedObject.Bold = value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the font is superscript.
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? Superscript
        {
            get
            {
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.Superscript))
                        return (bool)WrappedObject.Superscript;
                }
                catch { }
                return null;
            }
            set
            {
                // Null means "mixed" on read, so writing it back is skipped to leave the existing
                // values unchanged.
                if (value != null)
                    WrappedObject.Superscript = value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the font is subscript.
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? Subscript
        {
            get
            {
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.Subscript))
                        return (bool)WrappedObject.Subscript;
                }
                catch { }
                return null;
            }
            set
            {
                if (value != null)
                    WrappedObject.Subscript = value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the font is an outline font.
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? OutlineFont
        {
            get
            {
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.OutlineFont))
                        return (bool)WrappedObject.OutlineFont;
                }
                catch { }
                return null;
            }
            set
            {
                if (value != null)
                    WrappedObject.OutlineFont = value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the font has a shadow.
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? Shadow
        {
            get
            {
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.Shadow))
                        return (bool)WrappedObject.Shadow;
                }
                catch { }
                return null;
            }
            set
            {
                if (value != null)
                    WrappedObject.Shadow = value;
            }
        }

        /// <summary>
        /// Gets or sets the object's underline type. 
        /// Returns or sets a custom type.
        /// Returns xlUnderlineStyleNone (-4142) if there are multiple values in the range.
        /// </summary>
        public ExcelUnderlineStyle Underline
        {
            get
            {
                // A mixed underline is reported as none, so a mixed range cannot be told apart
                // from one without underline.
                if (Convert.IsDBNull(WrappedObject.Underline))
                    return ExcelUnderlineStyle.UnderlineStyleNone;
                else
                    return (ExcelUnderlineStyle)WrappedObject.Underline;
            }
            set
            {
                WrappedObject.Underline = value;
            }
        }

        /// <summary>
        /// Gets or sets a custom color theme for the object.
        /// </summary>
        public ExcelThemeColor? ThemeColor
        {
            get
            {
                try
                {
                    // Reading the theme colour can throw when none applies; both that case and
                    // DBNull are reported as null.
                    if (Convert.IsDBNull(WrappedObject.ThemeColor))
                        return null;
                    else
                        return (ExcelThemeColor)WrappedObject.ThemeColor;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                // A null value is ignored and any failure while setting is swallowed, so a failed
                // assignment leaves the old theme colour in place without error.
                try
                {
                    if (value != null)
                        WrappedObject.ThemeColor = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns or sets a lightened or darkened version of a theme color. 
        /// Use the DisplayedThemeColorTable property to determine the exact effect applied to a theme color (based on the ColorIndex and TintAndShade values).
        /// </summary>
        public double? TintAndShade
        {
            get
            {
                try
                {
                    if (Convert.IsDBNull(WrappedObject.TintAndShade))
                        return null;
                    else
                        return (double)WrappedObject.TintAndShade;
                }
                catch { return null; }
            }
            set
            {
                // Null is skipped; without a guard a failing write here throws, unlike the
                // ThemeColor setter.
                if (value != null)
                    WrappedObject.TintAndShade = value;
            }
        }

        /// <summary>
        /// Gets or sets a custom theme font for the object.
        /// </summary>
        public ExcelThemeFont? ThemeFont
        {
            get
            {
                try
                {
                    if (Convert.IsDBNull(WrappedObject.ThemeFont))
                        return null;
                    else
                        return (ExcelThemeFont)WrappedObject.ThemeFont;
                }
                catch { return null; }
            }
            set
            {
                // The wrapper enum is converted through its numeric value, so both enums must keep
                // matching numbers.
                if (value != null)
                    WrappedObject.ThemeFont = (Microsoft.Office.Interop.Excel.XlThemeFont)value.Value;
            }
        }

        /// <summary>
        /// Gets or sets a True, False, or null value that indicates whether the font is italic.
        /// Null indicates that the object has more than one value in the range.
        /// </summary>
        public bool? Italic
        {
            get
            {
                try
                {
                    if (!Convert.IsDBNull(WrappedObject.Italic))
                        return (bool)WrappedObject.Italic;
                }
                catch { }
                return null;
            }
            set
            {
                if (value != null)
                    WrappedObject.Italic = value;
            }
        }

        public XlBackground? Background
        {
            get
            {
                try
                {
                    // DBNull and read failures both map to null.
                    if (Convert.IsDBNull(WrappedObject.Background))
                        return null;
                    else
                        return (XlBackground)WrappedObject.Background;
                }
                catch { return null; }
            }
            set
            {
                if (value != null)
                    WrappedObject.Background = value;
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Returns true if the user-defined ColorIndex has been defined.
        /// </summary>
        /// <returns></returns>
        public bool IsColorIndexNull()
        {
            // True means the index is mixed (DBNull), not that a user value exists.
            return Convert.IsDBNull(WrappedObject.ColorIndex);
        }

        #endregion

    } // END class Font

} // END namespace FENDALIO.ExcelWrappers
