/*
 * Marks a linked shape by giving it a fixed green shadow when its link is valid and a red one when
 * it is not. Before doing so, it stores the shape's original shadow settings and fill state as
 * JSON in a shape tag, so that removing the highlight can restore them. Both public entry points
 * first ask IsShapeHighlighted. That check treats a tag as stale when the live shadow no longer
 * matches the fixed specs, and drops the tag. It also treats a tag as stale when the shadow colour
 * disagrees with the current validity, and restores the saved shadow. In both cases it reports
 * that the shape is not highlighted, so a fresh highlight can be applied.
 */
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using Newtonsoft.Json;
using MITEZA.Linking;
using MITEZA.Linking.Helper;
using MITEZA.PowerPointLinking.HighlightLinks;
using MITEZA.PowerPointWrappers;
using System;
using System.Collections.Generic;
using System.Drawing;


namespace MITEZA.PowerPointLinking
{
    public sealed class HighlightLinkedItemsHelper : BaseHighlightLinkedItemsHelper
    {
        /// <summary>
        /// These are the keys of the JSON dictionary stored under HighlighLinkTag; saving and
        /// restoring must use identical keys.
        /// </summary>
        private const string Transparency = "TRANSPARENCY";
        private const string Blur = "BLUR";
        private const string Size = "SIZE";
        private const string OffsetX = "OFFSETX";
        private const string OffsetY = "OFFSETY";
        private const string Visible = "VISIBLE";
        private const string ForeColor = "FORECOLOR";
        private const string Type = "TYPE";

        private const string IsManualFill = "IsManualFill";

        /// <summary>
        /// TableHighlightLinkedItemsHelper uses the same tag name but stores BorderInfo JSON in it.
        /// What a shape's tag holds therefore depends on which helper wrote it.
        /// </summary>
        public const string HighlighLinkTag = "MITEZAHighlightLinkTag";

        private const float ShadowTransparency = 0.0f;
        /// <summary>
        /// Office RGB values keep red in the low byte, so 25600 is green at 100 and 255 is full
        /// red.
        /// </summary>
        private const int ShadowForeColorGreen = (0 << 16 | 100 << 8 | 0);
        private const int ShadowForeColorRed = (0 << 16 | 0 << 8 | 255);
        private const float ShadowBlur = 0.0f;
        private const float ShadowSize = 100f;
        /// <summary>
        /// The detection check compares the live shadow with these exact float values using ==, so
        /// any difference at all counts as the highlight having been altered.
        /// </summary>
        private const float ShadowOffsetX = 4.9992385f;
        private const float ShadowOffsetY = -0.087262034f;

        private static readonly HighlightLinkedItemsHelper _instance
            = new HighlightLinkedItemsHelper();
        public static HighlightLinkedItemsHelper Instance => _instance;

        public static void HighlightLinkDestination(ShapeWrapper shape, bool isLinkValid)
        {
            if (!IsShapeHighlighted(shape, isLinkValid))
            {
                AddHighlightLinkShadowEffect(shape, isLinkValid);
            }
        }


        /// <summary>
        /// Returns true only when a current highlight was found and removed. If the shadow colour
        /// disagrees with isLinkValid, the check inside IsShapeHighlighted has already restored the
        /// shadow, and this method returns false.
        /// </summary>
        public static bool UnHighlightLinkDestination(ShapeWrapper currentShape, bool isLinkValid)
        {
            if (IsShapeHighlighted(currentShape, isLinkValid))
            {
                RemoveHighlightLinkShadowEffect(currentShape);
                return true;
            }
            return false;
        }

