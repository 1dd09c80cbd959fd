/*
 * Wraps an Office LineFormat COM object, translating its style, dash style and visibility between
 * the Office enums and the OfficeWrapperEnums ones. Weight and Transparency pass through as
 * floats. The fore and back colors come back as ColorFormat wrappers built on each read. Creation
 * follows the shared pool-or-construct path in CreateWrapper.
 */
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Core;

namespace FENDALIO.OfficeWrappers
{
    public class LineFormatWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.LineFormat>
    {
        public new static LineFormatWrapper CreateWrapper(Microsoft.Office.Core.LineFormat wrappedObject)
        {
            var formatWrapper = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(LineFormatWrapper)) as LineFormatWrapper;
            if (formatWrapper != null)
                formatWrapper.Initialize(wrappedObject);
            else
                formatWrapper = new LineFormatWrapper(wrappedObject);

            return formatWrapper;
        }

        private LineFormatWrapper(Microsoft.Office.Core.LineFormat wrappedObject) :
        base(wrappedObject) { }


        /// <summary>
        /// Maps to the COM Style member. Both casts convert by numeric value, so each LineStyle
        /// member corresponds to the MsoLineStyle member with the same number, and DashStyle
        /// relates to MsoLineDashStyle the same way.
        /// </summary>
        public OfficeWrapperEnums.LineStyle LineStyle
        {
            get { return  (OfficeWrapperEnums.LineStyle)WrappedObject.Style; }
            set { WrappedObject.Style = (MsoLineStyle)value; }
        }

        public OfficeWrapperEnums.LineDashStyle DashStyle
        {
            get { return (OfficeWrapperEnums.LineDashStyle)WrappedObject.DashStyle; }
            set { WrappedObject.DashStyle = (MsoLineDashStyle)value; }
        }

        public OfficeWrapperEnums.TriState Visible
        {
            get { return (OfficeWrapperEnums.TriState)WrappedObject.Visible; }
            set { WrappedObject.Visible = (MsoTriState)value; }
        }

        public ColorFormat ForeColor
        {
            get { return ColorFormat.CreateWrapper(WrappedObject.ForeColor); }
        }

        public ColorFormat BackColor
        {
            get { return ColorFormat.CreateWrapper(WrappedObject.BackColor); }
        }


        public float Weight
        {
            get { return WrappedObject.Weight; }
            set { WrappedObject.Weight = value; }
        }

        public float Transparency
        {
            get { return  WrappedObject.Transparency; }
            set { WrappedObject.Transparency = value; }
        }


    }
}
