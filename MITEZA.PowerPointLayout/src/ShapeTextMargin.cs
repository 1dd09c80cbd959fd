/*
 * Copies a text frame's four margins into plain floats and later writes them back onto a shape,
 * with TryApplyMargins turning any failure into a logged false.
 */
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using System;

namespace MITEZA.PowerPointLayout
{
    public class ShapeTextMargin
    {
        public ShapeTextMargin(ShapeWrapper shape)
        {
            // The wrapper is disposed right after reading, so the instance keeps only the four
            // values and needs no disposal of its own.
            using (TextFrame2Wrapper textFrame2Wrapper = shape.TextFrame2)
            {
                Left = textFrame2Wrapper.MarginLeft;
                Right = textFrame2Wrapper.MarginRight;
                Top = textFrame2Wrapper.MarginTop;
                Bottom = textFrame2Wrapper.MarginBottom;
            }
        }

        public float Left { get; private set; }

        public float Right { get; private set; }

        public float Top { get; private set; }

        public float Bottom { get; private set; }

        public bool TryApplyMargins(ShapeWrapper shape)
        {
            bool ret = true;
            try
            {
                ApplyMargins(shape);
            }
            catch(Exception ex)
            {
                ret = false;
                Logger.Default.Info(ex, "Could not apply shape's textbox margins");
            }

            return(ret);
        }

        public void ApplyMargins(ShapeWrapper shape)
        {
            using(TextFrame2Wrapper textFrame2Wrapper = shape.TextFrame2)
            {
                // The margins are written one at a time; if one assignment throws, the ones before
                // it stay changed on the target shape.
                textFrame2Wrapper.MarginLeft = Left;
                textFrame2Wrapper.MarginRight = Right;
                textFrame2Wrapper.MarginTop = Top;
                textFrame2Wrapper.MarginBottom = Bottom;
            }
        }
    }
}
