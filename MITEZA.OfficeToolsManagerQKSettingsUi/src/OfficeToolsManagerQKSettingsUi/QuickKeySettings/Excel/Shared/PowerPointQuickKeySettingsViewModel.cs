/*
 * A counterpart of the cycle editor that derives from BaseViewModel rather than the page base. The
 * full constructor reads the cycle JSON for the quick key's command from the adapter and keeps its
 * steps in QuickKeyFormatCycleSettings. The parameterless constructor loads the same kind of data
 * from MockOfficeToolsManagerAdapter with an empty command name. The aggregate properties and
 * GetCycleSettings read SettingsModel.CycleSteps, so SettingsModel must be assigned through its
 * public setter before they are used. Saving turns the steps into new FormatCycleStep objects
 * named with the capIqString prefix, writes them as JSON, and closes the hosting form.
 */
using System.Windows.Input;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using Newtonsoft.Json;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Commands;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.Settings.QuickKeySettings;
using System.Collections.Generic;
using System.ComponentModel;
using FENDALIO.Utilities;
using MITEZA.OfficeUi.Core;
using System.Windows.Media;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared
{
    public class PowerPointQuickKeySettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Null after the parameterless constructor, so SaveCycleSettings relies on the constructor
        /// that takes an adapter.
        /// </summary>
        IOfficeToolsManagerAdapter Adapter;

        public CycleSettingsViewModel SettingsModel { get; set; }
        public ICommand SelectionChangedCommand { get; set; }
        public ICommand StepCheckCommand { get; set; }
        public ICommand CustomInputTextChangedCommand { get; set; }
        public ICommand StepUnCheckCommand { get; set; }

        public ICommand CancelCycleSettingsCommand { get; set; }
        public ICommand SaveCycleSettingsCommand { get; set; }
        /// <summary>
        /// Prefix joined to each step's SelectedStep to form the saved step name in
        /// GetCycleSettings.
        /// </summary>
        protected string capIqString = "Contoso Suite ";
        protected string undefinedStepValue = "NotDefined";
        protected QuickKeyViewModel _selectedQuickKeyViewModel;

        /// <summary>
        /// Creates no commands, so every command property stays null unless it is set from outside.
        /// </summary>
        public PowerPointQuickKeySettingsViewModel()
        {
            string format = new MockOfficeToolsManagerAdapter().GetFormatCycleByCommandName("");
            FormatCycle formatCycleModel = JsonConvert.DeserializeObject<FormatCycle>(format);
            QuickKeyFormatCycleSettings = formatCycleModel.FormatCycleSteps;
        }

        /// <summary>
        /// Only the cancel, save and uncheck commands are created here; the other command
        /// properties remain null unless assigned through their public setters.
        /// </summary>
        public PowerPointQuickKeySettingsViewModel(QuickKeyViewModel selectedQuickKey, IOfficeToolsManagerAdapter adapter)
        {
            Adapter = adapter;
            _selectedQuickKeyViewModel = selectedQuickKey;

            string format = Adapter.GetFormatCycleByCommandName(selectedQuickKey.CommandName);
            FormatCycle formatCycleModel = JsonConvert.DeserializeObject<FormatCycle>(format);
            QuickKeyFormatCycleSettings = formatCycleModel.FormatCycleSteps;

            CancelCycleSettingsCommand = new RelayCommand<Visual>(CancelCycleSettings);
            SaveCycleSettingsCommand = new RelayCommand<Visual>(SaveCycleSettings);
            StepUnCheckCommand = new RelayCommand<object>(StepUnCheck);

        }


        /// <summary>
        /// select all if we have to select all 
        /// </summary>
        public bool SelectAll
        {
            // True when every step is enabled, and also when the list is empty.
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
                // Writes the value to each step in turn.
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
                // False for an empty list; true once any step is enabled.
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
        private bool _hasError;

        /// <summary>
        /// true if any enabled step has errors
        /// </summary>
        public bool HasError
        {

            get
            {
                // Reset on each read, and only steps that are both enabled and in error count.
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

        private void CancelCycleSettings(Visual wpfControl)
        {
            CloseSettingsForm(wpfControl);
        }

        /// <summary>
        /// Closes only through the form hosting wpfControl, with no navigator path; if no host is
        /// found, nothing is closed.
        /// </summary>
        private void CloseSettingsForm(Visual wpfControl)
        {
            BaseOfficeWinHost wwpfEmbadded = UIHelper.GetParentHostForm(wpfControl);
            wwpfEmbadded?.Close();
        }

        public virtual void SaveCycleSettings(Visual wpfControl)
        {
            List<FormatCycleStep> localSteps = GetCycleSettings();
            // An empty list, meaning there are no steps, skips the write; the form closes either
            // way.
            if (localSteps != null && localSteps.Count > 0)
            {
                Adapter.UpdateFormatCycleByCommandName(_selectedQuickKeyViewModel.CommandName, JsonUtilities.ToJson(localSteps, true));
            }
            CloseSettingsForm(wpfControl);
        }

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

                // Same rule as the spreadsheet editor. With the text property selected and custom
                // text present, only the text change is stored; otherwise the selected value is
                // stored, followed by any custom text.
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
                // Builds a new step rather than copying the loaded one. Its name is capIqString
                // followed by SelectedStep (a SelectedStep of Bold gives the prefix then Bold),
                // its enabled flag comes from the step's IsEnabled, and the fourth argument is
                // always false.
                FormatCycleStep cycleStepForCycle = new FormatCycleStep(capIqString + cycleStep.SelectedStep, formatChangesList, cycleStep.IsEnabled, false);
                listOfFormatCycleStep.Add(cycleStepForCycle);
            }

            return listOfFormatCycleStep;
        }

        /// <summary>
        /// IsEnabled changes refresh all three aggregates; HasErrors changes refresh only HasError.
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
        /// Clears the custom text and the error state, as in the spreadsheet version.
        /// </summary>
        private void StepUnCheck(object modelData)
        {
            (modelData as CycleSettingStepViewModel).CustomInputValue = string.Empty;
            (modelData as CycleSettingStepViewModel).SetError(false);
        }
    }
}
