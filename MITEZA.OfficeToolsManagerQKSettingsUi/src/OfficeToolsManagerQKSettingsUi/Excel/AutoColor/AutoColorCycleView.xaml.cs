/*
 * Hosts the auto-color cycle settings window and the view model that loads and saves font colors
 * for each cell type. Both view constructors build an AutoColorCycleViewmodel and make it the
 * DataContext. The view model reads theme colors and the date, text and on-entry flags from the
 * adapter. It overrides the base cycle hooks CreateCycleInstance, AssignCustomProperties and
 * ConvertToCycleStepViewModel to shape its steps. On save it writes the flags back to the adapter,
 * runs the base save, and then sends all steps to the adapter as one JSON-serialized FormatCycle.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Utilities;
using MITEZA.PubSub;
using System.Collections.Generic;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.AutoColor
{
    /// <summary>
    /// Interaction logic for AutoColorCycleView.xaml
    /// </summary>
    public partial class AutoColorCycleView : BaseOfficeWPFHost
    {
        /// <summary>
        /// Stores the AutoColor ViewModel.
        /// </summary>
        private AutoColorCycleViewmodel colorcycleSettingsViewModel;
        /// <summary>
        /// Used when the window is opened with navigation; navigator and onClose go straight to the
        /// view model.
        /// </summary>
        public AutoColorCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base("Northwind Finance Desk")
        {
            this.InitializeComponent();
            // Field initializers run before the constructor body, so _formWidth and _formHeight
            // already hold 545 and 700 here.
            this.FormSize = new System.Windows.Size(this._formWidth, this._formHeight);
            colorcycleSettingsViewModel = new AutoColorCycleViewmodel(selectedQuickKeyData, adapter, navigator, onClose);
            this.DataContext = colorcycleSettingsViewModel;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoColorCycleView" /> class.
        /// </summary>
        /// <param name="selectedQuickKeyData">The selected quick key data.</param>
        /// <param name="adapter">The adapter.</param>
        public AutoColorCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter) : base("Northwind Finance Desk")
        {
            this.InitializeComponent();

            // FindResource throws if no "DefaultWindow" resource is reachable from this element,
            // so the resource must be defined before this constructor runs.
            this.Style = (System.Windows.Style)this.FindResource("DefaultWindow");
            this.FormSize = new System.Windows.Size(this._formWidth, this._formHeight);
            // This overload has no navigator or close callback, so both go to the view model as
            // null.
            colorcycleSettingsViewModel = new AutoColorCycleViewmodel(selectedQuickKeyData, adapter, null, null);
            DataContext = colorcycleSettingsViewModel;
        }

        /// <summary>
        /// Default window size in device-independent units, read by both constructors through
        /// FormSize.
        /// </summary>
        private double _formWidth = 545;
        private double _formHeight = 700;
    }

    /// <summary>
    /// Excel auto-color cycle view model: one step per cell type, with a font color chosen for each
    /// and stored through the adapter.
    /// </summary>
    public class AutoColorCycleViewmodel : ExcelCycleSettingsViewModel
    {
        /// <summary>
        /// Static field to store the format step property used for the cell font color.
        /// </summary>
        private static readonly string FormatStepProperty = "FontColor";

        /// <summary>
        /// Field to store AutoColorOnEntryEnabled.
        /// </summary>
        private bool _autoColorOnEntryEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoColorCycleViewmodel" /> class.
        /// </summary>
        public AutoColorCycleViewmodel() : this(MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter.GetMockAutoColorCycleQuickKey(), new MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter(), null, null)
        {
            
        }

        public AutoColorCycleViewmodel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(selectedQuickKeyViewModel, adapter, true, navigator, onClose)
        {
            // The adapter must return a JSON array of color items; a null parse result would make
            // the ObservableCollection constructor throw.
            var themeColorLists = JsonUtilities.ParseJson<List<ColorItem>>(adapter.GetThemeColors());
            ThemeColors = new System.Collections.ObjectModel.ObservableCollection<ColorItem>(themeColorLists);
        }
        /// <summary>
        /// Theme colors offered in the color pickers, filled once at construction and not refreshed
        /// afterwards.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ColorItem> ThemeColors { get; private set; }
        
        /// <summary>
        /// Gets the settings model.
        /// </summary>
        private AutoColorCycleSettingsViewModel AutoColorSettingsModel => this.SettingsModel as AutoColorCycleSettingsViewModel;
        
        /// <summary>
        /// Creates the cycle instance.
        /// </summary>
        /// <returns></returns>
        protected override CycleSettingsViewModel CreateCycleInstance()
        {
            // AutoColorSettingsModel casts SettingsModel back to this type with "as", so returning
            // any other type would make it null and SaveCycleSettings would fail.
            return new AutoColorCycleSettingsViewModel();
        }
        /// <summary>
        /// Assigns the custom properties.
        /// </summary>
        /// <param name="settingsVM">The settings vm.</param>
        protected override void AssignCustomProperties(CycleSettingsViewModel settingsVM)
        {
            // A hard cast, so settingsVM must be the AutoColorCycleSettingsViewModel made by
            // CreateCycleInstance; any other type throws InvalidCastException.
            var autoColorSettingsVM = (AutoColorCycleSettingsViewModel)settingsVM;
            // For example, a caption "Auto Color" gives "Auto Color " followed by the localized
            // cycle-setting suffix.
            autoColorSettingsVM.Name = SelectedQuickKeyViewModel.Caption + " " + ResourceStrings.Cycle_Setting_Caption;
            // Headers are upper-cased with the current culture's rules.
            autoColorSettingsVM.StepSelectionHeaderName = ResourceStrings.Excel_OfficeToolsManager_AutoColorCycle_ColorHdr.ToUpper();
            autoColorSettingsVM.CustomInputHeaderName = ResourceStrings.Excel_OfficeToolsManager_AutoColorCycle_CellTypeHdr.ToUpper();
            autoColorSettingsVM.FormatStepProperty = (FormatStepProperty);
            autoColorSettingsVM.TextPreviewHeaderName = ResourceStrings.Excel_OfficeToolsManager_AutoColorCycle_TxtPrvwHdr.ToUpper();
            autoColorSettingsVM.DateTextSettingHeader = (ResourceStrings.Excel_OfficeToolsManager_AutoColorCycle_DateTextSetting);
            autoColorSettingsVM.DateHeader = (ResourceStrings.Excel_OfficeToolsManager_AutoColorCycle_DatesCaption);
            autoColorSettingsVM.TextHeader = (ResourceStrings.Excel_OfficeToolsManager_AutoColorCycle_TextCaption);
            // The date and text opt-out flags start from the adapter's stored values;
            // SaveCycleSettings writes the edited values back.
            autoColorSettingsVM.DontAutoColorDates = (this.Adapter.DontAutoColorDates);
            autoColorSettingsVM.DontAutoColorText = (this.Adapter.DontAutoColorText);
            // Caches the adapter flag in the backing field of AutoColorOnEntryEnabled, which
            // SaveCycleSettings later writes back to the adapter.
            this._autoColorOnEntryEnabled = Adapter.AutoColorOnEntryEnabled;
        }

        /// <summary>
        /// Converts to cycle step view model.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <returns></returns>
        protected override CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            // Looks up the cell-type description by step id, giving the caption and preview text
            // shown for that row.
            var autoColors = QuickKeyCycleDefaultOptions.AutoColorDescriptions[style.Id];
            var stepViewModel = base.ConvertToCycleStepViewModel(style);
            stepViewModel.Validator = new ExcelQuickKeySettingsValidator(SelectedQuickKeyViewModel.CommandId);
            var autoColorSteps = style.FormatChanges.FormatChanges;
            // Only the first format change of each step is read as its selected color, so every
            // stored step needs at least one change.
            stepViewModel.SelectedStep = autoColorSteps[0].Value;
            stepViewModel.CellType = autoColors.Caption;
            stepViewModel.TextPreview = autoColors.Preview;
            return stepViewModel;
        }
        /// <inheritdoc />
        public override void SaveCycleSettings(Visual wpfControl)
        {
            // Writes the adapter flags first, then runs the base save, and then pushes the step
            // colors as JSON through UpdateAutoColorSettings.
            this.Adapter.DontAutoColorDates = (this.AutoColorSettingsModel.DontAutoColorDates);
            this.Adapter.DontAutoColorText = (this.AutoColorSettingsModel.DontAutoColorText);
            this.Adapter.AutoColorOnEntryEnabled = (this.AutoColorOnEntryEnabled);
            base.SaveCycleSettings(wpfControl);
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(this.GetCycleStepsForAutocolor());
            this.Adapter.UpdateAutoColorSettings(json);
        }
        /// <summary>
        /// Gets the cycle steps for autocolor which is mapped to ADA.
        /// </summary>
        /// <returns></returns>
        private FormatCycle GetCycleStepsForAutocolor()
        {
            // Flattens all UI steps into a single "AutoColor" cycle step whose change list holds
            // one FormatChange per cell type.
            FormatChangesList formatChanges = new FormatChangesList();
            List<FormatChange> listOfFormatChange = new List<FormatChange>();
            foreach (CycleSettingStepViewModel cycleStep in this.AutoColorSettingsModel.CycleSteps)
            {
                // Each change takes its property name from the description found by the step's
                // model id, its value from the selected color, and its enabled state from the row
                // check. For example, three rows give three changes in one step.
                FormatChange format = new FormatChange(QuickKeyCycleDefaultOptions.AutoColorDescriptions[cycleStep.Model.Id].SettingsPropertyName,
                    cycleStep.SelectedStep, cycleStep.IsEnabled);
                listOfFormatChange.Add(format);
            }
            formatChanges.FormatChanges = listOfFormatChange;
            // Exactly one FormatCycleStep is added, so the adapter receives the cell-type colors
            // as one combined step, not as a cycle of separate steps.
            FormatCycle formatCycle = new FormatCycle("AutoColor", true);
            formatCycle.FormatCycleSteps = new List<FormatCycleStep>();
            formatCycle.FormatCycleSteps.Add(new FormatCycleStep("AutoColor",
                    formatChanges, true, false));
            return formatCycle;
        }
        /// <summary>
        /// Gets or sets a value indicating whether [automatic color on entry enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic color on entry enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoColorOnEntryEnabled
        {
            // Plain pass-through with no change notification; the value is set by
            // AssignCustomProperties and by bindings, and read at save.
            get
            {
                return this._autoColorOnEntryEnabled;
            }
            set
            {
                this._autoColorOnEntryEnabled = value;
            }
        }
    }
}
