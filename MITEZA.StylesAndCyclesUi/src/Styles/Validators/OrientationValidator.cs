/*
 * Accepts every orientation value: ValidateValue returns an empty string for any input, so this
 * validator never reports an error.
 */
using MITEZA.OfficeUi.Validation;
using MITEZA.StylesAndCyclesUi.Shared;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public class OrientationValidator : StyleSettingValidator
    {
        public OrientationValidator() : base()
        {

        }

        public override string ValidateValue(string value)
        {
            if (value != string.Empty && value != null)
            {
                double actualValue = -100;
                double.TryParse(value, out actualValue);
            }

            return string.Empty;
        }
    }
}
