/*
 * Validates the custom number format typed into a cycle step so the form can show an error.
 * Validate casts the object to a CycleSettingStepViewModel and checks it only while that step's
 * custom input is visible. A blank format, or one the adapter rejects, returns the localized error
 * message. Otherwise it returns an empty string, which means the step is valid.
 */
namespace MITEZA
{
    namespace OfficeToolsManagerQKSettingsUi.QuickKeySettings
    {
        using FENDALIO.Interfaces;
        using MITEZA.Localization;
        using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
        using MITEZA.OfficeUi.Validation;

        public class NumberFormatValidator : IDataErrorInfoValidator
        {
            private IOfficeToolsManagerAdapter Adapter;

            public NumberFormatValidator(IOfficeToolsManagerAdapter adapter)
            {
                this.Adapter = adapter;
            }

            public string Validate(object objectToValidate, string propertyName)
            {
                // The cast throws InvalidCastException for any other object type. propertyName is
                // ignored, so every property of the step gets the same result.
                var cycleModel = (CycleSettingStepViewModel)objectToValidate;

                return ValidateCustomNumberFormat(cycleModel);

            }

            private string ValidateCustomNumberFormat(CycleSettingStepViewModel settingsModel)
            {
                string errorMessage = string.Empty;

                var numberFormat = settingsModel.CustomInputValue;

                // Steps whose custom input is Hidden or Collapsed always pass, whatever text is
                // left in CustomInputValue.
                if(settingsModel.IsCustomInputEnabled == System.Windows.Visibility.Visible)
                {
                    // The blank check runs first and short-circuits, so the adapter is only called
                    // with non-blank text.
                    if(string.IsNullOrWhiteSpace(numberFormat) || !this.Adapter.ValidateCustomNumberFormat(numberFormat))
                    {
                        errorMessage = ResourceStrings.Excel_QKSettings_NumberFormat_Custom_ErrorMessage;
                    }
                }

                return errorMessage;
            }

            public string Error()
            {
                return string.Empty;
            }
        }
    }
}
