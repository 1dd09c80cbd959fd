/*
 * Validates a text format being captured, one property name at a time. The key
 * "AnyPropertyChanged" checks that some content option is chosen, "Name" checks the name, and any
 * other key yields an empty string, meaning no error. The name checks run in order and the first
 * failure wins.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class CaptureFormatValidator : IDataErrorInfoValidator
    {
        private IDocumentToolsAdapter _adapter;
        private int _maxNameLength = 40;

        public CaptureFormatValidator(IDocumentToolsAdapter adapter)
        {
            _adapter = adapter;
        }

        // Called to validate 
        public string Validate(object objectToValidate, string propertyName)
        {
            TextFormatViewModel format = (TextFormatViewModel)objectToValidate;
            string error = string.Empty;
            switch (propertyName)
            {
                case "AnyPropertyChanged":
                    error = ValidateEnabledness(format.Enabledness);
                    break;
                case "Name":
                    error = ValidateName(format.Name);
                    break;
            }

            return error;
        }

        private string ValidateEnabledness(PasteFormatOptionsViewModel enabledness)
        {
            if (enabledness.Model == PasteFormatOptions.None)
            {
                return ResourceStrings.Word_DocumentTools_Validation_ContentEmpty;
            }
            return string.Empty;
        }

        private string ValidateName(string name)
        {
            // Whitespace-only names fail here too, so the length and duplicate checks are never
            // reached for them.
            if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
            {
                return ResourceStrings.Word_DocumentTools_Validation_NameEmpty;
            }
            // The limit is 40 characters, so a 41-character name fails before the adapter is asked
            // about duplicates.
            if (name.Length > _maxNameLength)
            {
                return ResourceStrings.Word_DocumentTools_Validation_NameTooLong;
            }
            if (_adapter.IsTextFormatNameInUse(name))
            {
                return string.Format(ResourceStrings.Word_DocumentTools_Validation_DuplicateName, name);
            }
            return string.Empty;
        }

        /// <summary>
        /// Always empty: errors are reported only per property, through Validate.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }
    }
}
