/*
 * Captures a shape's text-frame layout settings (vertical and horizontal anchors, text
 * orientation, auto-size and word wrap) and writes them back onto another shape in the same order.
 * The constructor reads the values directly, so errors during capture reach the caller. Applying
 * through TryApplyAlignment logs the error and returns false instead.
 */
using Microsoft.Office.Core;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using System;

namespace MITEZA.PowerPointLayout
{
    public class ShapeTextAlignment
    {
        public ShapeTextAlignment(ShapeWrapper shape)
        {
            using (TextFrame2Wrapper textFrame2 = shape.TextFrame2)
            {
                this.VerticalAlignment = textFrame2.VerticalAlignment;
                this.HorizontalAlignment = textFrame2.HorizontalAlignment;
                this.TextOrientation = textFrame2.TextOrientation;
                this.AutoSize = textFrame2.AutoSize;
                this.WordWrap = textFrame2.WordWrap;
            }
        }

        public MsoVerticalAnchor VerticalAlignment { get; private set; }
        public MsoHorizontalAnchor HorizontalAlignment { get; private set; }
        public OfficeWrapperEnums.MsoTextOrientation TextOrientation { get; private set; }
        public MsoAutoSize AutoSize { get; private set; }
        public OfficeWrapperEnums.TriState WordWrap { get; private set; }

        /// <summary>
        /// Returns false and logs when the target's text frame rejects any of the settings;
        /// settings written before the failure stay applied.
        /// </summary>
        public bool TryApplyAlignment(ShapeWrapper shape)
        {
            bool applied = true;
            try
            {
                ApplyAlignment(shape);
            }
            catch (Exception e)
            {
                applied = false;
                Logger.Default.Info(e, "Could not apply shape's text alignment");
            }

            return applied;
        }

        /// <summary>
        /// Each captured value overwrites the target's value, so the target takes on the source's
        /// full text layout, including its auto-size and word-wrap behavior.
        /// </summary>
        public void ApplyAlignment(ShapeWrapper shape)
        {
            using (TextFrame2Wrapper textFrame2 = shape.TextFrame2)
            {
                textFrame2.VerticalAlignment = this.VerticalAlignment;
                textFrame2.HorizontalAlignment = this.HorizontalAlignment;
                textFrame2.TextOrientation = this.TextOrientation;
                textFrame2.AutoSize = this.AutoSize;
                textFrame2.WordWrap = this.WordWrap;
            }
        }
    }
}
