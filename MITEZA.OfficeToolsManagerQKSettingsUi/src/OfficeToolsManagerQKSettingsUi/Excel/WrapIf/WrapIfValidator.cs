/*
 * Validates the wrap-if settings view model one property at a time. Only WrapIfString is checked,
 * and Error reports no object-level error.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using MITEZA.OfficeUi.Validation;
using MITEZA.Localization;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.WrapIf
{
    public class WrapIfValidator : IDataErrorInfoValidator
    {
        public string Error()
        {
            return string.Empty;
        }

        public string Validate(object objectToValidate, string propertyName)
        {
            WrapIfViewModel model = (WrapIfViewModel)objectToValidate;

            string error = string.Empty;
            if (propertyName == "WrapIfString")
            {
                error = ValidateReplaceString(model.WrapIfString);
            }

            return error;
        }

        private string ValidateReplaceString(string replaceString)
        {
            string error = string.Empty;

            // Any brace rejects the string with the localized WrapIf error: for example, "N/A"
            // passes while "{0}" or "x}" fails. The string must not be null, because Contains is
            // called on it directly.
            if (replaceString.Contains("{") || replaceString.Contains("}"))
            {
                error = ResourceStrings.WrapIf_Error;
            }

            return error;
        }
    }
}
