/*
 * Validates the cycle editor's properties for data-error display; only Name is checked, and any
 * other property name gets an empty string. The name must be 1 to 40 characters long and must not
 * be reported in use by the adapter.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.StylesAndCyclesUi.Cycles.Validators
{
    public class CustomCycleEditorValidator : IDataErrorInfoValidator
    {
        private IStylesAndCyclesAdapter _adapter;

        public CustomCycleEditorValidator(IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
        }

        public string Validate(object objectToValidate, string propertyName)
        {
            // Any object that is not a CustomCycleEditorViewModel makes this cast throw.
            CustomCycleEditorViewModel cycleEditor = (CustomCycleEditorViewModel)objectToValidate;
            string result = string.Empty;
            if (propertyName == "Name")
            {
                result = ValidateName(cycleEditor);
            }
            return result;
        }

        private string ValidateName(CustomCycleEditorViewModel cycleEditor)
        {
            // Both ends are inclusive: 40 characters passes and 41 fails. An empty name fails
            // here, before the adapter is asked.
            if (cycleEditor.Name.Length > 40 || cycleEditor.Name.Length < 1)
            {
               return ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_StyleNamelengthMessage;
            }

            // The cycle's own id is passed to the adapter along with the name.
            if (_adapter.IsCycleNameInUse(cycleEditor.Name, cycleEditor.CycleVM.Model.Id))
            {
                return ResourceStrings.CustomCycleEditor_NameConflictError;
            }

            return string.Empty;
        }

        /// <summary>
        /// There is no object-level error; every message comes from Validate.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }
    }
}
