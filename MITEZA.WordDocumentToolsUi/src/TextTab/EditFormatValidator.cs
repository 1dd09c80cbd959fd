/*
 * Validates an existing text format while it is edited, against a snapshot of the format as it was
 * before editing. Under "AnyPropertyChanged" the content options are checked first. Only if they
 * pass is the model compared with the snapshot, so an unchanged format reports a no-change error.
 * "Name" runs the same empty, length and duplicate checks as capture, except that keeping the
 * original name is allowed.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    public class EditFormatValidator : IDataErrorInfoValidator
    {
        private IDocumentToolsAdapter _adapter;
        /// <summary>
        /// EditFormatViewModel passes its own clone here, separate from the Model being edited, so
        /// edits in the dialog never change this reference.
        /// </summary>
        private TextFormat _reference;
        private int _maxNameLength = 40;

        public EditFormatValidator(IDocumentToolsAdapter adapter, TextFormat unchanged)
        {
            _adapter = adapter;
            _reference = unchanged;
        }

        // Called to validate 
        public string Validate(object objectToValidate, string propertyName)
        {
            EditFormatViewModel format = (EditFormatViewModel)objectToValidate;
            string error = string.Empty;
            switch (propertyName)
            {
                case "AnyPropertyChanged":
                    error = ValidateEnabledness(format.Enabledness);
                    if (string.IsNullOrEmpty(error))
                    {
                        error = ValidateModified(format);
                    }
                    break;
                case "Name":
                    error = ValidateName(format.Name);
                    break;
            }

            return error;
        }

        private string ValidateModified(TextFormatViewModel format)
        {
            if (format.Model.Equals(_reference))
            {
                return ResourceStrings.Word_DocumentTools_EditNoChange;
            }
            return string.Empty;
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
            if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
            {
                return ResourceStrings.Word_DocumentTools_Validation_NameEmpty;
            }
            if (name.Length > _maxNameLength)
            {
                return ResourceStrings.Word_DocumentTools_Validation_NameTooLong;
            }
            // The comparison is case-sensitive. Keeping "Body" skips the adapter lookup, but
            // renaming it to "body" still asks the adapter.
            if (name != _reference.Name && _adapter.IsTextFormatNameInUse(name))
            {
                return string.Format(ResourceStrings.Word_DocumentTools_Validation_DuplicateName, name);
            }
            return string.Empty;
        }

        public string Error()
        {
            return string.Empty;
        }
    }
}
