/*
 * Adapts the Excel cycle-settings editor to row heights. AssignCustomProperties fills the shared
 * settings model with the row-height option table, titles and error text.
 * ConvertToCycleStepViewModel maps each stored step either to a preset choice or to the custom
 * entry box. SelectionChanged resets the custom box whenever the user picks another option.
 * StepCheck replaces an undefined step with the second preset before the base check runs.
 */
namespace MITEZA
{
    namespace OfficeToolsManagerQKSettingsUi.QuickKeySettings
    {
        using FENDALIO.Interfaces;
        using MITEZA.Localization;
        using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
        using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
        using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
        using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
        using MITEZA.OfficeUi.Validation;
        using MITEZA.PubSub;
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using System.Windows;

        public class RowHeightCycleViewModel : ExcelCycleSettingsViewModel
        {
            /// <summary>
            /// Seeded into the custom box when the user switches a step to the custom option.
            /// </summary>
            private const string DEFAULT_CUSTOMINPUT_VALUE = "0";
            private static readonly Dictionary<string, string> _quickKeyStyles = QuickKeyCycleDefaultOptions.RowHeightStyles;
            /// <summary>
            /// The value of the table's last entry marks the custom option. This relies on the
            /// dictionary's enumeration order.
            /// </summary>
            private static readonly string _customFormatPropertyText = _quickKeyStyles.Last().Value;
            private string _formatStepProperty = "RowHeight";

            public RowHeightCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) :
                base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
            {}

            protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
            {
                settingsVM.StepOptions = _quickKeyStyles;
                settingsVM.Name = ResourceStrings.Excel_QKSettings_RowHeight_Title;
                settingsVM.StepSelectionHeaderName = ResourceStrings.Excel_QKSettings_RowHeight_SelectionHeader;
                settingsVM.CustomInputHeaderName = ResourceStrings.Excel_QKSettings_RowHeight_CustomHeader;
                settingsVM.FormatStepProperty = _formatStepProperty;
                settingsVM.FormatStepValueText = _formatStepProperty;
                settingsVM.ErrorMessage = ResourceStrings.Excel_QKSettings_RowHeight_Custom_ErrorMessage;
            }

            protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
            {
                CycleSettingStepViewModel result = base.ConvertToCycleStepViewModel(style);

                result.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);
                // Only the first format change is read, so a style with an empty change list makes
                // this indexer throw.
                string styleValue = style.FormatChanges.FormatChanges[0].Value;
                // && binds tighter than ||, so this reads as (defined and not a preset key) or
                // equal to the custom marker. Stored "15", when it is not a key, opens the custom
                // box holding "15". A stored marker opens an empty box with the error set. A
                // stored preset key goes to the else branch.
                if (styleValue != undefinedStepValue && !_quickKeyStyles.Keys.Contains(styleValue) || styleValue == _customFormatPropertyText)
                {
                    if (styleValue == _customFormatPropertyText)
                    {
                        result.CustomInputValue = string.Empty;
                        // The stored step named the custom option but carried no value, so it is
                        // shown as invalid right away.
                        result.SetError(true);
                    }
                    else { result.CustomInputValue = styleValue; }

                    result.IsCustomInputEnabled = Visibility.Visible;
                    result.SelectedStep = _customFormatPropertyText;
                }
                else
                {
                    result.IsCustomInputEnabled = Visibility.Hidden;
                    result.SelectedStep = styleValue;
                }

                return result;
            }

            protected override void SelectionChanged(CycleSettingStepViewModel settingStepModel)
            {
                // Cleared first, so switching away from custom leaves no stale number behind.
                settingStepModel.CustomInputValue = string.Empty;
                if (settingStepModel.SelectedStep == _customFormatPropertyText) {
                    // Switching to custom starts the box at "0" rather than leaving it empty.
                    settingStepModel.CustomInputValue = DEFAULT_CUSTOMINPUT_VALUE;
                    settingStepModel.IsCustomInputEnabled = Visibility.Visible;
                }
                else
                {
                    settingStepModel.IsCustomInputEnabled = Visibility.Hidden;
                    settingStepModel.SetError(false);
                }
            }

            protected override void StepCheck(CycleSettingStepViewModel settingStepModel)
            {
                if(settingStepModel.SelectedStep == undefinedStepValue)
                {
                    // Index 1 is the second preset key. This throws if the table has fewer than
                    // two entries.
                    settingStepModel.SelectedStep = _quickKeyStyles.Keys.ToList()[1];
                }
                base.StepCheck(settingStepModel);
            }
        }
    }
}
