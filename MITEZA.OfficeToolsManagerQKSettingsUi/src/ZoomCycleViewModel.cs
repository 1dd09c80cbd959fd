/*
 * Adapts the Excel cycle editor to zoom levels and writes edited steps back out.
 * ConvertToCycleStepViewModel loads each stored step as a preset, an undefined step or a custom
 * value. SelectionChanged and StepCheck keep the custom box and the selection consistent while the
 * user edits. GetCycleSettings rebuilds one format change per step. It writes the typed value
 * while the custom box is visible and the selected key otherwise, and renames steps from the
 * option table.
 */
namespace MITEZA
{
    namespace OfficeToolsManagerQKSettingsUi.QuickKeySettings
    {
        using FENDALIO.Interfaces;
        using FENDALIO.Utilities;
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

        public class ZoomCycleViewModel : ExcelCycleSettingsViewModel
        {
            private static readonly Dictionary<string, string> _quickKeyStyles = QuickKeyCycleDefaultOptions.ZoomCycleStyles;
            private string _formatStepProperty = "ZoomCycle";
            /// <summary>
            /// This marker is compared against stored values. StepCheck compares against the
            /// inherited undefinedStepValue instead.
            /// </summary>
            private string _undefinedStep = "NotDefined";

            public ZoomCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) :
                base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
            { }

            protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
            {
                settingsVM.StepOptions = _quickKeyStyles;
                settingsVM.Name = $"{ResourceStrings.Excel_OfficeToolsManager_ZoomCycle} {ResourceStrings.Settings_Title}";
                settingsVM.ErrorMessage = ResourceStrings.ZoomLevel_ValidationErrorMessage;
                settingsVM.StepSelectionHeaderName = ResourceStrings.Zoom_Cycle_Selection_Header;
                settingsVM.CustomInputHeaderName = ResourceStrings.Zoom_Cycle_Input_Header;
                settingsVM.FormatStepProperty = _formatStepProperty;
                settingsVM.FormatStepValueText = _formatStepProperty;
            }

            protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
            {
                // A step with no changes gets a "NotDefined" placeholder. This changes the passed
                // style in place, before the base conversion sees it, so the index below cannot
                // fail.
                if (style.FormatChanges.FormatChanges.Count == 0)
                {
                    style.FormatChanges.FormatChanges.Add(new FormatChange("ZoomCycle", "NotDefined", true));
                }

                CycleSettingStepViewModel result = base.ConvertToCycleStepViewModel(style);

                result.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);

                string styleValue = style.FormatChanges.FormatChanges[0].Value;
                // Null or empty stored values are treated as undefined, the same as the marker.
                if (styleValue == _undefinedStep || string.IsNullOrEmpty(styleValue))
                {
                    result.IsCustomInputEnabled = Visibility.Hidden;
                    result.SelectedStep = _undefinedStep;
                }
                else if (_quickKeyStyles.Keys.Contains(styleValue))
                {
                    result.IsCustomInputEnabled = Visibility.Hidden;
                    result.SelectedStep = styleValue;
                }
                else
                {
                    result.IsCustomInputEnabled = Visibility.Visible;
                    result.CustomInputValue = styleValue;
                    // A value such as "85" that is not a preset key opens the custom box showing
                    // "85". The selection is set to the custom option's value taken from the last
                    // table entry.
                    result.SelectedStep = _quickKeyStyles.Last().Value;
                }

                return result;
            }

            protected override void SelectionChanged(CycleSettingStepViewModel settingStepModel)
            {
                var customStepValue = _quickKeyStyles.Last().Value;
                if (settingStepModel.SelectedStep == customStepValue)
                {
                    settingStepModel.IsCustomInputEnabled = Visibility.Visible;
                    // Switching to custom seeds "10". The other branch leaves CustomInputValue
                    // untouched, which is harmless because saving ignores the box while it is
                    // hidden.
                    settingStepModel.CustomInputValue = "10"; 
                }
                else
                {
                    settingStepModel.IsCustomInputEnabled = Visibility.Hidden;
                    settingStepModel.SetError(false);
                }
            }

            protected override void StepCheck(CycleSettingStepViewModel settingStepModel)
            {
                if (settingStepModel.SelectedStep == undefinedStepValue)
                {
                    // Index 1 is the second preset key. This throws if the table has fewer than
                    // two entries.
                    settingStepModel.SelectedStep = _quickKeyStyles.Keys.ToList()[1];
                }
                base.StepCheck(settingStepModel);
            }

            public override List<FormatCycleStep> GetCycleSettings()
            {
                var timeCycleSettings = new List<FormatCycleStep>();
                foreach (var styleStep in SettingsModel.CycleSteps)
                {
                    var changesList = new FormatChangesList();
                    List<FormatChange> formatChanges = new List<FormatChange>();
                    // If the custom box is visible with "85", "85" is saved. Otherwise the
                    // selected preset key is saved under FormatStepProperty, together with the
                    // step's enabled flag.
                    string formatCycle = styleStep.IsCustomInputEnabled == System.Windows.Visibility.Visible ? styleStep.CustomInputValue : styleStep.SelectedStep;
                    var formatChange = new FormatChange(SettingsModel.FormatStepProperty, formatCycle, styleStep.IsEnabled);
                    formatChanges.Add(formatChange);

                    changesList.FormatChanges = formatChanges;

                    // The cloned model keeps the step's other fields, while Name and FormatChanges
                    // are overwritten below.
                    var cycleStep = JsonUtilities.JsonClone(styleStep.Model);

                    // The name is replaced only when SelectedStep is a key of StepOptions;
                    // otherwise the cloned name stays.
                    if (this.SettingsModel.StepOptions != null && this.SettingsModel.StepOptions.TryGetValue(styleStep.SelectedStep, out string name))
                    {
                        cycleStep.Name = name;
                    }
                    
                    cycleStep.FormatChanges = changesList;

                    timeCycleSettings.Add(cycleStep);
                }

                return timeCycleSettings;
            }
        }
    }
}