        private static void RemoveHighlightLinkShadowEffect(ShapeWrapper shape)
        {
            // Newtonsoft turns untyped JSON numbers into long or double and booleans into bool.
            // That is why every value goes through ToString and then Parse. Enum values were
            // serialised as their integer values.
            var tagData = JsonConvert.DeserializeObject<Dictionary<string, object>>(shape.GetTag(HighlighLinkTag));
            using (var shadowWrapper = shape.Shadow)
            using (var shadowForeColor = shadowWrapper.ForeColor)
            {
                // When the original shadow was not visible, Visible is not written back. Instead,
                // size, offsets, blur and transparency are set to 0 and the colour to
                // Color.Transparent's ARGB value.
                if (int.Parse(tagData[Visible].ToString()) == (int)TriState.msoFalse)
                {
                    shadowWrapper.Transparency = ShadowTransparency;
                    shadowWrapper.Blur = ShadowBlur;
                    shadowWrapper.Size = 0f;
                    shadowWrapper.OffsetX = 0f;
                    shadowWrapper.OffsetY = 0f;
                    shadowForeColor.RGB = Color.Transparent.ToArgb();
                }
                else
                {
                    shadowWrapper.Visible = (TriState)int.Parse(tagData[Visible].ToString());
                    // A saved mixed shadow type is not written back; the current type is left in
                    // place.
                    if (int.Parse(tagData[Type].ToString()) != (int)PPTShadowType.msoShadowMixed)
                    {
                        shadowWrapper.Type = (PPTShadowType)int.Parse(tagData[Type].ToString());
                    }
                    shadowWrapper.Transparency = float.Parse(tagData[Transparency].ToString());
                    shadowWrapper.Blur = float.Parse(tagData[Blur].ToString());
                    shadowWrapper.Size = float.Parse(tagData[Size].ToString());
                    shadowWrapper.OffsetX = float.Parse(tagData[OffsetX].ToString());
                    shadowWrapper.OffsetY = float.Parse(tagData[OffsetY].ToString());
                    shadowForeColor.RGB = int.Parse(tagData[ForeColor].ToString());
                }
                // This is true only when StoreFillColorInfo gave the shape a fill; the is bool
                // test fails for any other stored value.
                var isManualFill = tagData[IsManualFill];
                if(isManualFill is bool &&  (bool)isManualFill)
                    RemoveManualFillColor(shape);
            }
            // With the tag gone, IsShapeHighlighted returns false for this shape from now on.
            shape.DeleteTag(HighlighLinkTag);
        }


        private static void AddHighlightLinkShadowEffect(ShapeWrapper shape, bool isSourceValid)
        {
            using (var shape_shadow = shape.Shadow)
            using (var shadowForeColor = shape_shadow.ForeColor)
            {
                // The tag must be written before the assignments below, so that it captures the
                // shadow as it was before the highlight.
                FormSetTagStringAndAssignTagToShape(shape, shape_shadow, shadowForeColor);

                shape_shadow.Visible = TriState.msoTrue;
                shape_shadow.Size = ShadowSize;
                shape_shadow.Blur = ShadowBlur;
                shape_shadow.Transparency = ShadowTransparency;
                shape_shadow.OffsetX = ShadowOffsetX;
                shape_shadow.OffsetY = ShadowOffsetY;
                ApplyValidatedHighlightLinkSpecs(isSourceValid, shadowForeColor);
            }
        }

        private static void StoreFillColorInfo(ShapeWrapper shape, Dictionary<string, object> shadowInfoDictionary)
        {
            // Linked pictures and tables are left untouched and recorded as IsManualFill false.
            if (shape.Type != ShapeType.msoLinkedPicture && shape.Type != ShapeType.msoTable)
            {
                using (var fill = shape.Fill)
                using (var foreColorFormat = fill.ForeColor)
                {
                    //workaround for the validation fill color
                    if (fill.Visible == TriState.msoFalse)
                    {
                        // A hidden fill is turned into a visible solid white fill, and the flag is
                        // recorded so removal hides it again. The previous fill colour is not
                        // saved.
                        fill.Solid();
                        fill.Visible = TriState.msoTrue;
                        foreColorFormat.RGB = Color.White.ToArgb();
                        shadowInfoDictionary.Add(IsManualFill, true);
                    }
                    else
                    { 
                        shadowInfoDictionary.Add(IsManualFill, false);
                    }
                }
            }
            else
            {
                shadowInfoDictionary.Add(IsManualFill, false);
            }
        }

