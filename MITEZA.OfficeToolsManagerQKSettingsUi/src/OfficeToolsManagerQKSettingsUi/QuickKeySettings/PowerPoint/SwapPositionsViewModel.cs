/*
 * Lets the user choose how positions are swapped: by top-left corner, or horizontally and
 * vertically. The choice is exposed as two bound flags backed by one string, whenSwappingValue.
 * The constructor reads the current mode from the CoreSettings singleton and sets the matching
 * flag, which records that mode in the string. Save writes the string back to CoreSettings and
 * closes the hosting form, while cancel only closes it. The shared CycleSettingsViewModel supplies
 * the title, description, category and formatted key combination.
 */
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using static MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.Localization;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint
{
    /// <summary>
    /// ViewModel for PowerPoint Swap Positions screen
    /// </summary>
    class SwapPositionsViewModel : BaseViewModel
    {
        private QuickKeyViewModel _selectedQuickKeyData;
        public CycleSettingsViewModel SettingsModel { get; set; }
        /// <summary>
        /// The enum name of the chosen mode. It changes only when one of the two flags is set to
        /// true, and it is what SaveCycleSettings stores.
        /// </summary>
        private string whenSwappingValue;
        IOfficeToolsManagerAdapter Adapter;
        private Dictionary<string, string> _quickKeyStyles;

        private bool _isSwapPositionUseTopLeftChecked;
        private bool _isSwapPositionUseHorizontalVerticalChecked;

        /// <summary>
        /// Initializes Swap Positions screen
        /// </summary>
        /// <param name="selectedQuickKeyViewModel"></param>
        /// <param name="adapter"></param>
        /// <param name="navigator"></param>
        /// <param name="onClose"></param>
        /// 
        public SwapPositionsViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            _selectedQuickKeyData = selectedQuickKeyViewModel;
            Adapter = adapter;            
            SettingsModel = new CycleSettingsViewModel();

            AssignDefaultValueToSwappingPositions();
            AssignSettingsDataToModel();

            CancelCycleSettingsCommand = new RelayCommand<Visual>(CancelCycleSettings);
            SaveCycleSettingsCommand = new RelayCommand<Visual>(SaveCycleSettings);
        }

        private void AssignDefaultValueToSwappingPositions()
        {
            // Compares the stored setting with the name "UseTopLeft". Any other value, including
            // null, selects the horizontal and vertical mode.
            if (CoreSettings.Instance.GetDefaultSwapPositions == SwapPositions.UseTopLeft.ToString())
            {
                IsSwapPositionUseTopLeftChecked = true;
            }
            else
            {
                IsSwapPositionUseHorizontalVerticalChecked = true;
            }

        }

        private void AssignSettingsDataToModel()
        {
            // Writes the backing field directly, so no change notification is raised and
            // whenSwappingValue keeps the mode set by AssignDefaultValueToSwappingPositions.
            _isSwapPositionUseTopLeftChecked = true;
            SettingsModel.StepOptions = _quickKeyStyles;
            SettingsModel.Name = ResourceStrings.PowerPoint_QKSettings_SwapPositions_Title;
            SettingsModel.Description = _selectedQuickKeyData.Description;
            SettingsModel.Category = _selectedQuickKeyData.CategoryCaption;
            SettingsModel.KeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(_selectedQuickKeyData.KeyCombination.KeyMask, " + ", true, false);
        }
        public bool IsSwapPositionUseTopLeftChecked
        {
            get
            { return _isSwapPositionUseTopLeftChecked; }
            set
            {
                _isSwapPositionUseTopLeftChecked = value;
                // Only a true assignment records a mode; setting false leaves whenSwappingValue at
                // the last mode chosen.
                if (value == true)
                {
                    whenSwappingValue = SwapPositions.UseTopLeft.ToString();
                }
                OnPropertyChanged(nameof(IsSwapPositionUseTopLeftChecked));
            }
        }

        public bool IsSwapPositionUseHorizontalVerticalChecked
        {
            get
            { return _isSwapPositionUseHorizontalVerticalChecked; }
            set
            {
                _isSwapPositionUseHorizontalVerticalChecked = value;
                if (value == true)
                {
                    whenSwappingValue = SwapPositions.UseHorizontalVertical.ToString();
                }
                OnPropertyChanged(nameof(IsSwapPositionUseHorizontalVerticalChecked));
            }

        }

        public ICommand CancelCycleSettingsCommand { get; set; }
        public ICommand SaveCycleSettingsCommand { get; set; }       

        private void CancelCycleSettings(Visual wpfControl)
        {
            CloseSettingsForm(wpfControl);
        }

        private void CloseSettingsForm(Visual wpfControl)
        {
            BaseOfficeWinHost parentForm = UIHelper.GetParentHostForm(wpfControl);
            parentForm?.Close();
        }

        /// <summary>
        /// Saves Swap Positions setting to Core from view
        /// </summary>
        /// <param name="wpfControl"></param>
        public virtual void SaveCycleSettings(Visual wpfControl)
        {
            // Because the constructor always sets one flag to true, whenSwappingValue holds one of
            // the two enum names by the time this runs.
            CoreSettings.Instance.GetDefaultSwapPositions = whenSwappingValue;
            CloseSettingsForm(wpfControl);
        }
    }
}
