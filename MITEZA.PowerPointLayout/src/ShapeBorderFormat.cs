/*
 * Captures a shape's outline color and visibility and writes them onto another shape. The
 * constructor is private, so captures are made only through TryCaptureBorder, which logs any
 * exception and returns false instead of throwing. TryApplyBorderColor wraps the apply step in the
 * same way.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using LineFormatWrapper = FENDALIO.PowerPointWrappers.LineFormatWrapper;

namespace MITEZA.PowerPointLayout
{
    public class ShapeBorderFormat
    {
        private ShapeBorderFormat(ShapeWrapper shape)
        {
            using (LineFormatWrapper lineFormat = shape.Line)
            using (ColorFormatWrapper colorFormat = lineFormat.ForeColor)
            {
                ForeColorRgb = colorFormat.RGB;
                Visible = lineFormat.Visible;
            }
        }

        public int ForeColorRgb { get; private set; }
        public OfficeWrapperEnums.TriState Visible { get; private set; }

        /// <summary>
        /// On failure the out value is null; ShapeInfo uses that null to skip border pasting later.
        /// </summary>
        public static bool TryCaptureBorder(ShapeWrapper shape, out ShapeBorderFormat capturedFormat)
        {
            capturedFormat = null;

            try
            {
                capturedFormat = new ShapeBorderFormat(shape);
            }
            catch (Exception e)
            {
                capturedFormat = null;
                Logger.Default.Info(e, "Could not capture shape's border");
            }

            return capturedFormat != null;
        }

        /// <summary>
        /// Logs and swallows any exception from the apply step, so a shape that rejects outline
        /// changes does not stop the other color pastes.
        /// </summary>
        public bool TryApplyBorderColor(ShapeWrapper shape)
        {
            bool applied = true;
            try
            {
                ApplyBorderColor(shape);
            }
            catch (Exception e)
            {
                applied = false;
                Logger.Default.Info(e, "Could not apply border to shape");
            }

            return applied;
        }

        public void ApplyBorderColor(ShapeWrapper shape)
        {
            using (LineFormatWrapper lineFormat = shape.Line)
            using (ColorFormatWrapper colorFormat = lineFormat.ForeColor)
            {
                // The colour is set before visibility, because setting it shows the outline; a
                // hidden outline being copied then stays hidden.
                colorFormat.RGB = ForeColorRgb;
                lineFormat.Visible = Visible;
            }
        }
    }
}
