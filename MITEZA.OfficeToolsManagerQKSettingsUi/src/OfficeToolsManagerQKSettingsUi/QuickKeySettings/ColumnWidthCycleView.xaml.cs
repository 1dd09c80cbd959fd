/*
 * Hosts the column-width cycle settings window, its view model, and a validator shared by several
 * Excel quick keys. The view model fills step choices from ColumnWidthStyles, whose last entry
 * serves as the "custom" marker. It converts each stored step into either a preset choice or a
 * custom width with a visible input box. It keeps that box's visibility and error state in step
 * when the selection changes and when a step is checked. ExcelQuickKeySettingsValidator picks a
 * range check by the command id given at construction and returns an empty string when the value
 * is valid or the id is not handled.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Validation;
using MITEZA.PubSub;
using System.Linq;
using System.Windows;
using FENDALIO.Interfaces;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    /// <summary>
    /// Interaction logic for ColumnWidthCycleView.xaml
    /// </summary>
    public partial class ColumnWidthCycleView : BaseOfficeWPFHost
    {
        /// <summary>
        /// The view model bound as DataContext.
        /// </summary>
        private ColumnWidthCycleViewModel cycleSettingsViewModel;
        private IOfficeToolsManagerAdapter Adapter;
        public ColumnWidthCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            this.InitializeComponent();
            // Field initializers have already set the size to 600 by 620 before this body runs.
            this.FormSize = new System.Windows.Size(this._formWidth, this._formHeight);
            this.Adapter = adapter;
            cycleSettingsViewModel = new ColumnWidthCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            this.DataContext = cycleSettingsViewModel;
        }
        
        private double _formWidth = 600;
        private double _formHeight = 620;
    }

    /// <summary>
    /// Logic for Column Width default quick key settings.
    /// </summary>
    /// <seealso cref="ExcelCycleSettingsViewModel" />
    public class ColumnWidthCycleViewModel : ExcelCycleSettingsViewModel
    {
        /// <summary>
        /// The format step property for which this cycle is specific to ADA settings.
        /// </summary>
        private string _formatStepProperty = "ColumnWidth";

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnWidthCycleViewModel"/> class.
        /// </summary>
        /// <param name="selectedQuickKeyViewModel">The selected quick key view model.</param>
        /// <param name="adapter">The adapter.</param>
        public ColumnWidthCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
        {
        }
        /// <summary>
        /// Assigns the custom properties.
        /// </summary>
        /// <param name="settingsVM">The settings vm.</param>
        protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
        {
            // The preset widths come from ColumnWidthStyles, which also supplies the custom marker
            // and the fallback default used in StepCheck.
            settingsVM.StepOptions = QuickKeyCycleDefaultOptions.ColumnWidthStyles;
            settingsVM.Name = ResourceStrings.Excel_OfficeToolsManager_ColumnWidthCycle + " " + ResourceStrings.Cycle_Setting_Caption;
            settingsVM.StepSelectionHeaderName = ResourceStrings.Excel_QKSettings_ColumnWidth_SelectionHeader;
            settingsVM.CustomInputHeaderName = ResourceStrings.Excel_QKSettings_ColumnWidth_CustomHeader;
            settingsVM.FormatStepProperty = this._formatStepProperty;
            // The property name is also used as the value label text for each step.
            settingsVM.FormatStepValueText = this._formatStepProperty;
            // This is the same resource message that ValidateColumnWidthCustomValue returns for a
            // bad custom width.
            settingsVM.ErrorMessage = ResourceStrings.Excel_QKSettings_ColumnWidth_Custom_ErrorMessage;
        }

        /// <summary>
        /// Converts to cycle step view model.
        /// </summary>
        /// <param name="style">The format style.</param>
        /// <returns></returns>
        protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            var baseStepViewModel = base.ConvertToCycleStepViewModel(style);
            baseStepViewModel.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);
            // Only the first format change is read, so each stored column-width step needs at
            // least one change.
            var value = style.FormatChanges.FormatChanges[0].Value;
            baseStepViewModel.IsEnabled = style.Enabled;
            // Every converted step gets its own subscription to IsEnabled_PropertyChanged, so each
            // row reports its own changes.
            baseStepViewModel.PropertyChanged += IsEnabled_PropertyChanged;
            // Takes the custom branch for a value that is neither undefinedStepValue nor a preset
            // key, or for the custom marker itself. For example, a stored "12.5" that is not a key
            // shows "12.5" in the custom box with the marker selected. A preset key, or
            // undefinedStepValue, is selected as it stands and the box stays hidden.
            if ((value != undefinedStepValue && !QuickKeyCycleDefaultOptions.ColumnWidthStyles.Keys.Contains(value)) || (value == _customFormatPropertyText))
            {
                if (value == _customFormatPropertyText)
                {
                    // A step saved as the bare marker has no width, so the box starts empty and is
                    // flagged until a width is typed.
                    baseStepViewModel.CustomInputValue = string.Empty;
                    baseStepViewModel.SetError(true);
                }
                else
                {
                    baseStepViewModel.CustomInputValue = value;
                }
                baseStepViewModel.IsCustomInputEnabled = Visibility.Visible;
                baseStepViewModel.SelectedStep = _customFormatPropertyText;
            }
            else
            {
                baseStepViewModel.IsCustomInputEnabled = Visibility.Hidden;
                baseStepViewModel.SelectedStep = value;
            }
            return baseStepViewModel;
        }
        /// <summary>
        /// Static field for text [Custom...]
        /// </summary>
        private static readonly string _customFormatPropertyText = QuickKeyCycleDefaultOptions.ColumnWidthStyles.Last().Value;

        /// <summary>
        /// Selections the changed.
        /// </summary>
        /// <param name="settingStepModel">The setting step model.</param>
        protected override void SelectionChanged(CycleSettingStepViewModel settingStepModel)
        {
            // The box is cleared before the check, so choosing the custom option always shows an
            // empty, flagged box, and switching away drops any typed width.
            settingStepModel.CustomInputValue = string.Empty;
            if (settingStepModel.SelectedStep == _customFormatPropertyText)
            {
                settingStepModel.IsCustomInputEnabled = Visibility.Visible;
                if (string.IsNullOrEmpty(settingStepModel.CustomInputValue))
                {
                    settingStepModel.SetError(true);
                }

            }
            else
            {
                settingStepModel.IsCustomInputEnabled = Visibility.Hidden;
                // Preset options never need the box, so any earlier error is cleared.
                settingStepModel.SetError(false);
            }
        }
        protected override void StepCheck(CycleSettingStepViewModel settingStepModel)
        {
            // An undefined step falls back to the second key of ColumnWidthStyles (index 1), so
            // that table needs at least two entries.
            if (settingStepModel.SelectedStep == undefinedStepValue)
            {
                settingStepModel.SelectedStep = QuickKeyCycleDefaultOptions.ColumnWidthStyles.Keys.ToList()[1];
            }
            // Flags a visible but empty custom box before the base step check runs.
            if (settingStepModel.IsCustomInputEnabled == Visibility.Visible)
            {
                if (string.IsNullOrEmpty(settingStepModel.CustomInputValue))
                {
                    settingStepModel.SetError(true);
                }
            }
            base.StepCheck(settingStepModel);
        }
    }

    /// <summary>
    /// Range checks for several Excel quick keys, chosen by command id. Each case casts
    /// objectToValidate to the type used by that command, so passing a different object type throws
    /// InvalidCastException. Ids with no case return an empty string, meaning no error.
    /// </summary>
    public class ExcelQuickKeySettingsValidator : IDataErrorInfoValidator
    {
        /// <summary>
        /// Inclusive limits: font size 1 to 409, zoom 10 to 400, indent 0 to 250, row height 0 to
        /// 409, and column width 0 to 255, where column width reuses the row-height minimum.
        /// </summary>
        private static readonly int _minFontSizevalue = 1;

        private static readonly int _maxFontSizevalue = 409;

        private static readonly int _minZoomvalue = 10;

        private static readonly int _maxZoomvalue = 400;

        private static readonly int _minIndentvalue = 0;

        private static readonly int _maxIndentvalue = 250;

        private static readonly int _minRowHeightvalue = 0;

        private static readonly int _maxColumnWidthvalue = 255;

        private static readonly int _maxRowHeightvalue = 409;

        /// <summary>
        /// Fixed at construction and the only input to the dispatch in Validate.
        /// </summary>
        private int _commandId;

        private string _propertyName = string.Empty;

        public ExcelQuickKeySettingsValidator(int commandId)
        {
            this._commandId = commandId;
        }

        /// <summary>
        /// Returns the localized error text, or an empty string when the value passes.
        /// </summary>
        public string Validate(object objectToValidate, string propertyName)
        {
            QuickKeySettings.Excel.FontSize.IncreaseDecreaseFontSizeViewModel fontSize = null;
            QuickKeySettings.Excel.Zoom.IncreaseDecreaseZoomViewModel zoomSettings = null;
            CycleSettingStepViewModel cycleSettingsStepViewModel = null;
            string errorMessage = string.Empty;

            this._propertyName = propertyName;
            switch (this._commandId)
            {
                case (int)ExcelQuickKeyCommands.IncreaseFontSize:
                case (int)ExcelQuickKeyCommands.DecreaseFontSize:
                    // Font and zoom increase/decrease view models pass propertyName so the right
                    // one of their two values is checked.
                    fontSize = (QuickKeySettings.Excel.FontSize.IncreaseDecreaseFontSizeViewModel)objectToValidate;
                    errorMessage = ValidateFontSize(fontSize, propertyName);
                    break;
                case (int)ExcelQuickKeyCommands.IncreaseZoom:
                case (int)ExcelQuickKeyCommands.DecreaseZoom:
                    zoomSettings = (QuickKeySettings.Excel.Zoom.IncreaseDecreaseZoomViewModel)objectToValidate;
                    errorMessage = ValidateZoomSettingsvalue(zoomSettings, propertyName);
                    break;
                case (int)ExcelQuickKeyCommands.HorizontalAlignmentIndent:
                    cycleSettingsStepViewModel = (CycleSettingStepViewModel)objectToValidate;
                    errorMessage = ValidateIndentValue(cycleSettingsStepViewModel);
                    break;
                case (int)ExcelQuickKeyCommands.Zoom:
                    cycleSettingsStepViewModel = (CycleSettingStepViewModel)objectToValidate;
                    errorMessage = ValidateZoomCycleCustomValue(cycleSettingsStepViewModel);
                    break;
                case (int)ExcelQuickKeyCommands.RowHeight:
                    cycleSettingsStepViewModel = (CycleSettingStepViewModel)objectToValidate;
                    errorMessage = ValidateRowHeightCustomValue(cycleSettingsStepViewModel);
                    break;
                case (int)ExcelQuickKeyCommands.ColumnWidth:
                    cycleSettingsStepViewModel = (CycleSettingStepViewModel)objectToValidate;
                    errorMessage = ValidateColumnWidthCustomValue(cycleSettingsStepViewModel);
                    break;
            }

            return errorMessage;
        }

        /// <summary>
        /// Disabled rows and rows showing a preset option are never flagged; only a visible custom
        /// box is checked.
        /// </summary>
        private string ValidateColumnWidthCustomValue(CycleSettingStepViewModel settingsModel)
        {
            string validationMessage = string.Empty;
            if (settingsModel.IsEnabled && settingsModel.IsCustomInputEnabled == Visibility.Visible)
            {
                decimal res;
                bool parsed = decimal.TryParse(settingsModel.CustomInputValue, out res);
                // The empty check comes first, so a blank entry is an error even though res is 0.
                // A failed parse also leaves res at 0 and relies on !parsed. The column-width lower
                // bound reuses the row-height minimum of 0, so widths from 0 to 255 pass, for
                // example 0, 8.43 and 255.
                if (string.IsNullOrWhiteSpace(settingsModel.CustomInputValue) || res < _minRowHeightvalue || res > _maxColumnWidthvalue || !parsed)
                {
                    validationMessage = ResourceStrings.Excel_QKSettings_ColumnWidth_Custom_ErrorMessage;
                }
            }
            return validationMessage;
        }

        /// <summary>
        /// Same rules as column width, with an upper bound of 409. For example, 409 passes, while
        /// 409.5 and -1 fail.
        /// </summary>
        private string ValidateRowHeightCustomValue(CycleSettingStepViewModel settingsModel)
        {
            string validationMessage = string.Empty;
            if (settingsModel.IsEnabled && settingsModel.IsCustomInputEnabled == Visibility.Visible)
            {
                decimal res;
                bool parsed = decimal.TryParse(settingsModel.CustomInputValue, out res);
                if (string.IsNullOrWhiteSpace(settingsModel.CustomInputValue) || res < _minRowHeightvalue || res > _maxRowHeightvalue || !parsed)
                {
                    validationMessage = ResourceStrings.Excel_QKSettings_RowHeight_Custom_ErrorMessage;
                }
            }
            return validationMessage;

        }

        /// <summary>
        /// The indent is checked whenever the step is enabled, whatever the box's visibility. It
        /// must parse as an int, so "2.5" fails, and it must lie between 0 and 250.
        /// </summary>
        private string ValidateIndentValue(CycleSettingStepViewModel settingsModel)
        {
            string validationMessage = string.Empty;
            if (settingsModel.IsEnabled)
            {
                int value;
                bool parsed = int.TryParse(settingsModel.CustomInputValue, out value);
                if (string.IsNullOrWhiteSpace(settingsModel.CustomInputValue) || value < _minIndentvalue || value > _maxIndentvalue || !parsed)
                {
                    validationMessage = ResourceStrings.Excel_QKSettings_HorizontalAlignment_Indent_ErrorMessage;
                }
            }
            return validationMessage;
        }

        private string ValidateZoomSettingsvalue(QuickKeySettings.Excel.Zoom.IncreaseDecreaseZoomViewModel zoomViewModel, string propertyName)
        {
            string errorMessage = string.Empty;
            int value = 0;

            // Any property name other than "IncreaseZoomValue" checks the decrease value.
            if (propertyName == "IncreaseZoomValue")
            {
                value = zoomViewModel.IncreaseZoomValue;
            }
            else
            {                          
                value = zoomViewModel.DecreaseZoomValue;                
            }

            return ValidateZoomLevel(value);            
        }

        private string ValidateZoomLevel(int value)
        {
            string errorMessage = string.Empty;

            // Both ends are inclusive. For example, 10 and 400 pass, while 9 and 401 fail.
            if (value < _minZoomvalue || value > _maxZoomvalue)
            {
                errorMessage = ResourceStrings.ZoomLevel_ValidationErrorMessage;
            }

            return errorMessage;
        }

        private string ValidateFontSize(QuickKeySettings.Excel.FontSize.IncreaseDecreaseFontSizeViewModel fontSizeViewModel, string propertyName)
        {
            int value = 0;
            // Any property name other than "IncreaseFontSizeValue" checks the decrease value
            // against 1 to 409.
            if (propertyName == "IncreaseFontSizeValue")
            {
                value = fontSizeViewModel.IncreaseFontSizeValue;
            }
            else
            {
                value = fontSizeViewModel.DecreaseFontSizeValue;
            }

            string errorMessage = string.Empty;
            if (value < _minFontSizevalue || value > _maxFontSizevalue)
            {
                errorMessage = ResourceStrings.FontSize_ValidationErrorMessage;
            }

            return errorMessage;
        }

        private string ValidateZoomCycleCustomValue(CycleSettingStepViewModel settingsModel)
        {
            string errorMessage = string.Empty;
            if (settingsModel.IsEnabled && settingsModel.IsCustomInputEnabled == Visibility.Visible)
            {
                int zoomLevel;
                // A value that does not parse becomes 0, which is below the minimum of 10, so for
                // example "abc" gets the zoom error message.
                if (!int.TryParse(settingsModel.CustomInputValue, out zoomLevel))
                {
                    zoomLevel = 0;
                }

                errorMessage = ValidateZoomLevel(zoomLevel);
            }

            return errorMessage;
        }
        

        /// <summary>
        /// There is no object-level error; all messages come from Validate for each property.
        /// </summary>
        public string Error()
        {
            return string.Empty;
        }
    }
}
