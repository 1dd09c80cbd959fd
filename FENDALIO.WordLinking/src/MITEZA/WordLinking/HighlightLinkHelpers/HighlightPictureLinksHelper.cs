/*
 * Highlights a linked picture by giving it a fixed shadow coloured for link validity. The shadow
 * and fill settings from before the highlight are saved as JSON in a shape tag so they can be put
 * back. Adding saves that state before changing anything, and removing reads the tag, restores the
 * state and deletes the tag. The highlighted check compares the live shadow with the fixed
 * highlight values. If the user has changed the shadow, the tag is dropped. If the colour no
 * longer matches the validity, the original shadow is restored.
 */
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;

namespace MITEZA.WordLinking.HighlightLinkHelpers
{
    public static class HighlightPictureLinksHelper
    {
        /// <summary>
        /// Keys of the JSON object kept in the highlight tag. One key holds each saved shadow
        /// property, and IsManualFill is the flag for a fill added by the highlight.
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
        /// The same tag name is used by the table and text helpers. Each helper reads the tag from
        /// its own kind of object.
        /// </summary>
        public const string HighlighLinkTag = "MITEZAHighlightLinkTag";
        /// <summary>
        /// Fixed highlight shadow: no blur or transparency, 100 percent size, and a small offset.
        /// IsShapeHighlighted compares against these exact values, so changing one here changes
        /// what counts as highlighted.
        /// </summary>
        private const float ShadowTransparency = 0;
        private const int ShadowForeColorGreen = 39168;
        private const int ShadowForeColorRed = 2752726;
        private const float ShadowBlur = 0;
        private const float ShadowSize = 100;
        private const float ShadowOffsetX = 4.9992385f;
        private const float ShadowOffsetY = -0.087262034f;

        /// <summary>
        /// Assumes the shape carries the tag written by FormSetTagStringAndAssignTagToShape.
        /// Parsing a missing tag or key throws before anything is restored. Values are read back
        /// through ToString because Json.NET gives numbers back as long or double.
        /// </summary>
        public static void RemoveHighlightLinkShadowEffect(IShapeWrapper shape)
        {
            var shadowInformationJson = JsonConvert.DeserializeObject<Dictionary<string, object>>(shape.GetTag(HighlighLinkTag));
            using (var shadowWrapper = shape.Shadow)
            {
                // When the original shadow was not visible, the shadow is not hidden again.
                // Instead it is made harmless: size and offsets 0, and a transparent colour.
                if (int.Parse(shadowInformationJson[Visible].ToString()) == (int)TriState.False)
                {
                    shadowWrapper.Transparency = ShadowTransparency;
                    shadowWrapper.Blur = ShadowBlur;
                    shadowWrapper.Size = 0;
                    shadowWrapper.OffsetX = 0;
                    shadowWrapper.OffsetY = 0;
                    shadowWrapper.ForeColor = Color.Transparent.ToArgb();
                }
                else
                {
                    shadowWrapper.Visible = (TriState)int.Parse(shadowInformationJson[Visible].ToString());
                    // A saved Type of Mixed is not written back. The shadow keeps the type it has
                    // now.
                    if (int.Parse(shadowInformationJson[Type].ToString()) != (int)PPTShadowType.Mixed)
                    {
                        shadowWrapper.Type = (PPTShadowType)int.Parse(shadowInformationJson[Type].ToString());
                    }
                    shadowWrapper.Transparency = float.Parse(shadowInformationJson[Transparency].ToString());
                    shadowWrapper.Blur = float.Parse(shadowInformationJson[Blur].ToString());
                    shadowWrapper.Size = float.Parse(shadowInformationJson[Size].ToString());
                    shadowWrapper.OffsetX = float.Parse(shadowInformationJson[OffsetX].ToString());
                    shadowWrapper.OffsetY = float.Parse(shadowInformationJson[OffsetY].ToString());
                    shadowWrapper.ForeColor = int.Parse(shadowInformationJson[ForeColor].ToString());
                }
            }

            // A boxed true from the JSON equals true; false or any other value leaves the fill
            // alone.
            if (true.Equals(shadowInformationJson[IsManualFill]))
            {
                RemoveManualFillColor(shape);
            }
            // Removing the tag last means that a failure partway through leaves the saved state in
            // place for another try.
            shape.DeleteTag(HighlighLinkTag);

        }

        public static void AddHighlightLinkShadowEffect(IShapeWrapper shape, bool isSourceValid)
        {
            using (var shadowWrapper = shape.Shadow)
            {
                // The original state must be saved before any shadow property is set below.
                // Otherwise the tag would record the highlight instead of the original look.
                FormSetTagStringAndAssignTagToShape(shape, shadowWrapper, shadowWrapper.ForeColor);
                shadowWrapper.Visible = TriState.True;
                shadowWrapper.Size = ShadowSize;
                shadowWrapper.Blur = ShadowBlur;
                shadowWrapper.Transparency = ShadowTransparency;
                shadowWrapper.OffsetX = ShadowOffsetX;
                shadowWrapper.OffsetY = ShadowOffsetY;
                ApplyValidatedHighlightLinkSpecs(isSourceValid, shadowWrapper);
            }
        }

