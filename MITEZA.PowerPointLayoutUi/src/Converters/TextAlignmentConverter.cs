/*
 * Turns a PptTextAlignmentOptions value into a localized caption for display bindings; converting
 * back is not supported. Each of the nine position values maps to its own resource string, with
 * fixed fallback text for null input and for unmatched values.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MITEZA.PowerPointLayoutUi.Converters
{
    class TextAlignmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string caption = "Sample Alignment Type";
            // A null value yields the placeholder caption instead of an exception.
            if (value != null)
            {
                // A non-null value of an incompatible type, such as a string, throws
                // InvalidCastException at this cast.
                var option = ((FENDALIO.Interfaces.PptTextAlignmentOptions)value);
                caption = GetCaption(option);
            }

            return caption;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding mode that writes back from target to source would reach this throw.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each case returns directly, so no break is needed; a value outside the nine listed, such
        /// as a newly added enum member, reaches the final return.
        /// </summary>
        private string GetCaption(FENDALIO.Interfaces.PptTextAlignmentOptions option)
        {
            switch (option)
            {
                case FENDALIO.Interfaces.PptTextAlignmentOptions.BottomCentered:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_BottomCentered;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.BottomLeft:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_BottomLeft;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.BottomRight:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_BottomRight;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.MiddleCentered:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleCentered;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.MiddleLeft:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleLeft;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.MiddleRight:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_MiddleRight;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.TopCentered:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_TopCentered;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.TopLeft:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_TopLeft;

                case FENDALIO.Interfaces.PptTextAlignmentOptions.TopRight:
                    return Localization.ResourceStrings.PresentationTools_TextFormatting_VerticalAlignmentOption_TopRight;
            }

            return "MISSING CAPTION";
        }
    }
}
