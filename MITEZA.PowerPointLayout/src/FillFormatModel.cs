/*
 * Wraps a source FillFormat and copies its fill onto another FillFormat, handling each fill type
 * in its own way. Solid fills copy the foreground color and transparency. Patterned fills copy the
 * pattern and both colors. Gradient fills copy visibility, any preset, the angle and every stop.
 * Textured fills copy the preset texture, and mixed fills copy only transparency. Dispose releases
 * the wrapped source fill.
 */
using System;
using FENDALIO.OfficeWrappers;

namespace MITEZA.PowerPointLayout
{
    public class FillFormatModel : IDisposable
    {
        private FillFormat fillFormatWrapper;

        public FillFormatModel(FillFormat fillFormat)
        {
            this.fillFormatWrapper = fillFormat;
        }

        public void Dispose()
        {
            fillFormatWrapper?.Dispose();
        }

        /// <summary>
        /// The source fill's type picks the branch; types not listed leave the target unchanged.
        /// </summary>
        public void ApplyFillStyles(FillFormat fillFormat)
        {
            switch (this.fillFormatWrapper.Type)
            {
                case Microsoft.Office.Core.MsoFillType.msoFillMixed:
                    fillFormat.Transparency = fillFormatWrapper.Transparency;
                    break;
                case Microsoft.Office.Core.MsoFillType.msoFillSolid:
                    using (ColorFormat colorFormat = fillFormat.ForeColor)
                    using (ColorFormat colorFormatWrapper = fillFormatWrapper.ForeColor)
                    {
                        colorFormat.SetColorFormat(colorFormatWrapper);
                    }
                    fillFormat.Transparency = fillFormatWrapper.Transparency;
                    break;
                case Microsoft.Office.Core.MsoFillType.msoFillPatterned:
                    using (ColorFormat foreColor = fillFormat.ForeColor)
                    using (ColorFormat backColor = fillFormat.BackColor)
                    using (ColorFormat foreColorWrapper = fillFormatWrapper.ForeColor)
                    using (ColorFormat backColorWrapper = fillFormatWrapper.BackColor)
                    {
                        // The target is switched to the source's pattern and then given the
                        // source's foreground and background colors.
                        fillFormat.Patterned(fillFormatWrapper.Pattern);
                        foreColor.SetColorFormat(foreColorWrapper);
                        backColor.SetColorFormat(backColorWrapper);
                    }

                    break;
                case Microsoft.Office.Core.MsoFillType.msoFillGradient:
                    fillFormat.Visible = fillFormatWrapper.Visible;
                    // A preset gradient is applied only when the source uses preset colors; other
                    // gradients rely on the angle and stops copied below.
                    if (this.fillFormatWrapper.GradientColorType == Microsoft.Office.Core.MsoGradientColorType.msoGradientPresetColors)
                    {
                        fillFormat.PresetGradient(fillFormatWrapper.GradientStyle, fillFormatWrapper.GradientVariant, fillFormatWrapper.PresetGradientType);
                    }
                    if (fillFormatWrapper.GradientAngle != null)
                    {
                        fillFormat.GradientAngle = fillFormatWrapper.GradientAngle;
                    }
                    using (var gradientStops = fillFormatWrapper.GradientStops)
                    {
                        // Each source stop is inserted into the target's stops with its RGB color,
                        // position and transparency.
                        foreach (var item in gradientStops)
                        {
                            using (item)
                            {
                                fillFormat.GradientStops.Insert2(item.ColorFormatWrapper.RGB, item.Position, item.Transparency);
                            }
                        }
                    }
                    break;
                case Microsoft.Office.Core.MsoFillType.msoFillTextured:
                    fillFormat.PresetTextured(fillFormatWrapper.PresetTexture);
                    break;
                default:
                    break;
            }
        }

    }
}
