/*
 * Sets up the cycle editor for vertical alignment steps, which take no custom input. The overrides
 * fill the shared settings view model with the vertical option map and its texts, and turn each
 * stored step into an editable row by reading its vertical alignment change. They also swap an
 * undefined step for a default from that map before the base check runs.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.PubSub;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Alignment
{
    public class VerticalAlignmentCycleViewModel : ExcelCycleSettingsViewModel
    {
        /// <summary>
        /// This static field is read once for the type, and all instances share it; its key order
        /// decides which default StepCheck picks.
        /// </summary>
        private static readonly Dictionary<string, string> _quickKeyStyles = QuickKeyCycleDefaultOptions.VerticalAlignmentStyles;
        private string _formatStepProperty = "VerticalAlignment";

        public VerticalAlignmentCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter,
                PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) :
                base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
        {
        }

        /// <summary>
        /// Unlike the horizontal editor, this sets no custom input header, value text or error
        /// message.
        /// </summary>
        protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
        {
            settingsVM.StepOptions = _quickKeyStyles;
            settingsVM.Name = ResourceStrings.Excel_QKSettings_VerticalAlignment_Title;
            settingsVM.StepSelectionHeaderName = ResourceStrings.Excel_QKSettings_VerticalAlignment_SelectionHeader;
            settingsVM.FormatStepProperty = _formatStepProperty;
        }

        /// <summary>
        /// Keeps the base result and replaces the selected step only when a vertical alignment
        /// change exists. If there are several such changes, the last one wins, and the custom
        /// input is hidden whenever an alignment is found.
        /// </summary>
        protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            var styleStep = base.ConvertToCycleStepViewModel(style);
            styleStep.Validator = new ExcelQuickKeySettingsValidator(base.SelectedQuickKeyViewModel.CommandId);
            var formatChanges = style.FormatChanges.FormatChanges;
            FormatChange selectedFormatChange = null;
            foreach (FormatChange formatChange in formatChanges)
            {
                if (formatChange.Property == _formatStepProperty)
                {
                    selectedFormatChange = formatChange;
                }
            }
            if (selectedFormatChange != null)
            {
                string option = selectedFormatChange.Value;
                styleStep.SelectedStep = option;
                styleStep.IsCustomInputEnabled = Visibility.Hidden;
            }
            return styleStep;
        }

        /// <summary>
        /// The undefined marker is replaced with the fourth key of the option map in its
        /// enumeration order. The map must hold at least four keys, or the list index throws.
        /// </summary>
        protected override void StepCheck(CycleSettingStepViewModel settingStepModel)
        {
            if (settingStepModel.SelectedStep == undefinedStepValue)
            {
                settingStepModel.SelectedStep = _quickKeyStyles.Keys.ToList()[3];
            }

            base.StepCheck(settingStepModel);
        }
    }
}
