/*
 * Wraps a Word FillFormat and exposes fill color, transparency, visibility, type and pattern.
 * ForeColor is kept in a field and shared across reads. Color, ColorInt and BackColorInt instead
 * create a color wrapper on each call, and the int properties dispose theirs straight after the
 * RGB read or write. A pooled wrapper has its cached color cleared before being re-initialized.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using FillFormat = Microsoft.Office.Interop.Word.FillFormat;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;


namespace FENDALIO.WordWrappers
{
    public class FillFormatWrapper : ComWrapper<FillFormat>, IFill
    {
        /// <summary>
        /// Cached by ForeColor and cleared in CreateWrapper when a pooled instance is reused, so a
        /// recycled wrapper does not return a previous fill's color.
        /// </summary>
        private ColorFormatWrapper _foreColor;

        public static FillFormatWrapper CreateWrapper(FillFormat wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(FillFormatWrapper)) is FillFormatWrapper wrapper)
            {
                wrapper._foreColor = null;
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FillFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        #region Constructors

        private FillFormatWrapper(FillFormat wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        /// <summary>
        /// Unlike ForeColor, this creates a new wrapper over the same ForeColor object on every
        /// read.
        /// </summary>
        public ColorFormatWrapper Color => ColorFormatWrapper.CreateWrapper(WrappedObject.ForeColor);

        public float Transparency
        {
            get => WrappedObject.Transparency;
            set => WrappedObject.Transparency = value;
        }

        public OfficeWrapperEnums.TriState Visible
        {
            // Both directions cast between the wrapper TriState and MsoTriState by numeric value,
            // so the two enums must keep matching values.
            get => (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.Visible;
            set => WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value;
        }

        public ColorFormatWrapper ForeColor
        {
            get
            {
                // The first read creates the wrapper, and every later read returns that same
                // instance until the wrapper is recycled.
                if (_foreColor == null)
                {
                    _foreColor = ColorFormatWrapper.CreateWrapper(WrappedObject.ForeColor);
                }

                return _foreColor;
            }
        }

        /// <summary>
        /// Reads or writes the foreground RGB through a short-lived color wrapper that is disposed
        /// within the accessor.
        /// </summary>
        public int ColorInt
        {
            get
            {
                using (var colorFormat = ColorFormatWrapper.CreateWrapper(WrappedObject.ForeColor))
                {
                    return colorFormat.RGB;
                }
            }
            set
            {
                using (var colorFormat = ColorFormatWrapper.CreateWrapper(WrappedObject.ForeColor))
                {
                    colorFormat.RGB = value;
                }
            }
        }

        /// <summary>
        /// Works like ColorInt but on BackColor.
        /// </summary>
        public int BackColorInt
        {
            get
            {
                using (var colorFormat = ColorFormatWrapper.CreateWrapper(WrappedObject.BackColor))
                {
                    return colorFormat.RGB;
                }
            }
            set
            {
                using (var colorFormat = ColorFormatWrapper.CreateWrapper(WrappedObject.BackColor))
                {
                    colorFormat.RGB = value;
                }
            }
        }

        public void Solid()
        {
            WrappedObject.Solid();
        }

        /// <summary>
        /// The fill type is cast to the wrapper enum by numeric value.
        /// </summary>
        public OfficeWrapperEnums.MsoFillType Type => (FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoFillType)WrappedObject.Type;

        public MsoPatternType Pattern => WrappedObject.Pattern;

        public void Patterned(MsoPatternType pattern)
        {
            WrappedObject.Patterned(pattern);
        }
    }
}
