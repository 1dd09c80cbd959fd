using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    /// <summary>
    /// Validates the font tab. Only SelectedSize is checked.
    /// </summary>
    public class FontTabValidator : IDataErrorInfoValidator
    {
        private IStylesAndCyclesAdapter _adapter;

        public FontTabValidator(IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// Validates the font tab settings based on the value of property name
        /// </summary>
        /// <param name="objectToValidate">CURRENT Font viewmodel object</param>
        /// <param name="propertyName"> property name that needs to be validated</param>
        /// <returns>returns, if there is an error returns errormessage. If there is no error returns string.empty</returns>
        public string Validate(object objectToValidate, string propertyName)
        {           
            FontViewModel fontViewModel = (FontViewModel)objectToValidate;

            string error = string.Empty;
            if (propertyName == "SelectedSize")
            {
                error = ValidateSelectedSize(fontViewModel.SelectedSize);
            }           
            return error;
        }

        /// <summary>
        /// validates size
        /// </summary>
        /// <param name="fontSize">entered font size</param>
        /// <returns>returns error message</returns>
        private string ValidateSelectedSize(string fontSize)
        {
            // A null or empty size is an error.
            if (fontSize != string.Empty && fontSize != null)
            {
                double fontsize = 0;
                // Text that cannot be parsed leaves fontsize at 0, which falls below 1 and so
                // reports the same error as an out-of-range size.
                double.TryParse(fontSize, out fontsize);  
                // The accepted range is 1 to 409 inclusive. For example, 0.5 and 410 are rejected,
                // while 1 and 409 pass.
                if (fontsize < 1 || fontsize > 409)
                {
                    return ResourceStrings.CustomStyles_FontTab_FontSize_Invalid_ErrorMessage;
                }
            }
            else
            {
                return ResourceStrings.CustomStyles_FontTab_FontSize_Invalid_ErrorMessage;
            }
            return string.Empty;
        }

        public string Error()
        {
            return string.Empty;
        }
    }
}
