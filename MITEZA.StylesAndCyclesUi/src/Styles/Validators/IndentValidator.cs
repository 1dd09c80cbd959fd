/*
 * Accepts every indent value: ValidateValue returns an empty string for any input, so an attached
 * IndentValidator never reports an error.
 */
using MITEZA.OfficeUi.Validation;
using MITEZA.StylesAndCyclesUi.Resources;
using MITEZA.StylesAndCyclesUi.Shared;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public class IndentValidator : StyleSettingValidator
    {
        public IndentValidator() : base()
        {

        }

        public override string ValidateValue(string indentLevel)
        {
            if (indentLevel != string.Empty && indentLevel != null)
            {
                double level = -1;
                double.TryParse(indentLevel, out level);
            }

            return string.Empty;
        }
    }
}
