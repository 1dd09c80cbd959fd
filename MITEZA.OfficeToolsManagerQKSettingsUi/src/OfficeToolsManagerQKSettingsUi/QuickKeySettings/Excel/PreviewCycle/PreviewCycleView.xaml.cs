/*
 * Hosts the underline and font-name cycle settings form and defines its view model. That view
 * model fills the shared Excel cycle editor with a fixed list of step options. The view sizes the
 * form from the cycle name and binds a PreviewCycleViewModel. Its constructor selects headers,
 * title and an option dictionary before building SettingsModel. ConvertToCycleStepViewModel maps
 * each stored step value onto those options. StepCheck swaps an undefined step for a real option
 * before the base check runs.
 */
using System;
using System.Linq;
using System.Windows;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using MITEZA.PubSub;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.PreviewCycle
{
    /// <summary>
    /// Interaction logic for PreviewCycleView.xaml
    /// </summary>
    public partial class PreviewCycleView : BaseOfficeWPFHost
    {
        private PreviewCycleViewModel cycleSettingsViewModel;
        private IOfficeToolsManagerAdapter Adapter = null;

        double _formWidth = 450;
        double _formHeight = 520;
        public PreviewCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, string cycleName, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            InitializeComponent();
            // The font-name form is 610 high, since it needs more room than the 520 used
            // otherwise; the width stays 450.
            if (cycleName == "FontNameCycle")
            {
                _formHeight = 610;
            }
            FormSize = new Size(_formWidth, _formHeight);
            Adapter = adapter;
            cycleSettingsViewModel = new PreviewCycleViewModel(selectedQuickKeyData, adapter, cycleName, navigator, onClose);
            this.DataContext = cycleSettingsViewModel;
        }
    }

    public class PreviewCycleViewModel : ExcelCycleSettingsViewModel
    {
        /// <summary>
        /// Maps each option key to its display text; AssignCustomProperties hands it to the editor
        /// as StepOptions.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _quickKeyStyles;
        public bool IsFontNameCycle { get; set; }

        /// <summary>
        /// The marker value stored for a step that has no format chosen.
        /// </summary>
        private string _undefinedStep = "NotDefined";
        private string _formatStepProperty = string.Empty;
        private string _stepSelectionHeaderName = string.Empty;
        private string _inputHeaderText = string.Empty;
        private string _title = string.Empty;

        public PreviewCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, string cycleName, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(selectedQuickKeyViewModel, adapter, false, navigator, onClose)
        {
            Initialize(cycleName);
            SettingsModel = InitializeCycle();
        }

        /// <summary>
        /// Headers are uppercased here, so AssignCustomProperties copies them unchanged. A name
        /// other than underline or font name leaves the option dictionary null and the strings
        /// empty.
        /// </summary>
        private void Initialize(string cycleName)
        {
            if (cycleName == "UnderlineCycle")
            {
                _formatStepProperty = "Underline";
                _stepSelectionHeaderName = ResourceStrings.Underline_Cycle_Selection_Header.ToUpper();
                _inputHeaderText = ResourceStrings.Underline_Cycle_Input_Header.ToUpper();
                _title = ResourceStrings.Excel_OfficeToolsManager_UnderlineCycle + " " + ResourceStrings.Cycle_Setting_Caption;
                _quickKeyStyles = QuickKeyCycleDefaultOptions.UnderlineStyles;
                IsFontNameCycle = false;
            }
            else if (cycleName == "FontNameCycle")
            {
                _formatStepProperty = "FontName";
                _stepSelectionHeaderName = ResourceStrings.FontName_Cycle_Selection_Header.ToUpper();
                _inputHeaderText = ResourceStrings.BlueBlack_Cycle_Input_Header.ToUpper();
                _title = ResourceStrings.Excel_OfficeToolsManager_FontNameCycle + " " + ResourceStrings.Cycle_Setting_Caption;
                // Font options are built from the native font list when the view model is created.
                _quickKeyStyles = GetNativeExcelFontNames();
                IsFontNameCycle = true;
            }
        }
        /// <summary>
        /// Each font name is both key and display value. A name that appears twice in the source
        /// list makes Dictionary.Add throw.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetNativeExcelFontNames()
        {
            System.Collections.Generic.Dictionary<string, string> excelFonts = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string fontName in FENDALIO.Settings.CoreSettings.Instance.GetNativeFontNamesList())
            {
                excelFonts.Add(fontName, fontName);
            }
            return excelFonts;
        }

        protected override void AssignCustomProperties(MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels.CycleSettingsViewModel settingsVM)
        {
            settingsVM.Name = _title;
            settingsVM.StepSelectionHeaderName = _stepSelectionHeaderName;
            settingsVM.CustomInputHeaderName = _inputHeaderText;
            settingsVM.StepOptions = _quickKeyStyles;
            settingsVM.FormatStepProperty = _formatStepProperty;
        }

        /// <summary>
        /// Reads the first format change of the step, so each step needs at least one. For example,
        /// "NotDefined" or an empty value selects the marker, and a value found in the option keys
        /// is selected as is. In both cases the custom input is hidden. Any other value leaves what
        /// the base conversion produced.
        /// </summary>
        protected override MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels.CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            var viewModel = base.ConvertToCycleStepViewModel(style);
            viewModel.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);

            string selectedKey = style.FormatChanges.FormatChanges[0].Value;

            if (selectedKey == _undefinedStep || string.IsNullOrEmpty(selectedKey))
            {
                viewModel.IsCustomInputEnabled = Visibility.Hidden;
                viewModel.SelectedStep = _undefinedStep;
            }
            else if (_quickKeyStyles.Keys.Contains(selectedKey))
            {
                viewModel.IsCustomInputEnabled = Visibility.Hidden;
                viewModel.SelectedStep = selectedKey;
            }

            return viewModel;
        }

        /// <summary>
        /// When the step still holds the base class's undefined value, it is replaced by the second
        /// key in the option dictionary's enumeration order. This needs at least two options. The
        /// base check runs afterwards on the replaced value.
        /// </summary>
        protected override void StepCheck(MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels.CycleSettingStepViewModel settingStepModel)
        {
            if (settingStepModel.SelectedStep == undefinedStepValue)
            {
                settingStepModel.SelectedStep = _quickKeyStyles.Keys.ToList()[1];
            }
            base.StepCheck(settingStepModel);
        }
    }
}