        /// <summary>
        /// Store fill color information if fill of shape is not set.
        /// </summary>
        /// <param name="shape">target shape</param>
        /// <param name="shadowInfoDictionary">Dictionary consist of shadow details</param>
        private static void StoreFillColorInfo(IShapeWrapper shape, Dictionary<string, object> shadowInfoDictionary)
        {
            using (var shapeWrapperFill = shape.Fill)
            {
                // A fill that is hidden or fully transparent (Transparency 1) is replaced by
                // solid, opaque white, and IsManualFill records this so removal hides the fill
                // again.
                if (shapeWrapperFill.Visible == TriState.False || shapeWrapperFill.Transparency == 1)
                {
                    shapeWrapperFill.Visible = TriState.True;
                    shapeWrapperFill.Solid();
                    shapeWrapperFill.ColorInt = Color.White.ToArgb();
                    shapeWrapperFill.Transparency = 0;

                    shadowInfoDictionary.Add(IsManualFill, true);
                    return;
                }
                shadowInfoDictionary.Add(IsManualFill, false);
            }

        }

        /// <summary>
        /// Remove fill if manual set.
        /// </summary>
        /// <param name="shape">Target shape</param>
        private static void RemoveManualFillColor(IShapeWrapper shape)
        {
            using (var shapeWrapperFill = shape.Fill)
            {
                shapeWrapperFill.Visible = TriState.False;
            } 
        }

        /// <summary>
        /// Form the tag string and assign it to tag property of shape
        /// </summary>
        private static void FormSetTagStringAndAssignTagToShape(IShapeWrapper shape, ShadowWrapper shadowWrapper, int shadowForeColor)
        {
            var shadowInfoDictionary = new Dictionary<string, object>();
            shadowInfoDictionary.Add(Type, shadowWrapper.Type);
            shadowInfoDictionary.Add(Visible, shadowWrapper.Visible);
            // Negative size, blur and transparency values are stored as zero; offsets are stored
            // as they are, since a negative offset is a valid position.
            shadowInfoDictionary.Add(Size, shadowWrapper.Size < 0 ? 0 : shadowWrapper.Size);
            shadowInfoDictionary.Add(Blur, shadowWrapper.Blur < 0 ? 0 : shadowWrapper.Blur);
            shadowInfoDictionary.Add(Transparency, shadowWrapper.Transparency < 0 ? 0 : shadowWrapper.Transparency);
            shadowInfoDictionary.Add(OffsetX, shadowWrapper.OffsetX);
            shadowInfoDictionary.Add(OffsetY, shadowWrapper.OffsetY);
            shadowInfoDictionary.Add(ForeColor, shadowForeColor);
            StoreFillColorInfo(shape, shadowInfoDictionary);

            var shadowInformationJson = JsonConvert.SerializeObject(shadowInfoDictionary);
            shape.SetTag(HighlighLinkTag, shadowInformationJson);
        }

        public static void ApplyValidatedHighlightLinkSpecs(bool isSourceValid, ShadowWrapper shadowWrapper)
        {
            if (isSourceValid)
            {
                shadowWrapper.ForeColor = ShadowForeColorGreen;
            }
            else
            {
                shadowWrapper.ForeColor = ShadowForeColorRed;
            }
        }

        /// <summary>
        /// This method checks if shape is highlighted. 
        /// First it checks if highlight tag is present on shape,
        /// then it checks if the shadow properties match their key/value pair
        /// </summary>
        public static bool IsShapeHighlighted(IShapeWrapper currentShape, bool isLinkValid, bool isRemoveHighlightAction = false)
        {
            // A shape without the tag is never treated as highlighted, however its shadow looks.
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

        private static bool IsShapeShadowDetailsOrValidationResultChanged(IShapeWrapper shape, bool isLinkValid, bool isRemoveHighlightAction)
        {
            using (var shadowWrapper = shape.Shadow)
            {
                // Any difference from the fixed colour, blur, offset, size or transparency is read
                // as a manual change by the user. Only the tag is deleted, and the current shadow
                // is left as the user set it.
                if (!((shadowWrapper.ForeColor == ShadowForeColorRed) || (shadowWrapper.ForeColor == ShadowForeColorGreen)) ||
                    (!((shadowWrapper.Blur == ShadowBlur) && (shadowWrapper.OffsetX == ShadowOffsetX) && (shadowWrapper.OffsetY == ShadowOffsetY) && (shadowWrapper.Size == ShadowSize) && (shadowWrapper.Transparency == ShadowTransparency))))
                {
                    shape.DeleteTag(HighlighLinkTag);
                    return true;
                }

                if (!isRemoveHighlightAction)
                {
                    // A red shadow on a valid link, or a green one on an invalid link, is stale.
                    // Restoring the saved shadow lets the caller apply the right colour. The test
                    // is skipped during removal, where the colour does not matter.
                    if ((((shadowWrapper.ForeColor == ShadowForeColorRed)) && isLinkValid) ||
                        (((shadowWrapper.ForeColor == ShadowForeColorGreen) && !isLinkValid)))
                    {
                        RemoveHighlightLinkShadowEffect(shape);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
