/*
 * Checks the scale values on a SetScaleShapeViewModel by property name. A width or height scale of
 * zero or less gets a localized error message; any other value, or any other property name, gets
 * an empty string.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.PowerPointLayoutUi.Sizing.SetScale
{
	public class SetScaleValidator : IDataErrorInfoValidator
	{
		static readonly double _minHeightWidthExclusive = 0;

		public string Validate(object objectToValidate, string propertyName)
		{
			// Passing any object that is not a SetScaleShapeViewModel makes this cast throw
			// InvalidCastException.
			SetScaleShapeViewModel shapeInfo = (SetScaleShapeViewModel)objectToValidate;
			string validationResult = string.Empty;

			switch(propertyName)
			{
				case "ScaleHeight":
					validationResult = ValidateHeightWidth(shapeInfo.ScaleHeight);
					break;

				case "ScaleWidth":
					validationResult = ValidateHeightWidth(shapeInfo.ScaleWidth);
					break;
			}

			return validationResult;
		}

		private string ValidateHeightWidth(double value)
		{
			string resultMessage = string.Empty;

			// The bound is exclusive: 0 yields the message, while 0.5 yields an empty string.
			if(value <= _minHeightWidthExclusive)
			{
				resultMessage = ResourceStrings.PresentationTools_SetScale_ValidationError;
			}

			return resultMessage;
		}

		public string Error()
		{
			return string.Empty;
		}
	}
}
