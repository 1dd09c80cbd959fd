/*
 * Exposes a chart font's settings through the IFont interface and turns the COM values Word
 * returns into plain .NET types. Wrappers come from a pool through CreateWrapper, which rebinds a
 * recycled instance or builds a new one. When Word reports DBNull, as it does for mixed
 * formatting, each getter substitutes a fallback: the automatic colour marker, a size of -1,
 * Regular style, no underline, or null for the tri-state effects. Most setters write straight
 * through to Word. The exceptions are that the automatic colour marker resets the colour index,
 * and that a null leaves superscript, subscript and shadow unchanged.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Drawing;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// Class wrapping Word.ChartFont interop class
    /// </summary>
    public class ChartFontWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartFont>, IFont, IDisposable
    {
        /// <summary>
        /// Create <see cref="ChartFontWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartFontWrapper"/> wrapper</returns>
        public static ChartFontWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartFont wrappedObject)
        {
            // The pool is asked first, and a recycled wrapper is rebound to this font by
            // Initialize.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartFontWrapper)) as ChartFontWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                // This is reached only when the pool has no free wrapper of this type.
                wrapper = new ChartFontWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartFontWrapper(Microsoft.Office.Interop.Word.ChartFont wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// One int carries either the xlAutomatic marker or the font's RGB Color, so callers should
        /// compare it with xlAutomatic before treating it as a colour.
        /// </summary>
        public int ColorInt
        {
            get
            {
                // DBNull, as for mixed formatting, or automatic colour index both report
                // xlAutomatic, and Color is not read then.
                object fontColorIndex = this.WrappedObject.ColorIndex;

                if (Convert.IsDBNull(fontColorIndex) ||
                    Convert.ToInt32(fontColorIndex) == Convert.ToInt32(Excel.Constants.xlAutomatic))
                {
                    return Convert.ToInt32(Excel.Constants.xlAutomatic);
                }

                var color = WrappedObject.Color;

                if (!Convert.IsDBNull(color))
                {
                    return Convert.ToInt32(color);
                }

                // A DBNull Color also falls back to xlAutomatic, so callers never receive DBNull.
                return Convert.ToInt32(Excel.Constants.xlAutomatic);
            }
            set
            {
                // xlAutomatic is a marker here: it sets ColorIndex back to automatic instead of
                // being written as an RGB value.
                if (value == Convert.ToInt32(Excel.Constants.xlAutomatic))
                {
                    this.WrappedObject.ColorIndex = Excel.Constants.xlAutomatic;
                    return;
                }


                // Any other value is written to Color unchanged, with no range check.
                this.WrappedObject.Color = value;
            }
        }

        public double Size
        {
            // A DBNull size, as for mixed sizes, reads as -1, and the value is fetched over COM
            // twice.
            get { return Convert.IsDBNull(WrappedObject.Size) ? -1d : (double)WrappedObject.Size; }
            set { WrappedObject.Size = value; }
        }

        /// <summary>
        /// Only Bold and Italic are mapped, so underline and strikethrough never show in the
        /// result.
        /// </summary>
        public System.Drawing.FontStyle XlFontToDotNetFontStyle
        {
            get
            {
                System.Drawing.FontStyle result = System.Drawing.FontStyle.Regular;

                // DBNull for mixed formatting counts as not bold and not italic, so the result is
                // Regular plus only the styles present throughout.
                if (!Convert.IsDBNull(this.WrappedObject.Bold) && (bool)this.WrappedObject.Bold)
                {
                    result |= System.Drawing.FontStyle.Bold;
                }

                if (!Convert.IsDBNull(this.WrappedObject.Italic) && (bool)this.WrappedObject.Italic)
                {
                    result |= System.Drawing.FontStyle.Italic;
                }

                return result;
            }
        }

        /// <summary>
        /// Word's raw font style value passes through in both directions, with no conversion or
        /// DBNull handling.
        /// </summary>
        public object FontStyle
        {
            get
            {
                return this.WrappedObject.FontStyle;
            }
            set
            {
                this.WrappedObject.FontStyle = value;
            }
        }

        public bool? Strikethrough
        {
            get
            {
                try
                {
                    // DBNull or a failed read gives null.
                    return Convert.IsDBNull(this.WrappedObject.StrikeThrough) ?
                                null : (bool?)(bool)this.WrappedObject.StrikeThrough;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Unlike the setters below, null is passed through to Word here.
                this.WrappedObject.StrikeThrough = value;
            }
        }

        /// <summary>
        /// This follows the Strikethrough pattern: true or false, or null for mixed formatting or
        /// for any exception, which the getter swallows.
        /// </summary>
        public bool? Superscript
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(this.WrappedObject.Superscript) ?
                                null : (bool?)(bool)this.WrappedObject.Superscript;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Null leaves the current setting unchanged.
                if (value.HasValue)
                {
                    this.WrappedObject.Superscript = value;
                }
            }
        }

        /// <summary>
        /// Null means mixed or unreadable here as well, and the setter ignores a null.
        /// </summary>
        public bool? Subscript
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(this.WrappedObject.Subscript) ?
                        null : (bool?)(bool)this.WrappedObject.Subscript;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                if (value.HasValue)
                {
                    this.WrappedObject.Subscript = value;
                }
            }
        }

        /// <summary>
        /// The getter and the null-ignoring setter follow the Superscript pattern.
        /// </summary>
        public bool? Shadow
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(this.WrappedObject.Shadow) ? null : (bool?)(bool)this.WrappedObject.Shadow;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                if (value.HasValue)
                {
                    this.WrappedObject.Shadow = value;
                }
            }
        }

        public string Name
        {
            // Name comes back as an object, so the as cast yields null whenever it is not a
            // string, such as DBNull for mixed fonts.
            get { return WrappedObject.Name as string; }
            set { WrappedObject.Name = value; }
        }

        public ExcelUnderlineStyle Underline
        {
            get
            {
                // A DBNull underline, as with mixed text, is reported as no underline.
                if (Convert.IsDBNull(this.WrappedObject.Underline))
                {
                    return ExcelUnderlineStyle.xlUnderlineStyleNone;
                }

                // The cast is numeric, so ExcelUnderlineStyle must keep the same values as the
                // interop underline constants.
                return (ExcelUnderlineStyle)this.WrappedObject.Underline;
            }
            set
            {
                // The wrapper enum value goes to Word as it is, with no cast to an interop type.
                this.WrappedObject.Underline = value;
            }
        }
    }
}
