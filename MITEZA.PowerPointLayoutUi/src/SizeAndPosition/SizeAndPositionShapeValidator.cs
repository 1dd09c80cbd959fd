using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi.Validation;
using System;
using MITEZA.Localization;

namespace MITEZA.PowerPointLayoutUi.SizeAndPosition
{
    /// <summary>
    /// Validates the capture dialog fields; an empty string means the field is valid.
    /// </summary>
    public class SizeAndPositionShapeValidator : IDataErrorInfoValidator
    {
        private static readonly double _minHeightWidthExclusive = 0; // Height/Width must be greater than this value
        /// <summary>
        /// Positions from -2348 to 2348 inclusive pass; -2348.5 fails.
        /// </summary>
        private static readonly float _minPosition = -2348; // Horizontal/Vertical position must be greater than or equal to this value
        private static readonly float _maxPosition = 2348; // Horizontal/Vertical position must be less than or equal to this value
        private static readonly int _maxNameLength = 40; // The maximum length that a shape's name can be

        private IPresentationToolsAdapter _adapter;

        public SizeAndPositionShapeValidator(IPresentationToolsAdapter adapter)
        {
            _adapter = adapter;
        }

        /// <summary>
        /// Based on the property being validated, carry out the validation for that field.
        /// This method is called for Height, Width, Name, VerticalPosition, and HorizontalPosition
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string Validate(object objectToValidate, string propertyName)
        {
            // The cast throws if this validator is attached to any other view model type.
            var shape = (SizeAndPositionShapeViewModel)objectToValidate;
            string error = string.Empty;

            // Property names not listed fall through and return an empty string, so they are
            // treated as valid.
            switch (propertyName)
            {
                case "Height":
                    error = this.ValidateHeightWidth(shape.Height);
                    break;
                case "Width":
                    error = this.ValidateHeightWidth(shape.Width);
                    break;
                case "Name":
                    error = this.ValidateName(shape);
                    break;
                case "HorizontalPosition":
                    error = this.ValidateHorizontalPosition(shape);
                    break;
                case "VerticalPosition":
                    error = this.ValidateVerticalPosition(shape);
                    break;
            }

            return error;
        }

        /// <summary>
        /// Validates if the Vertical Position is a valid value
        /// This method is called by the Validate() method
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        private string ValidateVerticalPosition(SizeAndPositionShapeViewModel shape)
        {
            string error = string.Empty;

            if (shape.VerticalPosition > _maxPosition || shape.VerticalPosition < _minPosition)
            {
                error = Localization.ResourceStrings.PresentationTools_SizeAndPosition_DefaultCaptureShapeErrorMessage;
            }
            return error;
        }
        /// <summary>
        /// Validates if the Horizontal Position is a valid value
        /// This method is called by the Validate() method
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        private string ValidateHorizontalPosition(SizeAndPositionShapeViewModel shape)
        {
            string error = string.Empty;

            if (shape.HorizontalPosition > _maxPosition || shape.HorizontalPosition < _minPosition )
            {
                error = Localization.ResourceStrings.PresentationTools_SizeAndPosition_DefaultCaptureShapeErrorMessage;
            }
            return error;
        }

        /// <summary>
        /// Validates if the shape's name is a valid value
        /// </summary>
        /// <param name="shape">Shape to validate</param>
        /// <returns></returns>
        private string ValidateName(SizeAndPositionShapeViewModel shape)
        {
            string error = string.Empty;

            // A whitespace-only name such as "   " fails here, as does a 41-character name.
            if (string.IsNullOrEmpty(shape.Name) ||
                String.IsNullOrWhiteSpace(shape.Name) ||
                shape.Name.Length > _maxNameLength)
            {
                error = Localization.ResourceStrings.PresentationTools_SizeAndPosition_DefaultCaptureShapeErrorMessage;
            }
            else if (this._adapter.DoesShapeHaveDuplicateName(JsonUtilities.ToJson(shape)))
            {
                error = Localization.ResourceStrings.PresentationTools_SizeAndPosition_DuplicateNameErrorMessage;
            }

            return error;
        }

        /// <summary>
        /// Validates if the height/width is valid
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ValidateHeightWidth(double? value)
        {
            string error = string.Empty;

            // Height and width share the position maximum: 2348 passes, 2348.1 fails. A null value
            // passes, because lifted comparisons with null are false.
            if (value <= _minHeightWidthExclusive || value > _maxPosition)
            {
                error = MITEZA.Localization.ResourceStrings.PresentationTools_SizeAndPosition_DefaultCaptureShapeErrorMessage;
            }
            return error;
        }

        public string Error()
        {
            return string.Empty;
        }
    }
}
