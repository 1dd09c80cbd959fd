/*
 * Wraps an Excel line-format COM object so callers can read and set its style, dash style,
 * visibility, weight and transparency, and read its foreground color. Each property passes
 * straight through to the wrapped object. Instances come from CreateWrapper, which reuses a
 * wrapper from WrapperPoolsManager when one is available and otherwise builds a new one. The
 * constructor is private, so within this class CreateWrapper is the only path that creates a
 * wrapper.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Core;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Describes a wrapper for Excel line formatting.
    /// </summary>
    public class LineFormat : ComWrapper<Microsoft.Office.Interop.Excel.LineFormat>
    {
        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.LineFormat object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static LineFormat CreateWrapper(Microsoft.Office.Interop.Excel.LineFormat wrappedObject)
        {
            // The as cast gives null when the pool returns nothing or a wrapper of another type,
            // and the code then builds a new wrapper.
            LineFormat wrapper = WrapperPoolsManager.GetWrapper(typeof(LineFormat)) as LineFormat;
            if (wrapper != null)
            {
                // A pooled wrapper is pointed at the new COM object through Initialize instead of
                // being constructed again.
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LineFormat(wrappedObject);
            }
            return wrapper;
        }

        private LineFormat(Microsoft.Office.Interop.Excel.LineFormat wrappedObject)
            : base(wrappedObject)
        {
        }

        public MsoLineStyle Style
        {
            get
            {
                return WrappedObject.Style;
            }
            set
            {
                WrappedObject.Style = value;
            }
        }

        public MsoLineDashStyle DashStyle
        {
            get
            {
                return WrappedObject.DashStyle;
            }
            set
            {
                WrappedObject.DashStyle = value;
            }
        }

        public TriState Visible
        {
            get
            {
                // Both casts map members by their numeric value, so each TriState member stands
                // for the MsoTriState member with the same number.
                return (OfficeWrapperEnums.TriState)WrappedObject.Visible;
            }
            set
            {
                WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value;
            }
        }

        public ColorFormat ForeColor
        {
            get
            {
                // Every read wraps the current ForeColor in a new or pooled ColorFormat wrapper,
                // and that wrapper is handed to the caller.
                return ColorFormat.CreateWrapper(WrappedObject.ForeColor);
            }
        }

        public float Weight
        {
            get
            {
                return WrappedObject.Weight;
            }
            set
            {
                WrappedObject.Weight = value;
            }
        }

        public float Transparency
        {
            get
            {
                return WrappedObject.Transparency;
            }
            set
            {
                WrappedObject.Transparency = value;
            }
        }
    }
}
