/*
 * Produces per-property error messages for SettingsScopeViewModel. A change to any of the three
 * application flags runs a check that at least one application is selected, and a change to any of
 * the five category flags runs a check that at least one category is selected. An empty string
 * means valid, and every other property name returns empty here. Validate is virtual, so
 * SharedSettingsValidator can add rules and pass the rest back.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;
using MITEZA.SharedSettingsUi.SharedViewModels;

namespace MITEZA.SharedSettingsUi.Validators
{
    public class SettingsScopeValidator : IDataErrorInfoValidator
    {
        /// <summary>
        /// The object-level error is always empty; only per-property messages are produced.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }

        public virtual string Validate(object objectToValidate, string propertyName)
        {
            // Direct cast, so passing any other type throws InvalidCastException.
            SettingsScopeViewModel sharedSettings = (SettingsScopeViewModel)objectToValidate;
            string result = string.Empty;

            // All three application names get the same message because the rule concerns the whole
            // group, not the single flag that changed.
            switch (propertyName)
            {
                case ("Excel"):
                case ("PowerPoint"):
                case ("Word"):
                    {
                        result = ValidateApplication(sharedSettings);
                        break;
                    }

                case ("QuickKeyAssignments"):
                case ("ToolConfiguration"):
                case ("FavoriteTools"):
                case ("LinkingSettings"):
                case ("CorporateColorSettings"):
                    {
                        result = ValidateOptions(sharedSettings);
                        break;
                    }

            }

            return result;

        }

        /// <summary>
        /// Example: Excel false, PowerPoint false, Word true passes; all three false returns the
        /// application message.
        /// </summary>
        private string ValidateApplication(SettingsScopeViewModel sharedSettings)
        {
            string result = string.Empty;
            if (!(sharedSettings.Excel || sharedSettings.PowerPoint || sharedSettings.Word))
            {
                result = ResourceStrings.SharedSettings_ApplicationValidationMessage;
            }

            return result;
        }

        private string ValidateGroup(SettingsScopeViewModel sharedSettings)
        {
            return string.Empty;
        }

        /// <summary>
        /// Fails only when all five category flags are false. Enabled flags are not checked, so a
        /// checked but disabled category still counts.
        /// </summary>
        private string ValidateOptions(SettingsScopeViewModel sharedSettings)
        {
            string result = string.Empty;
            if (!(sharedSettings.QuickKeyAssignments || sharedSettings.ToolConfiguration || sharedSettings.FavoriteTools ||
                sharedSettings.LinkingSettings || sharedSettings.CorporateColorSettings))
            {
                result = ResourceStrings.SharedSettings_OptionErrorMessage;
            }
            return result;
        }
    }
}
