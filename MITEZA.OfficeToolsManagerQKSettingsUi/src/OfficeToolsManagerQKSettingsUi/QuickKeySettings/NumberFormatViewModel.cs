/*
 * Edits a cycle of number-format steps, where each step is either one of a dictionary of preset
 * styles or free text typed as a custom format. The constructor stores the styles and derives the
 * custom-format marker, then builds the cycle. The overrides keep each step's selection, custom
 * input visibility and error flag consistent while the step is loaded, changed and checked. Preset
 * steps are identified by dictionary key; a custom step is identified by the value of the
 * dictionary's last entry.
 */
using System.Collections.Generic;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using System;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.PubSub;
using static MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel;
using System.Linq;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    public class NumberFormatViewModel : ExcelCycleSettingsViewModel
    {
        protected Dictionary<string, string> _quickKeyStyles;
        string _formatStepProperty = "NumberFormat";
        string _customFormatPropertyText = string.Empty;
        string _settingsTitle = string.Empty;
        string _defaultStyle = string.Empty;

        public NumberFormatViewModel(Dictionary<string, string> quickKeyStyles, string settingsTitle,
            string defaultStyle, QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
            : base(selectedQuickKeyViewModel, adapter, loadCycleData: false, navigator, onClose)
        {
            // The last entry's value serves as the marker text for "custom format". An empty
            // dictionary makes Last() throw InvalidOperationException.
            _customFormatPropertyText = quickKeyStyles.Last().Value;
            _settingsTitle = settingsTitle;
            _defaultStyle = defaultStyle;
            _quickKeyStyles = quickKeyStyles;
            // The base is called with loadCycleData: false, and InitializeCycle runs here only
            // after the fields above are set. AssignCustomProperties, ConvertToCycleStepViewModel
            // and StepCheck in this class all read those fields.
            SettingsModel = InitializeCycle();
            
        }

        protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
        {
            settingsVM.StepOptions = _quickKeyStyles;
            settingsVM.Name = _settingsTitle;
            settingsVM.StepSelectionHeaderName = ResourceStrings.Excel_QKSettings_NumberFormat_SelectionHeader;
            settingsVM.CustomInputHeaderName = ResourceStrings.Excel_QKSettings_NumberFormat_CustomHeader;
            // The step property and its value text are both "NumberFormat", the cell property this
            // cycle changes.
            settingsVM.FormatStepProperty = _formatStepProperty;
            settingsVM.FormatStepValueText = _formatStepProperty;
            settingsVM.ErrorMessage = ResourceStrings.Excel_QKSettings_NumberFormat_Custom_ErrorMessage;
        }
        /// <summary>
        /// Reads FormatChanges[0], so every step must hold at least one format change. Three cases
        /// follow. A stored value equal to the marker opens empty custom input that is flagged as
        /// an error. A value that is neither a key nor undefinedStepValue, such as a format string
        /// typed earlier, opens custom input holding that string. A key or undefinedStepValue hides
        /// the input and is selected as it is.
        /// </summary>
        protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            var cycleStepViewModel = base.ConvertToCycleStepViewModel(style);

            cycleStepViewModel.Validator = new NumberFormatValidator(Adapter);

            string selectedStep = style.FormatChanges.FormatChanges[0].Value;
            // && binds tighter than ||. The test reads "(defined and not a preset key) or the
            // custom marker".
            if (selectedStep != undefinedStepValue && !_quickKeyStyles.Keys.Contains(selectedStep) || selectedStep == _customFormatPropertyText)
            {
                if (selectedStep == _customFormatPropertyText)
                {
                    cycleStepViewModel.CustomInputValue = string.Empty;
                    cycleStepViewModel.SetError(true);
                }
                else
                {
                    cycleStepViewModel.CustomInputValue = selectedStep;
                }
                cycleStepViewModel.IsCustomInputEnabled = Visibility.Visible;
                cycleStepViewModel.SelectedStep = _customFormatPropertyText;
            }
            else
            {
                cycleStepViewModel.IsCustomInputEnabled = Visibility.Hidden;
                cycleStepViewModel.SelectedStep = selectedStep;
            }

            return cycleStepViewModel;
        }
        /// <summary>
        /// After the user picks a step: choosing the custom marker with no text flags an error.
        /// Choosing the marker with text already present leaves the error flag unchanged. Any
        /// preset hides the input and clears the error.
        /// </summary>
        protected override void SelectionChanged(CycleSettingStepViewModel settingStepModel)
        {
            if (settingStepModel.SelectedStep == _customFormatPropertyText)
            {
                settingStepModel.IsCustomInputEnabled = Visibility.Visible;
                if (string.IsNullOrEmpty(settingStepModel.CustomInputValue))
                {
                    settingStepModel.SetError(true);
                    return;
                }
            }
            else
            {
                settingStepModel.IsCustomInputEnabled = Visibility.Hidden;
                settingStepModel.SetError(false);
            }
        }
        /// <summary>
        /// Replaces an undefined step with the default style before base.StepCheck sees it. It also
        /// flags visible custom input that is still empty, so a custom step can't pass with no
        /// format.
        /// </summary>
        protected override void StepCheck(CycleSettingStepViewModel settingStepModel)
        {
            if (settingStepModel.SelectedStep == undefinedStepValue)
            {
                settingStepModel.SelectedStep = _defaultStyle;
            }
            if (settingStepModel.IsCustomInputEnabled == Visibility.Visible && string.IsNullOrEmpty(settingStepModel.CustomInputValue))
            {
                settingStepModel.SetError(true);
            }
            base.StepCheck(settingStepModel);
        }
    }
}
