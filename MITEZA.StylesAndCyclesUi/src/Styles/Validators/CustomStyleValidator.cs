/*
 * Validates whole-style properties: Name must be 1 to 40 characters long and not already in use,
 * and a style with no enabled settings gets a message for IsEmpty. An empty string means no error.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public class CustomStyleValidator : IDataErrorInfoValidator
    {
        private IStylesAndCyclesAdapter _adapter;

        public CustomStyleValidator(IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
        }

        public string Validate(object objectToValidate, string propertyName)
        {
            // The object must be a StyleViewModel, or the cast throws. Property names other than
            // the two below always pass.
            var style = (StyleViewModel)objectToValidate;
            var returnValue = string.Empty;

            switch (propertyName)
            {
                case "Name":
                    returnValue = ValidateStyleName(style);
                    break;
                case "IsEmpty":
                    returnValue = style.IsEmpty ? ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_ValidationMessage : string.Empty;
                    break;
            }

            return returnValue;
        }

        private string ValidateStyleName(StyleViewModel style)
        {
            string name = style.Name;
            // Length is checked first, so an over-long or empty name never reaches the adapter; a
            // 41-character name, for example, fails here.
            if (name.Length > 40 || name.Length < 1)
            {
                return ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_StyleNamelengthMessage;
            }
            if (_adapter.IsStyleNameInUse(name, style.Id))
            {
                return ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_StyleNameExistsMessage;
            }

            return string.Empty;
        }

        public string Error()
        {
            return string.Empty;
        }
    }
}
