using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Validation;
using MITEZA.Localization;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    //Validates the object "StyleEditorViewModel" based on the property name
    //Eg. Checks if the user input for "StyleName" (viewmodel) has a valid length and is not an existing style; 
    public class StyleEditorValidator : IDataErrorInfoValidator
    {
        private IStylesAndCyclesAdapter _adapter;          
               
        public StyleEditorValidator(IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// Only the StyleName property is validated here. Other property names give no error.
        /// </summary>
        public string Validate(object objectToValidate, string propertyName)
        {
            StyleEditorViewModel styleEditor = (StyleEditorViewModel)objectToValidate;
            string error = string.Empty;

            if (propertyName == "StyleName")
            {
                error = ValidateStyleName(styleEditor);
            }            
            return error;           
        }

        /// <summary>
        /// validates stylename entered in style editor for length and unique style name.
        /// </summary>
        /// <param name="editor">style editor viewmodel</param>
        /// <returns>returns error if any else returns string.empty</returns>
        private string ValidateStyleName(StyleEditorViewModel editor)
        {
            // A null Name would throw on Length, so Name is expected to be at least an empty
            // string.
            string styleName = editor.StyleViewModel.Name;

            // The name must be 1 to 40 characters long. An empty name fails here before any
            // adapter call.
            if (styleName.Length > 40 || styleName.Length < 1)
            {
                return ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_StyleNamelengthMessage;
            }

            // The style's own Id is passed, presumably so the adapter can leave the style being
            // edited out of the duplicate check.
            if (_adapter.IsStyleNameInUse(styleName, editor.StyleViewModel.Id))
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
