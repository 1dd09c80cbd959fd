/*
 * Checks values entered in PowerPoint quick-key settings and picks the rule from the command id
 * given at construction. Validate switches on that id, casts the object to the view model that
 * command uses, and passes it to one of three private checks. Each check returns a localized error
 * message, or an empty string when the value is acceptable. Commands without a case are never
 * checked and always yield an empty string, so one validator instance serves exactly one command.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Validation;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint.ShapeSize;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    public class PowerPointQuickKeySettingsValidator : IDataErrorInfoValidator
    {
        /// <summary>
        /// All bounds are inclusive: 0 to 400 for distribution cycle padding, 0 to 100 for
        /// resize-and-distribute padding, and 0 to 15 for shape size steps, which unlike the
        /// paddings may be fractional.
        /// </summary>
        private static readonly int _minPaddingvalue = 0;
        private static readonly int _maxPaddingvalue = 400;
        private static readonly int _maxResizeAndDistributePadding = 100;
        private static readonly float _minShapeSize = 0;
        private static readonly float _maxShapeSize = 15;
        /// <summary>
        /// The validator range-checks a distribution step's custom value only when the selected
        /// step equals one of these three names, which match keys in
        /// QuickKeyCycleDefaultOptions.HorizontalDistributionStyles.
        /// </summary>
        private const string _narrowPadding = "NarrowPadding";
        private const string _standardPadding = "StandardPadding";
        private const string _widePadding = "WidePadding";
        private int _commandId = 0;
        private string _propertyName = string.Empty;

        public PowerPointQuickKeySettingsValidator( int commandId)
        {
            _commandId = commandId;
        }

        /// <summary>
        /// Always returns an empty string; every message comes from Validate instead.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }

        /// <summary>
        /// Records the property name, then picks the check by command id. The padding cases use a
        /// direct cast, which throws InvalidCastException if another type is passed.
        /// </summary>
        public string Validate(object objectToValidate, string propertyName)
        {
            string validationError = string.Empty;
            _propertyName = propertyName;

            switch (_commandId)
            {
                case PowerPointCommandIds.IncreaseShapeSize:
                    IncreaseDecreaseShapeSizeViewModel shapeSizeModel = (objectToValidate as IncreaseDecreaseShapeSizeViewModel);
                    validationError = ValidateShapeSize(shapeSizeModel);
                    break;
                case PowerPointCommandIds.VerticalDistributionCycle:
                case PowerPointCommandIds.HorizontalDistributionCycle:
                    CycleSettingStepViewModel paddingModel = (CycleSettingStepViewModel)objectToValidate;
                    validationError = ValidatePaddingValue(paddingModel);
                    break;
                case PowerPointCommandIds.VerticalResizeAndDistribute:
                case PowerPointCommandIds.HorizontalResizeAndDistribute:
                    CycleSettingStepViewModel resizePaddingModel = (CycleSettingStepViewModel)objectToValidate;
                    validationError = ValidateResizeAndDistributePadding(resizePaddingModel);
                    break;
                default:
                    break;
            }

            return validationError;
        }

        /// <summary>
        /// Both fields must first parse as floats under the current culture; only then are they
        /// parsed again and each compared with 0 and 15. For example, increase "2.5" with decrease
        /// "15" passes, while "15.5" or "-1" in either field fails, and every failure returns the
        /// same message whichever field caused it.
        /// </summary>
        private string ValidateShapeSize(IncreaseDecreaseShapeSizeViewModel settingsViewModel)
        {
            bool isIncreaseValid = ValidateFloat(settingsViewModel.IncreaseShapeSizeValue);
            bool isDecreaseValid = ValidateFloat(settingsViewModel.DecreaseShapeSizeValue);

            if (!isIncreaseValid || !isDecreaseValid)
            {
                return ResourceStrings.PowerPoint_QKSettings_IncreaseDecreaseShape_ErrorMessage;
            }

            float increaseValue = float.Parse(settingsViewModel.IncreaseShapeSizeValue);
            float decreaseValue = float.Parse(settingsViewModel.DecreaseShapeSizeValue);
            if (increaseValue < _minShapeSize || increaseValue > _maxShapeSize 
                || decreaseValue < _minShapeSize || decreaseValue > _maxShapeSize)
            {
                return ResourceStrings.PowerPoint_QKSettings_IncreaseDecreaseShape_ErrorMessage;
            }

            return string.Empty;
        }

        /// <summary>
        /// The parsed value is discarded, which is why ValidateShapeSize parses each string a
        /// second time.
        /// </summary>
        private bool ValidateFloat(string value)
        {
            float result = 0;
            if (float.TryParse(value, out result))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disabled steps, and steps other than the three padding names, pass unchecked. For a
        /// padding step the custom value must be a non-blank whole number from 0 to 400: "400"
        /// passes, while "401", "-5", "12.5" or "abc" fails. For text that does not parse, TryParse
        /// leaves value at 0, so it is the !isNumeric test that rejects it.
        /// </summary>
        private string ValidatePaddingValue(CycleSettingStepViewModel settingsModel)
        {
            string validationError = string.Empty;
            if (settingsModel.IsEnabled)
            {
                string selectedItem = settingsModel.SelectedStep;
                if (selectedItem == _narrowPadding ||
                    selectedItem == _standardPadding ||
                    selectedItem == _widePadding)
                {
                    int value;
                    bool isNumeric = int.TryParse(settingsModel.CustomInputValue, out value);
                    if (string.IsNullOrWhiteSpace(settingsModel.CustomInputValue) ||
                        value < _minPaddingvalue ||
                        value > _maxPaddingvalue ||
                        !isNumeric)
                    {
                        validationError = ResourceStrings.PowerPoint_QKSettings_Distribution_Padding_ErrorMessage;
                    }
                }
            }
            return validationError;
        }

        /// <summary>
        /// Same rule as the distribution padding check, but applied to every enabled step whatever
        /// step is selected, with an upper bound of 100, so "100" passes and "101" fails.
        /// </summary>
        private string ValidateResizeAndDistributePadding(CycleSettingStepViewModel settingsModel)
        {
            string validationError = string.Empty;
            if (settingsModel.IsEnabled)
            {
                var value = settingsModel.CustomInputValue;
                int parsedInt;
                bool isNumeric = int.TryParse(settingsModel.CustomInputValue, out parsedInt);
                if (string.IsNullOrWhiteSpace(settingsModel.CustomInputValue) ||
                    parsedInt < _minPaddingvalue ||
                    parsedInt > _maxResizeAndDistributePadding ||
                    !isNumeric)
                {
                    validationError = ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_PaddingErrorMessage;
                }
            }
            return validationError;
        }
    }
}
