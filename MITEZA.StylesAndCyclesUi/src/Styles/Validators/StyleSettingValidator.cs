/*
 * Base for per-setting validators. Validate acts only on a StyleSettingViewModel's "Value"
 * property and passes its Value string to the subclass's ValidateValue, where an empty string
 * means valid. Error always returns an empty string.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public abstract class StyleSettingValidator : IDataErrorInfoValidator
    {
        public abstract string ValidateValue(string value);
        public string Error()
        {
            return string.Empty;
        }

        public virtual string Validate(object objectToValidate, string propertyName)
        {
            if (objectToValidate is StyleSettingViewModel viewModel && propertyName == "Value")
            {
                return ValidateValue(viewModel.Value);
            }
            return string.Empty;
        }
    }
}
