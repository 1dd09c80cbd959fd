/*
 * Accepts a font size from 1 to 409 inclusive. Anything else gets the localized invalid-size
 * message, including null, an empty string and text that doesn't parse.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;
using MITEZA.StylesAndCyclesUi.Resources;
using MITEZA.StylesAndCyclesUi.Shared;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public class FontSizeValidator : StyleSettingValidator
    {
        public FontSizeValidator() : base()
        {

        }

        public override string ValidateValue(string fontSize)
        {
            if (fontSize != string.Empty && fontSize != null)
            {
                double actualFontSize = 0;
                // A failed parse leaves 0, which is below 1, so "abc" fails the range check; "409"
                // passes and "409.5" fails.
                double.TryParse(fontSize, out actualFontSize);
                if (actualFontSize < 1 || actualFontSize > 409)
                {
                    return ResourceStrings.CustomStyles_FontTab_FontSize_Invalid_ErrorMessage;
                }
            }
            else
            {
                return ResourceStrings.CustomStyles_FontTab_FontSize_Invalid_ErrorMessage;
            }

            return string.Empty;
        }
    }
}
