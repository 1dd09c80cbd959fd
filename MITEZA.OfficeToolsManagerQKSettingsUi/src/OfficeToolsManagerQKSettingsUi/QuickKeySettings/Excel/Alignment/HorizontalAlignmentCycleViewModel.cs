/*
 * Sets up the cycle editor for horizontal alignment steps, where some alignments also take an
 * indent value typed by the user. The overrides fill the shared settings view model with the
 * option map and its texts. They turn each stored format step into an editable row by reading its
 * alignment and indent changes. They show or hide the indent input as a row's chosen alignment
 * changes, and they swap an undefined step for a default before the base check runs.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.PubSub;
using System.Linq;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Alignment
{
    internal class HorizontalAlignmentCycleViewModel : ExcelCycleSettingsViewModel
    {
        /// <summary>
        /// These property names are matched against each FormatChange: the first holds the
        /// alignment option and the second holds the indent text. Both are also passed to the
        /// settings view model.
        /// </summary>
        private string _formatStepProperty = "HorizontalAlignment";
        private string _formatStepValueText = "Indent";

        public HorizontalAlignmentCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter,
                PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) :
                base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
        {
        }

        protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
        {
            settingsVM.StepOptions = QuickKeyCycleDefaultOptions.HorizontalAlignmentStyles;
            settingsVM.Name = ResourceStrings.Excel_QKSettings_HorizontalAlignment_Title;
            settingsVM.StepSelectionHeaderName = ResourceStrings.Excel_QKSettings_HorizontalAlignment_SelectionHeader;
            settingsVM.CustomInputHeaderName = ResourceStrings.Excel_QKSettings_HorizontalAlignment_IndentHeader;
            settingsVM.FormatStepProperty = _formatStepProperty;
            settingsVM.FormatStepValueText = _formatStepValueText;
            settingsVM.ErrorMessage = ResourceStrings.Excel_QKSettings_HorizontalAlignment_Indent_ErrorMessage;
        }

        /// <summary>
        /// Builds on the base conversion and then scans every format change of the step; if several
        /// changes share a property, the last one wins.
        /// </summary>
        protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            var styleStep = base.ConvertToCycleStepViewModel(style);
            styleStep.Validator = new ExcelQuickKeySettingsValidator(base.SelectedQuickKeyViewModel.CommandId);
            var formatChanges = style.FormatChanges.FormatChanges;
            FormatChange selectedFormatChange = null;
            // Stays empty when the step has no indent change, so the default indent set below is
            // kept.
            string customInputValue = string.Empty;
            foreach (FormatChange formatChange in formatChanges)
            {
                if (formatChange.Property == _formatStepProperty)
                {
                    selectedFormatChange = formatChange;
                }
                else if (formatChange.Property == _formatStepValueText)
                {
                    customInputValue = formatChange.Value;
                }
            }

            // A step with no alignment change keeps whatever the base conversion selected, and
            // this method sets neither its indent default nor its input visibility.
            if (selectedFormatChange != null)
            {
                var option = selectedFormatChange.Value;
                styleStep.SelectedStep = option;
                // The indent defaults to 0 whenever an alignment is found; a non-blank indent
                // change replaces it below, even for alignments that hide the input.
                styleStep.CustomInputValue = "0";
                // Only these three options show the indent input. For example, AlignRight with an
                // indent change of "2" ends with the input visible and the value "2", while a
                // centred option with the same change ends hidden but still holds "2".
                if (option == "AlignRight" || option == "AlignLeft" || option == "Distributed")
                {
                    styleStep.IsCustomInputEnabled = Visibility.Visible;
                }
                else
                {
                    styleStep.IsCustomInputEnabled = Visibility.Hidden;
                }
            }

            // This runs even when no alignment change was found, so a row can receive an indent
            // value although this method left its input visibility unset.
            if (!string.IsNullOrWhiteSpace(customInputValue))
            {
                styleStep.CustomInputValue = customInputValue;
            }

            return styleStep;
        }

        /// <summary>
        /// When a row's selection changes, indent-capable options show the input and reset it to
        /// "0", dropping any earlier value; all other options hide it and clear its error state
        /// through SetError(false).
        /// </summary>
        protected override void SelectionChanged(CycleSettingStepViewModel settingStepModel)
        {
            var option = settingStepModel.SelectedStep;
            if (option == "AlignRight" || option == "AlignLeft" || option == "Distributed")
            {
                settingStepModel.IsCustomInputEnabled = Visibility.Visible;
                settingStepModel.CustomInputValue = "0";
            }
            else
            {
                settingStepModel.IsCustomInputEnabled = Visibility.Hidden;
                settingStepModel.SetError(false);
            }
        }

        /// <summary>
        /// The undefined marker is replaced with the second key of the horizontal option map in its
        /// enumeration order. The map needs at least two keys, or the list index throws.
        /// </summary>
        protected override void StepCheck(CycleSettingStepViewModel settingStepModel)
        {
            if (settingStepModel.SelectedStep == undefinedStepValue)
            {
                settingStepModel.SelectedStep = QuickKeyCycleDefaultOptions.HorizontalAlignmentStyles.Keys.ToList()[1];
            }

            base.StepCheck(settingStepModel);
        }
    }
}
