/*
 * Checks number format text: an empty string fails at once, and otherwise the adapter's
 * ValidateNumberFormat decides.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public class NumberFormatValidator : AdapteredStyleSettingValidator
    {
        public NumberFormatValidator(IStylesAndCyclesAdapter adapter) : base(adapter)
        {           

        }

        public override string ValidateValue(string numberFormatText)
        {
            if(numberFormatText == string.Empty)
            {
                return ResourceStrings.CustomStyles_StyleEditor_NumberTab_ApplyFormat_InvalidFormat;
            }
            // An empty result from the adapter marks the format as invalid; any other result
            // passes.
            if (_adapter.ValidateNumberFormat(numberFormatText) == string.Empty)
            {
                return ResourceStrings.CustomStyles_StyleEditor_NumberTab_ApplyFormat_InvalidFormat;
            }

            return string.Empty;
        }
    }
}
