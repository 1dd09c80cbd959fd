/*
 * Captures a shape's fill color, transparency and visibility, and writes them onto another shape.
 * Capture goes only through TryCaptureFill, because the constructor is private. Both capture and
 * apply catch and log exceptions, and report success as a bool.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayout
{
    internal class ShapeFillFormat
    {
        private ShapeWrapper _copiedShape;

        /// <summary>
        /// The fill values are read once, here, so later changes to the source shape do not affect
        /// what is pasted.
        /// </summary>
        private ShapeFillFormat(ShapeWrapper shape)
        {
            _copiedShape = shape;
            using (FillFormatWrapper fill = shape.Fill)
            {
                BackColor = fill.BackColorInt;
                ColorInt = fill.ColorInt;
                Transparency = fill.Transparency;
                Visibility = fill.Visible;
            }
        }

        public int BackColor { get; private set; }
        public int ColorInt { get; private set; }
        public float Transparency { get; private set; }
        public OfficeWrapperEnums.TriState Visibility { get; private set; }

        /// <summary>
        /// On failure the out value is null, and ShapeInfo then skips fill pasting.
        /// </summary>
        public static bool TryCaptureFill(ShapeWrapper shape, out ShapeFillFormat capturedFormat)
        {
            capturedFormat = null;

            try
            {
                capturedFormat = new ShapeFillFormat(shape);
            }
            catch (Exception e)
            {
                capturedFormat = null;
                Logger.Default.Info(e, "Could not capture shape's fill");
            }

            return capturedFormat != null;
        }

        public bool TryApplyFillColors(ShapeWrapper shape)
        {
            bool applied = true;
            try
            {
                ApplyFillColors(shape);
            }
            catch (Exception e)
            {
                applied = false;
                Logger.Default.Info(e, "Could not apply fill color to shape");
            }

            return applied;
        }

        /// <summary>
        /// The shape passed in is the target. Visibility is written after the color, so the copied
        /// visibility is the one that remains.
        /// </summary>
        public void ApplyFillColors(ShapeWrapper shape)
        {
            using (FillFormatWrapper sourceFill = shape.Fill)
            {
                sourceFill.ColorInt = ColorInt;
                sourceFill.Transparency = Transparency;
                sourceFill.Visible = Visibility;
            }
        }
    }
}
