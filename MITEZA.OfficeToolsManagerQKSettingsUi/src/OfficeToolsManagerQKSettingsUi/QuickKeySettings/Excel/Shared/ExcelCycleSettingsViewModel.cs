/*
 * Backs an editor for a quick key's format cycle. The constructor fetches the cycle as JSON from
 * the adapter by command name and deserializes its steps. When asked, it also wraps each step in a
 * CycleSettingStepViewModel that the screen binds to. Subclasses supply the container through
 * CreateCycleInstance and fill their own fields in AssignCustomProperties. Step property changes
 * are re-raised as SelectAll, MinStepCheck and HasError notifications. Saving rebuilds
 * FormatCycleStep objects from the edited steps, writes them back as JSON, and closes through
 * either the navigator or the hosting form.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using Newtonsoft.Json;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Commands;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.Settings.QuickKeySettings;
using System.Collections.Generic;
using MITEZA.PubSub;
using System.ComponentModel;
using FENDALIO.Utilities;
using MITEZA.OfficeUi.Core;
using System.Windows.Media;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared
{
    /// <summary>
    /// Abstract: a subclass must implement AssignCustomProperties, which runs inside this base
    /// constructor whenever loadCycleData is true.
    /// </summary>
    public abstract class ExcelCycleSettingsViewModel : OTMPageViewModel
    {
        public IOfficeToolsManagerAdapter Adapter { get; private set; }

        protected string capIqString = "Contoso Data ";
        protected string undefinedStepValue = "NotDefined";
        private bool _hasError;

        public CycleSettingsViewModel SettingsModel { get; protected set; }
        public ICommand SelectionChangedCommand { get; private set; }
        public ICommand StepCheckCommand { get; private set; }
        public ICommand StepUnCheckCommand { get; private set; }
        public ICommand CancelCycleSettingsCommand { get; private set; }
        public ICommand SaveCycleSettingsCommand { get; private set; }

        /// <summary>
        /// QuickKeyFormatCycleSettings is filled before InitializeCycle reads it. InitializeCycle
        /// and its virtual hooks run inside this base constructor, so a subclass override sees only
        /// the fields set by its field initializers, not those set in its constructor body. With
        /// loadCycleData false, SettingsModel stays null until a subclass assigns it, and
        /// SelectAll, MinStepCheck, HasError and GetCycleSettings all read
        /// SettingsModel.CycleSteps.
        /// </summary>
        public ExcelCycleSettingsViewModel(QuickKeyViewModel selectedQuickKey, IOfficeToolsManagerAdapter adapter, bool loadCycleData, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(navigator, onClose)
        {
            Adapter = adapter;
            SelectedQuickKeyViewModel = selectedQuickKey;

            string format = Adapter.GetFormatCycleByCommandName(selectedQuickKey.CommandName);
            FormatCycle formatCycleModel = JsonConvert.DeserializeObject<FormatCycle>(format);
            QuickKeyFormatCycleSettings = formatCycleModel.FormatCycleSteps;

            CancelCycleSettingsCommand = new RelayCommand<Visual>(CancelCycleSettings);
            SaveCycleSettingsCommand = new RelayCommand<Visual>(SaveCycleSettings);
            StepCheckCommand = new RelayCommand<CycleSettingStepViewModel>(StepCheck);
            StepUnCheckCommand = new RelayCommand<object>(StepUnCheck);
            SelectionChangedCommand = new RelayCommand<CycleSettingStepViewModel>(SelectionChanged);

            SettingsModel = loadCycleData ? InitializeCycle() : null;
        }

        /// <summary>
        /// select all if we have to select all 
        /// </summary>
        public bool SelectAll
        {
            // True only when every step is enabled; an empty step list also gives true.
            get
            {
                bool isAllSelected = true;
                foreach (CycleSettingStepViewModel cycle in SettingsModel.CycleSteps)
                {
                    if (!cycle.IsEnabled)
                    {
                        isAllSelected = false;
                        break;
                    }

                }
                return isAllSelected;
            }
            set
            {
                // Pushes the value into each step; if a step raises its IsEnabled change,
                // IsEnabled_PropertyChanged re-raises the aggregate properties.
                foreach (CycleSettingStepViewModel cycle in SettingsModel.CycleSteps)
                {
                    cycle.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// min step check for which step is checked or not
        /// </summary>
        public bool MinStepCheck
        {
            get
            {
                // True as soon as one step is enabled; an empty list gives false, the same as a
                // list with every step unchecked.
                bool isOneSelected = false;
                foreach (CycleSettingStepViewModel cycle in SettingsModel.CycleSteps)
                {
                    if (cycle.IsEnabled)
                    {
                        isOneSelected = true;
                        break;
                    }
                }

                return isOneSelected;
            }
        }


        /// <summary>
        /// true if any enabled step has errors
        /// </summary>
        public bool HasError
        {
            get
            {
                // Recomputed on every read, and a step with errors counts only while it is
                // enabled. For example, steps (errors, disabled) and (no errors, enabled) give
                // false.
                _hasError = false;
                foreach (CycleSettingStepViewModel stepModel in SettingsModel.CycleSteps)
                {
                    if (stepModel.HasErrors && stepModel.IsEnabled)
                    {
                        _hasError = true;
                        break;
                    }
                }
                return _hasError;
            }
        }

        public List<FormatCycleStep> QuickKeyFormatCycleSettings { get; set; }
        protected QuickKeyViewModel SelectedQuickKeyViewModel { get; private set; }

        /// <summary>
        /// Override to return a subclass of CycleSettingsViewModel; InitializeCycle fills whatever
        /// this returns.
        /// </summary>
        protected virtual CycleSettingsViewModel CreateCycleInstance()
        {
            return new CycleSettingsViewModel();
        }
        /// <summary>
        /// Builds the step view models, then the common fields, then the subclass fields, so
        /// AssignCustomProperties can already read CycleSteps.
        /// </summary>
        protected virtual CycleSettingsViewModel InitializeCycle()
        {
            CycleSettingsViewModel model = CreateCycleInstance();
            var cycleSteps = ConvertAllStepsToCycleSettingsStep(QuickKeyFormatCycleSettings);

            AssignCommonProperties(model, cycleSteps);
            AssignCustomProperties(model);

            return model;
        }

        protected virtual void AssignCommonProperties(CycleSettingsViewModel settingsVM, List<CycleSettingStepViewModel> cycleSteps)
        {
            settingsVM.Description = SelectedQuickKeyViewModel.Description;
            settingsVM.Category = SelectedQuickKeyViewModel.CategoryCaption;
            settingsVM.KeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(SelectedQuickKeyViewModel.KeyCombination.KeyMask
              , " + ", true, false);
            // OrderBy is stable, so enabled steps move to the front while each group keeps its
            // source order: A off, B on, C off, D on becomes B, D, A, C.
            settingsVM.CycleSteps = new System.Collections.ObjectModel.ObservableCollection<CycleSettingStepViewModel>
              (cycleSteps.OrderBy(x => x.IsEnabled ? 0 : 1));
        }
        protected abstract void AssignCustomProperties(CycleSettingsViewModel settingsVM);
        /// <summary>
        /// The handler is attached before IsEnabled is assigned, so any change notification from
        /// that assignment already reaches IsEnabled_PropertyChanged.
        /// </summary>
        protected virtual CycleSettingStepViewModel ConvertToCycleStepViewModel(FormatCycleStep style)
        {
            CycleSettingStepViewModel model = new CycleSettingStepViewModel(style);
            model.PropertyChanged += IsEnabled_PropertyChanged;
            model.IsEnabled = style.Enabled;
            return model;
        }
        /// <summary>
        /// Only sets IsEnabled; the matching uncheck path clears input and error instead.
        /// </summary>
        protected virtual void StepCheck(CycleSettingStepViewModel settingStepModel)
        {
            settingStepModel.IsEnabled = true;
        }

        /// <summary>
        /// Does nothing here; it is virtual so a subclass can handle SelectionChangedCommand.
        /// </summary>
        protected virtual void SelectionChanged(CycleSettingStepViewModel settingStepModel)
        {
        }
        private void CancelCycleSettings(Visual wpfControl)
        {
            CloseSettingsForm(wpfControl);
        }

        private void CloseSettingsForm(Visual wpfControl)
        {

            // With a navigator, the page closes through Close and the host form is left alone.
            // Otherwise the form hosting wpfControl is looked up and closed, and nothing happens
            // if none is found.
            if (Navigator != null)
            {
                Close();
                return;
            }
            BaseOfficeWinHost wwpfEmbadded = UIHelper.GetParentHostForm(wpfControl);
            wwpfEmbadded?.Close();
            
        }



        public override void Dispose()
        {

        }
        public virtual void SaveCycleSettings(Visual wpfControl)
        {
            List<FormatCycleStep> localSteps = GetCycleSettings();
            // Nothing is written when the list is empty, which happens only when there are no
            // steps; the form closes either way.
            if (localSteps != null && localSteps.Count > 0)
            {
                Adapter.UpdateFormatCycleByCommandName(SelectedQuickKeyViewModel.CommandName, JsonUtilities.ToJson(localSteps, true));
            }
            CloseSettingsForm(wpfControl);

        }
        /// <summary>
        /// Emits one FormatCycleStep per step, disabled ones included, in the current CycleSteps
        /// order, which puts enabled steps first after loading.
        /// </summary>
        public virtual List<FormatCycleStep> GetCycleSettings()
        {

            List<FormatCycleStep> listOfFormatCycleStep = new List<FormatCycleStep>();
            foreach (CycleSettingStepViewModel cycleStep in SettingsModel.CycleSteps)
            {
                FormatChangesList formatChangesList = new FormatChangesList();
                List<FormatChange> formatChangesForSelectedStep = new List<FormatChange>();
                // Custom text counts only while the custom input is shown and the text is not
                // blank.
                bool bIsCustomInput = cycleStep.IsCustomInputEnabled == System.Windows.Visibility.Visible && !string.IsNullOrWhiteSpace(cycleStep.CustomInputValue);

                // When the step property is the text property itself, the custom text replaces the
                // selected value; otherwise the selected value is written and any custom text is
                // added as a second change. For example, with FormatStepProperty P,
                // FormatStepValueText T and custom text x: P≠T gives (P, SelectedStep) then (T,
                // x), while P=T gives only (T, x).
                if (SettingsModel.FormatStepProperty == SettingsModel.FormatStepValueText && bIsCustomInput)
                {
                    FormatChange textFormatChange = new FormatChange(SettingsModel.FormatStepValueText, cycleStep.CustomInputValue);
                    formatChangesForSelectedStep.Add(textFormatChange);
                }
                else
                {
                    FormatChange standardFormatChanges = new FormatChange(SettingsModel.FormatStepProperty, cycleStep.SelectedStep);
                    formatChangesForSelectedStep.Add(standardFormatChanges);
                    if (bIsCustomInput)
                    {
                        FormatChange textFormatChange = new FormatChange(SettingsModel.FormatStepValueText, cycleStep.CustomInputValue);
                        formatChangesForSelectedStep.Add(textFormatChange);
                    }
                }

                formatChangesList.FormatChanges = formatChangesForSelectedStep;
                // The output starts from the value JsonClone returns rather than from
                // cycleStep.Model itself, and then has its name and format changes replaced.
                FormatCycleStep cycleStepForCycle = JsonUtilities.JsonClone(cycleStep.Model);
                // The name changes only when StepOptions exists and has an entry keyed by
                // SelectedStep; otherwise the cloned name is kept.
                if (SettingsModel.StepOptions != null && SettingsModel.StepOptions.TryGetValue(cycleStep.SelectedStep, out string actionName))
                {
                    cycleStepForCycle.Name = actionName;
                }
                cycleStepForCycle.FormatChanges = formatChangesList;
                listOfFormatCycleStep.Add(cycleStepForCycle);
            }
            return listOfFormatCycleStep;

        }

        /// <summary>
        /// An IsEnabled change can alter all three aggregates, while a HasErrors change can alter
        /// only HasError.
        /// </summary>
        protected void IsEnabled_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsEnabled")
            {
                OnPropertyChanged("SelectAll");
                OnPropertyChanged("MinStepCheck");
                OnPropertyChanged("HasError");
            }
            if (e.PropertyName == "HasErrors")
            {
                OnPropertyChanged("HasError");
            }
        }

        /// <summary>
        /// Clears the step's custom text and error state but leaves IsEnabled unchanged.
        /// </summary>
        private void StepUnCheck(object modelData)
        {
            (modelData as CycleSettingStepViewModel).CustomInputValue = string.Empty;
            (modelData as CycleSettingStepViewModel).SetError(false);
        }

        /// <summary>
        /// Keeps the source order; sorting happens later, in AssignCommonProperties.
        /// </summary>
        private List<CycleSettingStepViewModel> ConvertAllStepsToCycleSettingsStep(List<FormatCycleStep> cycleSettings)
        {
            List<CycleSettingStepViewModel> list = new List<CycleSettingStepViewModel>();
            for (int i = 0; i < cycleSettings.Count; i++)
            {
                FormatCycleStep style = cycleSettings[i];
                CycleSettingStepViewModel model = ConvertToCycleStepViewModel(style);
                list.Add(model);
            }

            return list;
        }
    }
}