        /// <summary>
        /// This only hides the fill again; the solid type and the white colour set during
        /// highlighting stay on the shape.
        /// </summary>
        private static void RemoveManualFillColor(ShapeWrapper shape)
        {
            //workaround for the validation fill color
            using (var fill = shape.Fill)
            {
                fill.Visible = TriState.msoFalse;
            }
        }


        private static void FormSetTagStringAndAssignTagToShape(ShapeWrapper shape,
            ShadowWrapper shadowWrapper, ColorFormatWrapper shadowForeColor)
        {
            // Negative size, blur or transparency are stored as 0, so a saved blur of -1 is later
            // restored as 0. Offsets are stored as they are, because negative offsets are
            // meaningful.
            Dictionary<string, object> shadowInfo = new Dictionary<string, object>
            {
                { Type, shadowWrapper.Type },
                { Visible, shadowWrapper.Visible },
                { Size, shadowWrapper.Size < 0 ? 0.0f : shadowWrapper.Size },
                { Blur, shadowWrapper.Blur < 0 ? 0.0f : shadowWrapper.Blur },
                { Transparency, shadowWrapper.Transparency < 0 ? 0.0f : shadowWrapper.Transparency },
                { OffsetX, shadowWrapper.OffsetX },
                { OffsetY, shadowWrapper.OffsetY },
                { ForeColor, shadowForeColor.RGB }
            };
            StoreFillColorInfo(shape, shadowInfo);


            string shadowInfoString = JsonConvert.SerializeObject(shadowInfo);
            shape.SetTag(HighlighLinkTag, shadowInfoString);
        }


        /// <summary>
        /// Sets only the shadow colour: green when the source is valid, red otherwise.
        /// </summary>
        public static void ApplyValidatedHighlightLinkSpecs(bool isSourceValid, ColorFormatWrapper colorFormatWrapper)
        {
            if (isSourceValid)
            {
                colorFormatWrapper.RGB = ShadowForeColorGreen;
            }
            else
            {
                colorFormatWrapper.RGB = ShadowForeColorRed;
            }
        }




        /// <summary>
        /// Passing isRemoveHighlightAction as true skips the colour-versus-validity comparison.
        /// Example: a tag is present, the specs match, the colour is red and isLinkValid is true;
        /// with the default false the saved shadow is restored and false is returned.
        /// </summary>
        public static bool IsShapeHighlighted(ShapeWrapper currentShape, bool isLinkValid, bool isRemoveHighlightAction = false)
        {
            if (currentShape.ContainsTag(HighlighLinkTag))
            {
                if (IsShapeShadowDetailsOrValidationResultChanged(currentShape, isLinkValid, isRemoveHighlightAction))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        private static bool IsShapeShadowDetailsOrValidationResultChanged(ShapeWrapper shape, bool isLinkValid, bool isRemoveHighlightAction)
        {
            using (var shadowObject = shape.Shadow)
            using (var fore_color = shadowObject.ForeColor)
            {
                // && binds tighter than ||, so the first clause means the colour is neither the
                // red nor the green value; a mismatch in any other spec also counts.
                if (fore_color.RGB != ShadowForeColorRed && fore_color.RGB != ShadowForeColorGreen ||
                shadowObject.Blur != ShadowBlur || shadowObject.OffsetX != ShadowOffsetX || shadowObject.OffsetY != ShadowOffsetY ||
                shadowObject.Size != ShadowSize || shadowObject.Transparency != ShadowTransparency)
                {
                    // The tag is dropped without restoring anything, so the saved original is
                    // lost. The next highlight will save the user-modified shadow as the original.
                    shape.DeleteTag(HighlighLinkTag);
                    return true;
                }

                if (!isRemoveHighlightAction)
                {
                    if (fore_color.RGB == ShadowForeColorRed && isLinkValid || (fore_color.RGB == ShadowForeColorGreen) && !isLinkValid)
                    {
                        // The colour no longer fits the validity, so the original shadow is
                        // restored here and the caller then applies the highlight in the right
                        // colour.
                        RemoveHighlightLinkShadowEffect(shape);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
