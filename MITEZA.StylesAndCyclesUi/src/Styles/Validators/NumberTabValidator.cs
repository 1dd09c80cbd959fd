using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    /// <summary>
    /// Validates the number tab. Only NumberFormatText is checked, and any other property name
    /// returns no error.
    /// </summary>
    public class NumberTabValidator : IDataErrorInfoValidator
    {
        private IStylesAndCyclesAdapter _adapter;

        public NumberTabValidator(IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// Validates the "number tab" settings based on the value of property name
        /// </summary>
        /// <param name="objectToValidate">CURRENT Number tab viewmodel object</param>
        /// <param name="propertyName">property name that needs to be validated</param>
        /// <returns>returns, if there is an error returns errormessage. If there is no error returns string.empty</returns>
        public string Validate(object objectToValidate, string propertyName)
        {           
            NumberViewModel numberViewModel = (NumberViewModel)objectToValidate;

            string error = string.Empty;
            if (propertyName == "NumberFormatText")
            {
                error = ValidateCustomNumberFormat(numberViewModel.NumberFormatText);
            }
            return error;
        }

        private string ValidateCustomNumberFormat(string numberFormatText)
        {
            // Empty text is rejected before calling the adapter, so the adapter only ever receives
            // non-empty text.
            if (numberFormatText == string.Empty)
            {
                return Localization.ResourceStrings.CustomStyles_StyleEditor_NumberTab_ApplyFormat_InvalidFormat;
            }
            // An empty string from ValidateNumberFormat is treated as an invalid format.
            if (_adapter.ValidateNumberFormat(numberFormatText) == string.Empty)
            {
                return Localization.ResourceStrings.CustomStyles_StyleEditor_NumberTab_ApplyFormat_InvalidFormat;
            }                   
            return string.Empty;
        }

        public string Error()
        {
            return string.Empty;
        }
    }
}
