/*
 * Captures a shape's text alignment, text margins and font fill so each part can later be written
 * back onto a shape. TryCaptureTextFormat builds an instance, and its constructor reads the text
 * frame once. TryApplyFontColor, TryApplyMargins and TryApplyAlignment then write the captured
 * parts to a target shape and report success as a bool. After capture only the font fill model
 * holds a disposable resource, and Dispose releases it.
 */
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;
using System;

namespace MITEZA.PowerPointLayout
{
    public class ShapeTextFormat : IDisposable
    {
        private FillFormatModel _fillFormatmodel;

        private ShapeTextMargin Margin { get; set; }

        private ShapeTextAlignment Alignment { get; set; }

        /// <summary>
        /// CaptureTextStyles catches and logs its own errors, so any part it did not reach is left
        /// null.
        /// </summary>
        private ShapeTextFormat(ShapeWrapper shapeWrapper)
        {
            CaptureTextStyles(shapeWrapper);
        }

        /// <summary>
        /// Fail-safe method to attempt to capture a shape's text format.
        /// </summary>
        /// <param name="shape">The shape from which to capture the text formatting.</param>
        /// <param name="capturedFormat">The text format result. Will be null if capture is unsuccessful.</param>
        /// <returns>True if text format is successfully captured. Otherwise, false.</returns>
        public static bool TryCaptureTextFormat(ShapeWrapper shape, out ShapeTextFormat capturedFormat)
        {
            capturedFormat = null;

            try
            {
                capturedFormat = new ShapeTextFormat(shape);
            }
            catch (Exception ex)
            {
                // Make sure we dispose since we're returning false, which means the output will be null.
                capturedFormat?.Dispose();
                capturedFormat = null;
                Logger.Default.Info(ex, "Could not capture shape's text formatting");
            }


            // Returns true whenever the constructor finished, even if the shape had no text frame
            // and every captured part is still null; the apply methods then return false for those
            // parts.
            return (capturedFormat != null);
        }

        private void CaptureTextStyles(ShapeWrapper shapeWrapper)
        {
            try
            {
                // A shape without a text frame is skipped silently, leaving Alignment, Margin and
                // the fill model all null.
                if (shapeWrapper != null && shapeWrapper.HasTextFrame)
                {
                    using (TextFrame2Wrapper textFrame2Wrapper = shapeWrapper.TextFrame2)
                    {
                        // We don't use any of this but we want to make sure it gets disposed of.
                        using (textFrame2Wrapper.TextColumn2)
                        {
                            using (TextRange2 textRange = textFrame2Wrapper.TextRange)
                            {
                                using (textRange.ParagraphFormat2)
                                {
                                    using (Font2 font2 = textRange.Font)
                                    {
                                        // Alignment and Margin are built from the shape itself;
                                        // the nested usings keep the text objects open only while
                                        // the font fill is read.
                                        Alignment = new ShapeTextAlignment(shapeWrapper);
                                        Margin = new ShapeTextMargin(shapeWrapper);

                                        // The fill model is made from font2.Fill while font2 is
                                        // still open; this instance owns it and releases it in
                                        // Dispose.
                                        _fillFormatmodel = new FillFormatModel(font2.Fill);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Only the stack trace is logged, and fields set before the failing step keep
                // their values.
                Logger.Default.Error(ex.StackTrace);
            }
        }

        public bool TryApplyFontColor(ShapeWrapper shape)
        {
            bool ret = true;
            try
            {
                ApplyFontColor(shape);
            }
            catch(Exception ex)
            {
                ret = false;
                Logger.Default.Info(ex, "Could not apply font color to shape");
            }
            return(ret);
        }
        /// <summary>
        /// Writes the captured fill onto the target shape's whole text range, opening and disposing
        /// each wrapper per call; with no captured fill the field is null and the call throws,
        /// which TryApplyFontColor reports as false.
        /// </summary>
        public void ApplyFontColor(ShapeWrapper shape)
        {
            using (TextFrame2Wrapper textFrame2Wrapper = shape.TextFrame2)
            {
                using (TextRange2 textRange = textFrame2Wrapper.TextRange)
                {
                    using (Font2 font2 = textRange.Font)
                    {
                        using (FillFormat fillFormat = font2.Fill)
                        {
                            _fillFormatmodel.ApplyFillStyles(fillFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false both when no margins were captured and when applying them fails.
        /// </summary>
        public bool TryApplyMargins(ShapeWrapper shape)
        {
            bool succeeded = false;

            if (Margin != null)
            {
                succeeded = Margin.TryApplyMargins(shape);
            }

            return succeeded;
        }

        public bool TryApplyAlignment(ShapeWrapper shape)
        {
            bool succeeded = false;

            if (Alignment != null)
            {
                succeeded = Alignment.TryApplyAlignment(shape);
            }

            return succeeded;
        }

        /// <summary>
        /// Handles disposal of COM wrapper objects.
        /// </summary>
        public void Dispose()
        {
            if (_fillFormatmodel != null) { _fillFormatmodel.Dispose(); }
        }

    }
}
