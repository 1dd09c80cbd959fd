/*
 * Edits the steps of a distribution quick key's format cycle. Each step picks a distribution
 * style, and the three padding styles also take a pixel amount. At construction the stored steps
 * are read from the base class and each becomes a CycleSettingStepViewModel; the padding amount
 * first seen for each padding style is recorded, and that style's option label is rewritten to
 * show it. Commands bound in the view then react to style choice, step checking and typing. Typed
 * padding is kept per style in a side dictionary and is copied onto the steps only when saving,
 * just before the base class saves.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MITEZA.PubSub;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.Localization;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint.Alignment
{
    public class DistributionCycleViewModel : PowerPointQuickKeySettingsViewModel
    {
        private QuickKeyViewModel _selectedQuickKeyData;
        private IOfficeToolsManagerAdapter Adapter;

        /// <summary>
        /// The command id that makes FormatStepProperty read the horizontal property name; any
        /// other id is treated as vertical.
        /// </summary>
        private const int horizontalDistributionCommandId = 97;
        private const string formatStepPropertyHorizontal = "HorizontalDistribution";
        private const string formatStepPropertyVertical = "VerticalDistribution";
        private const string FormatStepValueText = "Padding";
        private const string NarrowPadding = "NarrowPadding";
        private const string StandardPadding = "StandardPadding";
        private const string WidePadding = "WidePadding";
        private const string zero_Value = "0";
        private const string settingsText = "Settings";
        private const string delimiter = " ";
        /// <summary>
        /// Maps each option key to the label shown in each step's style picker; the padding entries
        /// get their label rewritten with the loaded amount.
        /// </summary>
        private Dictionary<string, string> _quickKeyStyles;
        /// <summary>
        /// Maps a padding style to the text typed this session; there is one entry per style, so
        /// two steps using the same style share it.
        /// </summary>
        private Dictionary<string, string> _customPaddingCurrentValue;
        /// <summary>
        /// Maps a padding style to the Padding value read from the first stored step using that
        /// style; later steps with the same style do not replace it.
        /// </summary>
        private Dictionary<string, string> _customPaddingInitialValue;

        /// <summary>
        /// Picks which FormatChange property holds a step's chosen style: command id 97 reads
        /// HorizontalDistribution, and id 98 or any other id reads VerticalDistribution.
        /// </summary>
        private string FormatStepProperty
        {
            get
            {
                if (_selectedQuickKeyData.CommandId == horizontalDistributionCommandId)
                {
                    return formatStepPropertyHorizontal;
                }
                else
                {
                    return formatStepPropertyVertical;
                }
            }
        }

        /// <summary>
        /// Initializes ViewModel of DistributionCycles
        /// </summary>
        /// <param name="selectedQuickKeyViewModel"></param>
        /// <param name="adapter"></param>
        /// <param name="navigator"></param>
        /// <param name="onClose"></param>
        public DistributionCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(selectedQuickKeyViewModel, adapter)
        {
            _selectedQuickKeyData = selectedQuickKeyViewModel;
            Adapter = adapter;
            
            // The same option map is used whether the command is horizontal or vertical.
            _quickKeyStyles = QuickKeyCycleDefaultOptions.HorizontalDistributionStyles;
            
            SettingsModel = new CycleSettingsViewModel();
            SelectionChangedCommand = new RelayCommand<object>(SelectionChanged);
            StepCheckCommand = new RelayCommand<object>(StepCheck);
            SaveCycleSettingsCommand = new RelayCommand<Visual>(SaveCycleSettings);
            CustomInputTextChangedCommand = new RelayCommand<Visual>(CustomInputTextChanged);
            // Runs last, after SettingsModel exists, because loading fills SettingsModel.
            LoadSettingsModelData();
        }

        private void LoadSettingsModelData()
        {
            List<FENDALIO.Interfaces.FormatCycleStep> QuickKeyFormatCycleSettings = base.QuickKeyFormatCycleSettings;

            // The padding dictionaries must be fresh before the loop, because
            // GetCycleSettingsObject adds to _customPaddingInitialValue.
            InitializeCustomPadding();

            ObservableCollection<CycleSettingStepViewModel> cycleSettingSteps = new ObservableCollection<CycleSettingStepViewModel>();
            foreach (FENDALIO.Interfaces.FormatCycleStep style in QuickKeyFormatCycleSettings)
            {
                cycleSettingSteps.Add(GetCycleSettingsObject(style));
            }

            // Runs after every step is built, so all the initial padding amounts are known when
            // the labels are rewritten.
            UpdateQuickKeyStyleWithCustomInput();

            AssignSettingsDataToModel(cycleSettingSteps);
        }

        private void InitializeCustomPadding()
        {
            _customPaddingInitialValue = new Dictionary<string, string>();
            _customPaddingCurrentValue = new Dictionary<string, string>();
        }

        private void UpdateQuickKeyStyleWithCustomInput()
        {
            foreach (var keyValuePair in _customPaddingInitialValue)
            {
                string resultString = string.Empty;
                // Keys missing from the option map are skipped. Only the three padding keys are
                // ever added to _customPaddingInitialValue, so the shown code never reaches the
                // default case.
                if (_quickKeyStyles.TryGetValue(keyValuePair.Key, out resultString))
                {
                    // A stored "0" keeps the plain label. Any other value, for example "12", turns
                    // the NarrowPadding label into the localized narrow text followed by "
                    // (12px)". An empty recorded value is not "0" and gives a label ending in "
                    // (px)".
                    if (keyValuePair.Value != zero_Value)
                    {
                        switch (keyValuePair.Key)
                        {
                            case NarrowPadding:
                                _quickKeyStyles[keyValuePair.Key] = ResourceStrings.PowerPoint_QKSettings_Distribution_NarrowPadding + delimiter + string.Format("({0}px)", keyValuePair.Value);
                                break;
                            case StandardPadding:
                                _quickKeyStyles[keyValuePair.Key] = ResourceStrings.PowerPoint_QKSettings_Distribution_StandardPadding + delimiter + string.Format("({0}px)", keyValuePair.Value);
                                break;
                            case WidePadding:
                                _quickKeyStyles[keyValuePair.Key] = ResourceStrings.PowerPoint_QKSettings_Distribution_WidePadding + delimiter + string.Format("({0}px)", keyValuePair.Value);
                                break;
                            default:
                                throw new ArgumentException(keyValuePair.Key);
                        }
                    }
                }
            }
        }

        private void AssignSettingsDataToModel(ObservableCollection<CycleSettingStepViewModel> cycleSettingSteps)
        {
            SettingsModel.StepOptions = _quickKeyStyles;
            SettingsModel.Name = _selectedQuickKeyData.Caption + delimiter + settingsText;
            SettingsModel.Description = _selectedQuickKeyData.Description;
            SettingsModel.Category = _selectedQuickKeyData.CategoryCaption;
            SettingsModel.StepSelectionHeaderName = ResourceStrings.PowerPoint_QKSettings_Distribution_SelectionHeader;
            SettingsModel.CustomInputHeaderName = ResourceStrings.PowerPoint_QKSettings_Distribution_PaddingHeader;
            SettingsModel.FormatStepProperty = FormatStepProperty;
            SettingsModel.FormatStepValueText = FormatStepValueText;
            SettingsModel.ErrorMessage = ResourceStrings.PowerPoint_QKSettings_Distribution_Padding_ErrorMessage;
            SettingsModel.KeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(_selectedQuickKeyData.KeyCombination.KeyMask, " + ", true, false);
            // OrderBy is stable, so enabled steps move ahead of disabled ones while each group
            // keeps its stored order: disabled A, enabled B, enabled C becomes B, C, A.
            cycleSettingSteps = new ObservableCollection<CycleSettingStepViewModel>(cycleSettingSteps.OrderBy(x => x.IsEnabled ? 0 : 1));
            SettingsModel.CycleSteps = cycleSettingSteps;
        }

        private CycleSettingStepViewModel GetCycleSettingsObject(FENDALIO.Interfaces.FormatCycleStep style)
        {
            CycleSettingStepViewModel model = new CycleSettingStepViewModel(style);
            model.Validator = new PowerPointQuickKeySettingsValidator(_selectedQuickKeyData.CommandId);
            List<FormatChange> formatChanges = style.FormatChanges.FormatChanges;
            FormatChange formatChange = null;
            string customData = string.Empty;

            // The loop does not break, so if several changes carry the same property, the last one
            // wins.
            foreach (FormatChange change in formatChanges)
            {
                if (change.Property == FormatStepProperty)
                {
                    formatChange = change;
                }
                else if (change.Property == FormatStepValueText)
                {
                    customData = change.Value;
                }
            }
            // Without a change for the style property, the step keeps its constructor defaults and
            // gets no PropertyChanged handler; any Padding value found is still applied below.
            if (formatChange != null)
            {
                string selectedStep = formatChange.Value;
                model.IsEnabled = style.Enabled;
                model.SelectedStep = selectedStep;
                model.PropertyChanged += IsEnabled_PropertyChanged;
                model.CustomInputValue = string.Empty;

                if (selectedStep == NarrowPadding || selectedStep == StandardPadding || selectedStep == WidePadding)
                {
                    model.IsCustomInputEnabled = Visibility.Visible;
                    // Only the first step using a padding style records its amount: two
                    // NarrowPadding steps holding 10 and 20 record 10.
                    if (!_customPaddingInitialValue.ContainsKey(selectedStep))
                    {
                        _customPaddingInitialValue.Add(selectedStep, customData);
                    }
                }
                else
                {
                    model.IsCustomInputEnabled = Visibility.Hidden;
                }
            }
            // An empty or whitespace-only Padding value leaves CustomInputValue unchanged.
            if (!string.IsNullOrWhiteSpace(customData))
            {
                model.CustomInputValue = customData;
            }

            return model;
        }

        /// <summary>
        /// Sets pre-defined alignment options for users to select from
        /// </summary>
        /// <param name="modelData"></param>
        private void SelectionChanged(object modelData)
        {
            // The command parameter must be a CycleSettingStepViewModel; any other object makes
            // the as-cast return null, and the next line throws.
            CycleSettingStepViewModel cycleSettingStyle = modelData as CycleSettingStepViewModel;
            string selectedStep = cycleSettingStyle.SelectedStep;

            if (selectedStep == NarrowPadding || selectedStep == StandardPadding || selectedStep == WidePadding)
            {
                cycleSettingStyle.IsCustomInputEnabled = Visibility.Visible;
                // Refills the box from the amount loaded at start, not from text typed earlier
                // this session; a style with no loaded amount starts at "0".
                if (_customPaddingInitialValue.ContainsKey(selectedStep))
                {
                    cycleSettingStyle.CustomInputValue = _customPaddingInitialValue[selectedStep];
                }
                else
                {
                    cycleSettingStyle.CustomInputValue = zero_Value;
                }
            }
            else
            {
                cycleSettingStyle.CustomInputValue = string.Empty;
                cycleSettingStyle.IsCustomInputEnabled = Visibility.Hidden;
                // Clears any validation error left from earlier padding input, since the input is
                // now hidden.
                cycleSettingStyle.SetError(false);
            }
        }
        #region OverridenMethods

        private void StepCheck(object modelData)
        {
            CycleSettingStepViewModel cycleSettingStyle = modelData as CycleSettingStepViewModel;

            if (cycleSettingStyle.SelectedStep == undefinedStepValue)
            {
                // An unset step becomes the option at position 1 in the map's enumeration order;
                // with fewer than two options, ToList()[1] throws ArgumentOutOfRangeException.
                cycleSettingStyle.SelectedStep = _quickKeyStyles.Keys.ToList()[1];
            }

             cycleSettingStyle.IsEnabled = true;
        }

        private void CustomInputTextChanged(Visual wpfControl)
        {
            // The control must be a TextBox whose DataContext is the step. Its text is recorded on
            // every change, keyed by the step's current style.
            string customInputValue = ((TextBox)wpfControl).Text;
            CycleSettingStepViewModel dataContext = ((FrameworkElement)wpfControl).DataContext as CycleSettingStepViewModel;

            // Typing into a second step with the same style overwrites the entry made by the first
            // step.
            if (_customPaddingCurrentValue.ContainsKey(dataContext.SelectedStep))
            {
                _customPaddingCurrentValue[dataContext.SelectedStep] = customInputValue;
            }
            else
            {
                _customPaddingCurrentValue.Add(dataContext.SelectedStep, customInputValue);
            }
        }

        public override void SaveCycleSettings(Visual wpfControl)
        {
            // Copies the last typed text onto every step whose style is a padding style with a
            // recorded entry, so all steps sharing a style get the same value; steps without
            // typing keep their loaded value.
            foreach (CycleSettingStepViewModel step in SettingsModel.CycleSteps)
            {
                string selectedStep = step.SelectedStep;
                if (selectedStep == NarrowPadding || selectedStep == StandardPadding || selectedStep == WidePadding)
                {
                        if (_customPaddingCurrentValue.ContainsKey(selectedStep))
                        {
                            step.CustomInputValue = _customPaddingCurrentValue[selectedStep];
                        }
                }
            }
            // Called after the copy, so the base call sees each step's updated CustomInputValue.
            base.SaveCycleSettings(wpfControl);
        }
        #endregion
    }
}
