/*
 * Supplies per-property error text for SetScaleShapeViewModel: ScaleHeight and ScaleWidth must be
 * above zero, and any other property name gets an empty string, meaning no error.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale
{
    public class SetScaleShapeValidator : IDataErrorInfoValidator
    {        
        /// <summary>
        /// Exclusive bound: a scale of exactly 0 already fails.
        /// </summary>
        private static readonly double _minHeightWidthExclusive = 0;

        public string Validate(object objectToValidate, string propertyName)
        {
            // Direct cast, so passing any other object type throws InvalidCastException.
            SetScaleShapeViewModel shape = (SetScaleShapeViewModel)objectToValidate;
            string result = string.Empty;
            switch (propertyName)
            {
                case "ScaleHeight":
                    result = ValidateHeightWidth((double)shape.ScaleHeight);
                    break;
                case "ScaleWidth":
                    result = ValidateHeightWidth((double)shape.ScaleWidth);
                    break;
            }
            return result;
        }

        private string ValidateHeightWidth(double value)
        {
            string result = string.Empty;
            if (value <= _minHeightWidthExclusive)
            {
                result = ResourceStrings.PresentationTools_SetScale_ValidationError;
            }
            return result;
        }

        /// <summary>
        /// No object-level error is ever reported, only the per-property messages.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }



    }
}
