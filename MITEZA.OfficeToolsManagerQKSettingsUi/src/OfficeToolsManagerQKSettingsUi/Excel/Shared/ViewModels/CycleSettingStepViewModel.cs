/*
 * Wraps one format cycle step for editing as a list row. IsEnabled reads and writes the wrapped
 * step's Enabled flag directly. The selected step, custom input text and input visibility live
 * only in this object until a caller copies them back. Each notifying setter raises its change
 * event on every assignment, even when the value is unchanged.
 */
using System.Windows;
using MITEZA.OfficeUi;
using MITEZA.Settings;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels
{
    public class CycleSettingStepViewModel : BaseViewModel
    {
        private string _selectedStep;
        private string _customInputValue;
        private Visibility _isCustomInputEnabled;

        public CycleSettingStepViewModel(FENDALIO.Interfaces.FormatCycleStep model)
        {
            this.Model = model;
        }

        public FENDALIO.Interfaces.FormatCycleStep Model { get; private set; }

        public string SelectedStep
        {
            get
            {
                return _selectedStep;
            }
            set
            {
                if (_selectedStep != value)
                {
                    _selectedStep = value;
                }
                OnPropertyChanged("SelectedStep");
            }
        }

        public bool IsEnabled
        {
            get
            {
                return Model.Enabled;
            }
            set
            {
                if (Model.Enabled != value)
                {
                    Model.Enabled = value;
                }
                OnPropertyChanged("IsEnabled");
            }
        }

        public string CustomInputValue
        {
            get
            {
                return _customInputValue;
            }
            set
            {
                if (_customInputValue != value)
                {
                    _customInputValue = value;
                }
                OnPropertyChanged("CustomInputValue");
            }
        }
        /// <summary>
        /// Despite its name, this holds a Visibility value, so a binding can show or hide the
        /// custom input box directly.
        /// </summary>
        public Visibility IsCustomInputEnabled
        {
            get
            {
                return _isCustomInputEnabled;
            }
            set
            {
                if (_isCustomInputEnabled != value)
                {
                    _isCustomInputEnabled = value;
                }
                OnPropertyChanged("IsCustomInputEnabled");
            }
        }


        /// <summary>
        /// Plain auto-properties: changing them raises no change notification.
        /// </summary>
        public string CellType { get; set; }
        public string TextPreview { get; set; }


        /// <summary>
        /// Lets an outside caller set the inherited HasErrors flag directly.
        /// </summary>
        public void SetError(bool errorState)
        {
            this.HasErrors = errorState;
        }
    }
}
