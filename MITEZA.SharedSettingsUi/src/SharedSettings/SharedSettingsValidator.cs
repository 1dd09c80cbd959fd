/*
 * Validates SharedSettingsViewModel by adding a Name rule to the application and category checks
 * inherited from SettingsScopeValidator. Validate takes a property name and returns an empty
 * string when valid or a localized message otherwise; Name is handled here and any other name goes
 * to the base class.
 */
using MITEZA.Localization;
using MITEZA.SharedSettingsUi.Validators;

namespace MITEZA.SharedSettingsUi.SharedSettings
{
    public class SharedSettingsValidator : SettingsScopeValidator
    {
        /// <summary>
        /// Names longer than 40 characters are rejected; exactly 40 passes.
        /// </summary>
        private static readonly int _maxNameLength = 40;

        private string ValidateName(SharedSettingsViewModel sharedSettings)
        {
            string result = string.Empty;
            // Null, empty, whitespace-only and over-long names all get the same message. Example:
            // "   " fails as whitespace, and a 41-character name fails on length. Only names that
            // pass this test are checked for angle brackets.
            if (string.IsNullOrEmpty(sharedSettings.Name) || string.IsNullOrWhiteSpace(sharedSettings.Name) || sharedSettings.Name.Length > _maxNameLength)
            {
                result = ResourceStrings.SharedSettings_NameValidationMessage;
            }
            else if (CheckForSpecialCharacter(sharedSettings.Name))
            {
                result = ResourceStrings.SharedSettings_SpecialCharacterError;
            }
            return result;
        }

        /// <summary>
        /// True when the name contains &lt; or &gt;; every other character is allowed.
        /// </summary>
        private bool CheckForSpecialCharacter(string name)
        {
            if(name.Contains("<") || name.Contains(">"))
            {
                {
                    return true;
                }
            }

            return false;
        }

        public override string Validate(object objectToValidate, string propertyName)
        {
            // Direct cast, so any object of another type throws InvalidCastException.
            SharedSettingsViewModel sharedSettings = (SharedSettingsViewModel)objectToValidate;
            string result = string.Empty;

            if(propertyName == "Name")
            {
                return ValidateName(sharedSettings);
            }

            // Application and category flags are still validated by the base rules.
            return base.Validate(objectToValidate, propertyName);
        }
    }
}
