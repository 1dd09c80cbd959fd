/*
 * Wraps the outline formatting of a PowerPoint shape so it can be read and set without handling
 * interop types directly. Enum properties convert by numeric cast between OfficeWrapperEnums and
 * the Office Core enums. Every getter and setter goes straight to the wrapped COM object, and the
 * wrapper keeps no state of its own. Unlike several sibling wrappers it implements no shared
 * Office interface, and its colour accessor returns the concrete ColorFormatWrapper.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class LineFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.LineFormat>
    {
        /// <summary>
        /// Follows the same pool-then-construct pattern as the other wrappers. A non-null instance
        /// from WrapperPoolsManager is re-initialised with the new LineFormat; otherwise the
        /// private constructor makes one.
        /// </summary>
        public static LineFormatWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.LineFormat wrappedObject)
        {
            LineFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(LineFormatWrapper)) as LineFormatWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LineFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        private LineFormatWrapper(Microsoft.Office.Interop.PowerPoint.LineFormat wrappedObject) : base(wrappedObject)
        {
        }

        #region Public Members
        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.LineStyle LineStyle
        {
            get
            {
                // Reads the MsoLineStyle value and casts its number into LineStyle, and the setter
                // does the reverse, so both enums must agree member by member.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.LineStyle)this.WrappedObject.Style;
            }
            set
            {
                this.WrappedObject.Style = (Microsoft.Office.Core.MsoLineStyle)value;
            }
        }

        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.LineDashStyle DashStyle
        {
            get
            {
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.LineDashStyle)this.WrappedObject.DashStyle;
            }
            set
            {
                this.WrappedObject.DashStyle = (Microsoft.Office.Core.MsoLineDashStyle)value;
            }
        }

        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState Visible
        {
            get
            {
                // TriState mirrors MsoTriState by number, so whatever value the COM object reports
                // passes through as the same number, in both directions.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.Visible;
            }
            set
            {
                this.WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value;
            }
        }

        public FENDALIO.PowerPointWrappers.ColorFormatWrapper ForeColor
        {
            get
            {
                // Each read builds a new colour wrapper over the line's current ForeColor object;
                // nothing is kept between calls.
                return FENDALIO.PowerPointWrappers.ColorFormatWrapper.CreateWrapper(this.WrappedObject.ForeColor);
            }
        }

        public float Weight
        {
            get
            {
                return this.WrappedObject.Weight;
            }
            set
            {
                this.WrappedObject.Weight = value;
            }
        }

        public float Transparency
        {
            get
            {
                return this.WrappedObject.Transparency;
            }
            set
            {
                this.WrappedObject.Transparency = value;
            }
        }

        #endregion Public Members
    }
}
