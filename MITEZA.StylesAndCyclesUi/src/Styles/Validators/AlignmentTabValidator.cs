/*
 * Checks alignment-tab input fields one property at a time. Validate casts the object to
 * AlignmentViewModel and sends each known property name to its own helper. An empty string means
 * no error. The adapter is kept from construction.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public class AlignmentTabValidator : IDataErrorInfoValidator
    {
        private IStylesAndCyclesAdapter _adapter;

        public AlignmentTabValidator(IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// validate all alignment settings based on property name
        /// </summary>
        /// <param name="objectToValidate">ALignment Tab viewmodel object</param>
        /// <param name="propertyName">property name that needs to be validated</param>
        /// <returns>returns, if there is an error returns errormessage. If there is no error returns string.empty</returns>
        public string Validate(object objectToValidate, string propertyName)
        {
            // The cast throws InvalidCastException for any object that is not an
            // AlignmentViewModel, so this validator only fits that view model.
            AlignmentViewModel alignmentViewModel = (AlignmentViewModel) objectToValidate;

            string error = string.Empty;          
            // Property names are matched as exact strings. Renaming SpinBoxIndentLevel or
            // SpinBoxOrientation on the view model without changing these cases stops them from
            // being checked. Any other name returns an empty string.
            switch (propertyName)
            {
                case "SpinBoxIndentLevel":
                    error =  ValidateIndentLevel(alignmentViewModel.SpinBoxIndentLevel);
                    break;
                case "SpinBoxOrientation":
                    error = ValidateOrientation(alignmentViewModel.SpinBoxOrientation);
                    break;
            }
            return error;
        }

        private string ValidateIndentLevel(string indentLevel)
        {
            if (indentLevel != string.Empty && indentLevel !=null)
            {
                double intentLevel = -1;
                double.TryParse(indentLevel, out intentLevel);  
            }
            return string.Empty;
        }

        private string ValidateOrientation(string orientation)
        {
            if (orientation != string.Empty && orientation != null)
            {
                double or = -100;
                double.TryParse(orientation, out or);  
            }

            return string.Empty;
        }

        /// <summary>
        /// The object-level error is always empty, so messages can only come from Validate.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }
    }
}
