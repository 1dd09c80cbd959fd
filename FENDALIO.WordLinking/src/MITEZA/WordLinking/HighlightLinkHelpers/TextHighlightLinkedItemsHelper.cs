/*
 * Highlights a linked text range by setting its shading background to light green for a valid
 * source or red for an invalid one. The original background colour is kept as a number in a range
 * tag and restored on removal, and the tag is then deleted. The highlighted check first undoes a
 * highlight whose colour no longer matches validity. It then treats any colour other than the two
 * highlight colours as not highlighted.
 */
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.Linking.Helper;
using System;

namespace MITEZA.WordLinking.HighlightLinkHelpers
{
    public sealed class TextHighlightLinkedItemsHelper : BaseHighlightLinkedItemsHelper
    {
        private static readonly TextHighlightLinkedItemsHelper _instance = new TextHighlightLinkedItemsHelper();
        public const string HighlighLinkTag = "MITEZAHighlightLinkTag";

        public static TextHighlightLinkedItemsHelper Instance
        {
            get { return _instance; }
        }

        public static void AddHighlightLinkEffect(RangeWrapper textWrapper, bool isSourceValid)
        {
            using (var fontWrapper = textWrapper.Font)
            using (var shadingWrapper = fontWrapper.Shading)
            {
                // The colour is saved as the integer value of the WordColor enum, which
                // RemoveHighlightLinkEffect parses back with Convert.ToInt32.
                var backgroundColor = (int)shadingWrapper.BackgroundPatternColor;
                textWrapper.Tags.SetTag(HighlighLinkTag, backgroundColor.ToString());
                shadingWrapper.BackgroundPatternColor = ValidatedForeColor(isSourceValid);
            }
        }

        private static WordColor ValidatedForeColor(bool isSourceValid)
        {
            if (isSourceValid)
            {
                return WordColor.wdColorLightGreen;
            }

            return WordColor.wdColorRed;
        }

        public static void RemoveHighlightLinkEffect(RangeWrapper textWrapper)
        {
            // Needs the tag written by AddHighlightLinkEffect. It is read before the shading is
            // changed.
            var backgroundColor = Convert.ToInt32(textWrapper.Tags.GetTag(HighlighLinkTag));
            using (var fontWrapper = textWrapper.Font)
            using (var shadingWrapper = fontWrapper.Shading)
            {
                shadingWrapper.BackgroundPatternColor = (WordColor)backgroundColor;
            }

            textWrapper.Tags.DeleteTag(HighlighLinkTag);
        }

        public static bool IsShapeHighlighted(RangeWrapper textWrapper, bool isLinkValid, bool isRemoveHighlightAction = false)
        {
            if (textWrapper.Tags.ContainsTag(HighlighLinkTag))
            {
                if (IsShapeShadowDetailsOrValidationResultChanged(textWrapper, isLinkValid, isRemoveHighlightAction))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        private static bool IsShapeShadowDetailsOrValidationResultChanged(RangeWrapper textWrapper, bool isLinkValid, bool isRemoveHighlightAction)
        {
            using (var fontWrapper = textWrapper.Font)
            using (var shadingWrapper = fontWrapper.Shading)
            {
                // A red range on a valid link, or a light green one on an invalid link, gets its
                // saved background back and the tag is deleted. The test is skipped during
                // removal.
                if (!isRemoveHighlightAction)
                {
                    if ((((shadingWrapper.BackgroundPatternColor == WordColor.wdColorRed)) && isLinkValid) ||
                        (((shadingWrapper.BackgroundPatternColor == WordColor.wdColorLightGreen) && !isLinkValid)))
                    {
                        RemoveHighlightLinkEffect(textWrapper);
                        return true;
                    }
                }

                // Any other background means the highlight was overwritten. It returns true, which
                // reports not highlighted, and unlike the picture and table helpers it leaves the
                // tag on the range.
                if (!((shadingWrapper.BackgroundPatternColor == WordColor.wdColorLightGreen) || (shadingWrapper.BackgroundPatternColor == WordColor.wdColorRed)))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
