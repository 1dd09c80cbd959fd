/*
 * Validates the launch-website settings view model one property at a time. Only the WebsiteUrl
 * property is checked, and Error reports no object-level error.
 */
using System.Windows.Controls;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;
using MITEZA.Utilities;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.LaunchWebsite
{
    class LaunchWebsiteValidator : IDataErrorInfoValidator
    {
        public string Error()
        {
            return string.Empty;
        }

        public string Validate(object objectToValidate, string propertyName)
        {
            LaunchWebsiteViewModel model = (LaunchWebsiteViewModel)objectToValidate;

            string error = string.Empty;
            if (propertyName == "WebsiteUrl")
            {
                error = ValidateUrl(model.WebsiteUrl);
            }

            return error;
        }

        private string ValidateUrl(string url)
        {
            string error = string.Empty;

            // A null or empty URL passes, so the setting may be left blank. Any other text that
            // UriHelper does not accept as an http or https URI gets the localized invalid-URL
            // message.
            if ((!string.IsNullOrEmpty(url)) && (!UriHelper.IsHttpOrHttpsUri(url)))
            {
                error = ResourceStrings.LaunchWebsites_InvalidUrlErrorMessage;
            }

            return error;
        }
    }
}
