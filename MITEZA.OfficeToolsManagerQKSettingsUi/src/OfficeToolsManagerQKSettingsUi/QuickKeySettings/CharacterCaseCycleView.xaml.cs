/*
 * Hosts the character-case cycle settings window and its view model. The view builds a
 * CharacterCaseCycleViewModel and makes it the DataContext. The view model fills the step choices
 * from the character-case style table and sets the window texts. Each stored cycle step is turned
 * into a row whose selected option comes from its "CharacterCase" format change, and the custom
 * input is hidden whenever such a change is found.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    /// <summary>
    /// Interaction logic for CharacterCaseCycleView.xaml
    /// </summary>
    public partial class CharacterCaseCycleView : BaseOfficeWPFHost
    {
        /// <summary>
        /// The view model bound as DataContext, kept for the window's lifetime.
        /// </summary>
        private CharacterCaseCycleViewModel cycleSettingsViewModel;
        private IOfficeToolsManagerAdapter Adapter;
        /// <summary>
        /// The window title comes from a localized resource string.
        /// </summary>
        public CharacterCaseCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            this.InitializeComponent();
            // Field initializers have already set the size to 330 by 575 before this body runs.
            this.FormSize = new System.Windows.Size(this._formWidth, this._formHeight);
            this.Adapter = adapter;
            cycleSettingsViewModel = new CharacterCaseCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            this.DataContext = cycleSettingsViewModel;
        }

        private double _formWidth = 330;
        private double _formHeight = 575;
    }
    /// <summary>
    /// Logic for Character case default cycle settings.
    /// </summary>
    /// <seealso cref="ExcelCycleSettingsViewModel" />
    public class CharacterCaseCycleViewModel : ExcelCycleSettingsViewModel
    {
        /// <summary>
        /// The format step property for which this cycle is specific to ADA settings.
        /// </summary>
        private string _formatStepProperty = "CharacterCase";
        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterCaseCycleViewModel"/> class.
        /// </summary>
        /// <param name="selectedQuickKeyViewModel">The selected quick key view model.</param>
        /// <param name="adapter">The adapter.</param>
        public CharacterCaseCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
        {
        }
        /// <summary>
        /// Assigns the custom properties.
        /// </summary>
        /// <param name="settingsVM">The settings vm.</param>
        protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
        {
            // Every row chooses from the fixed CharacterCaseStyles table; this window has no
            // custom value entry.
            settingsVM.StepOptions = QuickKeyCycleDefaultOptions.CharacterCaseStyles;
            settingsVM.Name = ResourceStrings.Excel_QKSettings_CharacterCaseCycle_Title;
            settingsVM.StepSelectionHeaderName = ResourceStrings.Excel_QKSettings_CharacterCaseCycle_SelectionHeader;
            // Ties each step to the "CharacterCase" format property, the same name
            // ConvertToCycleStepViewModel looks for.
            settingsVM.FormatStepProperty = this._formatStepProperty;
        }
        /// <summary>
        /// Converts to cycle step view model.
        /// </summary>
        /// <param name="style">The format style.</param>
        /// <returns></returns>
        protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            var baseStepViewModel = base.ConvertToCycleStepViewModel(style);
            // The validator is keyed on the quick key's command id and dispatches on that id when
            // it validates.
            baseStepViewModel.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);
            List<FormatChange> formatChanges = style.FormatChanges.FormatChanges;
            FormatChange characterCaseFormat = null;
            // The loop does not stop at the first match, so if several changes name
            // "CharacterCase" the last one wins.
            foreach (FormatChange formatChange in formatChanges)
            {
                if (formatChange.Property == this._formatStepProperty)
                {
                    characterCaseFormat = formatChange;
                }
            }
            // With no matching change, SelectedStep and custom-input visibility keep whatever the
            // base conversion set.
            if (characterCaseFormat != null)
            {
                string selectedStep = characterCaseFormat.Value;
                baseStepViewModel.SelectedStep = selectedStep;
                // A stored case value is always one of the preset options, so the custom input
                // field is hidden.
                baseStepViewModel.IsCustomInputEnabled = Visibility.Hidden;
            }
            return baseStepViewModel;
        }
    }
}
