/*
 * Supplies per-property error messages for a text format view model: the paste-format selection
 * must not be None, and the name must be non-blank, at most 40 characters and not already in use
 * according to the document tools adapter. An empty string means valid.
 */
using MITEZA.OfficeUi.Validation;
using MITEZA.Localization;
using FENDALIO.Interfaces;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
	public class TextFormatValidator : IDataErrorInfoValidator
	{
		private IDocumentToolsAdapter _adapter;
		private int _maxNameLength = 40;

		public TextFormatValidator(IDocumentToolsAdapter adapter)
		{
			_adapter = adapter;
		}

		public string Validate(object objectToValidate, string propertyName)
		{
			// The cast throws InvalidCastException for any other object type.
			TextFormatViewModel textFormatViewModel = (TextFormatViewModel)objectToValidate;
			string empty = string.Empty;
			// Property names other than these two report no error.
			switch (propertyName)
			{
				case "Enabledness":
					empty = ValidateEnabledness(textFormatViewModel.Enabledness);
					break;
				case "Name":
					empty = ValidateName(textFormatViewModel.Name);
					break;
			}
			return empty;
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
			if(string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
			{
				return ResourceStrings.Word_DocumentTools_Validation_NameEmpty;
			}

			// A 41-character name fails here, while exactly 40 passes.
			if(name.Length > _maxNameLength)
			{
				return ResourceStrings.Word_DocumentTools_Validation_NameTooLong;
			}

			// This check runs last, so the adapter is only asked about non-blank names of allowed
			// length.
			if (_adapter.IsTextFormatNameInUse(name))
			{
				// The rejected name is passed as the format argument of the localized message.
				return string.Format(ResourceStrings.Word_DocumentTools_Validation_DuplicateName, name);
			}

			return string.Empty;
		}

		/// <summary>
		/// Always reports no object-level error; only Validate yields messages.
		/// </summary>
		public string Error()
		{
			return string.Empty;
		}
	}
}
