/*
 * Edits the padding cycle for the PowerPoint resize-and-distribute quick keys, which come in a
 * vertical and a horizontal variant. The view creates the view model and sets it as its
 * DataContext. The view model turns each inherited format cycle step into a
 * CycleSettingStepViewModel row, reading the step's first format change as a style name and a
 * padding value. GetCycleSettings writes the rows back into those same steps, matching each step's
 * Name to a row's SelectedStep. Disposing the view disposes the view model, which unhooks the row
 * handlers and empties the rows.
 */
using System.Windows;
using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Markup;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Core;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.PowerPoint.ResizeAndDistribute
{
    public partial class ResizeAndDistributeCycleView : BaseOfficeWPFHost, IDisposable
    {
        private ResizeAndDistributeCycleViewModel _viewModel;
        private double _formWidth = 500.0;
        private double _formHeight = 550.0;

        public ResizeAndDistributeCycleView(QuickKeyViewModel resizeAndDistributeQuickKey, FENDALIO.Interfaces.IOfficeToolsManagerAdapter adapter, MITEZA.PubSub.PubSubManager navigator, MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel.CloseDelegate onClose)
            : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            this.InitializeComponent();

            this.FormSize = new Size(_formWidth, _formHeight);

            _viewModel = new ResizeAndDistributeCycleViewModel(resizeAndDistributeQuickKey, adapter, navigator, onClose);
            this.DataContext = _viewModel;
        }

        public override void Dispose()
        {
            if (_viewModel != null)
            {
                _viewModel.Dispose();
            }
        }
    }

    public class ResizeAndDistributeCycleViewModel : PowerPointQuickKeySettingsViewModel, IDisposable
    {
        /// <summary>
        /// Command id of the vertical variant. Any other command id is treated as horizontal in
        /// titles, style lookups and no-padding checks.
        /// </summary>
        private const int VerticalResizeAndDistributeCommandId = 132;

        private QuickKeyViewModel _resizeAndDistributeQuickKey;

        /// <summary>
        /// The parameterless constructor fills in fixed vertical texts and a new quick key carrying
        /// the vertical command id, then builds rows from the inherited cycle steps.
        /// </summary>
        public ResizeAndDistributeCycleViewModel()
        {
            SettingsModel = new CycleSettingsViewModel();
            SettingsModel.Name = ResourceStrings.PPT_QKSettings_VerticalResizeAndDistribute_Title;
            SettingsModel.Description = ResourceStrings.PPT_OfficeToolsManager_VerticalResizeAndDistributeDesc;
            SettingsModel.Category = "Layout";
            SettingsModel.KeyMask = "CTRL + ALT + SHIT + Z"; ;
            SettingsModel.StepSelectionHeaderName = ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_TypeHeader;
            SettingsModel.CustomInputHeaderName = ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_PaddingHeader;
            _resizeAndDistributeQuickKey = new QuickKeyViewModel();
            _resizeAndDistributeQuickKey.CommandId = VerticalResizeAndDistributeCommandId;

            SettingsModel.CycleSteps = InitializeCycleSteps();
        }

        /// <summary>
        /// Only the quick key and the adapter go to the base. The quick key is kept so that its
        /// command id can choose between the vertical and horizontal variants.
        /// </summary>
        public ResizeAndDistributeCycleViewModel(QuickKeyViewModel resizeAndDistributeQuickKey, FENDALIO.Interfaces.IOfficeToolsManagerAdapter adapter, MITEZA.PubSub.PubSubManager navigator, MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel.CloseDelegate onClose)
            : base(resizeAndDistributeQuickKey, adapter)
        {
            _resizeAndDistributeQuickKey = resizeAndDistributeQuickKey;
            InitializeSettingsModel();
        }

        /// <summary>
        /// The title depends on the command id. The description and category come from the quick
        /// key, and the key mask is formatted with " + " between the keys.
        /// </summary>
        private void InitializeSettingsModel()
        {
            SettingsModel = new CycleSettingsViewModel();
            if(_resizeAndDistributeQuickKey.CommandId == VerticalResizeAndDistributeCommandId)
            {
                SettingsModel.Name = ResourceStrings.PPT_QKSettings_VerticalResizeAndDistribute_Title;
            }
            else
            {
                SettingsModel.Name = ResourceStrings.PPT_QKSettings_HorizontalResizeAndDistribute_Title;
            }
            
            SettingsModel.Description = _resizeAndDistributeQuickKey.Description;
            SettingsModel.Category = _resizeAndDistributeQuickKey.CategoryCaption;
            SettingsModel.KeyMask = MITEZA.Settings.QuickKeySettings.QuickKeyManager.GetParsedAndFormattedKeyCombination(_resizeAndDistributeQuickKey.KeyCombination.KeyMask, " + ", true, false);
            SettingsModel.StepSelectionHeaderName = ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_TypeHeader;
            SettingsModel.CustomInputHeaderName = ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_PaddingHeader;
            SettingsModel.ErrorMessage = ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_PaddingErrorMessage;
            
            SettingsModel.CycleSteps = InitializeCycleSteps();

        }

        private System.Collections.ObjectModel.ObservableCollection<Excel.Shared.ViewModels.CycleSettingStepViewModel> InitializeCycleSteps()
        {
            var cycleSteps = new System.Collections.ObjectModel.ObservableCollection<CycleSettingStepViewModel>();
            foreach (var step in QuickKeyFormatCycleSettings)
            {
                CycleSettingStepViewModel stepVM = new CycleSettingStepViewModel(step);
                // Each row gets its own validator, keyed by the quick key's command id.
                stepVM.Validator = new QuickKeySettings.PowerPointQuickKeySettingsValidator(_resizeAndDistributeQuickKey.CommandId);
                // IsEnabled writes through to step.Enabled, so this assignment keeps the same
                // value and only raises the change notification.
                stepVM.IsEnabled = step.Enabled;
                // Subscribed once per row and removed again in Dispose.
                stepVM.PropertyChanged += IsEnabled_PropertyChanged;

                // Only the first format change is read, so every step must carry at least one. Its
                // Property names the style, and its Value holds the padding text.
                FENDALIO.Interfaces.FormatChange formatChange = step.FormatChanges.FormatChanges[0];
                stepVM.SelectedStep = formatChange.Property;
                stepVM.CustomInputValue = formatChange.Value;
                // The input box is shown by default and hidden only for the no-padding style of
                // the matching orientation.
                stepVM.IsCustomInputEnabled = System.Windows.Visibility.Visible;

                if(_resizeAndDistributeQuickKey.CommandId == VerticalResizeAndDistributeCommandId)
                {
                    // The style name must be a key of the orientation's style map, or the indexer
                    // throws KeyNotFoundException. For example, under the vertical id, a step
                    // whose Property equals the text of the VerticalResizeAndDistributeNoPadding
                    // name gets its preview text and a hidden input box.
                    stepVM.TextPreview = QuickKeyCycleDefaultOptions.VerticalResizeAndDistributionStyles[stepVM.SelectedStep];
                    if (stepVM.SelectedStep == nameof(FENDALIO.Interfaces.Utilities.Constants.QuickKeySettingStyles.VerticalResizeAndDistributeNoPadding))
                    {
                        stepVM.IsCustomInputEnabled = System.Windows.Visibility.Hidden;
                    }
                }
                else
                {
                    stepVM.TextPreview = QuickKeyCycleDefaultOptions.HorizontalResizeAndDistributionStyles[stepVM.SelectedStep];
                    if (stepVM.SelectedStep == nameof(FENDALIO.Interfaces.Utilities.Constants.QuickKeySettingStyles.HorizontalResizeAndDistributeNoPadding))
                    {
                        stepVM.IsCustomInputEnabled = System.Windows.Visibility.Hidden;
                    }
                }
                
                cycleSteps.Add(stepVM);
            }

            return cycleSteps;
        }

        /// <summary>
        /// Copies the edited rows back into the inherited cycle steps in place and returns that
        /// same list.
        /// </summary>
        public override System.Collections.Generic.List<FENDALIO.Interfaces.FormatCycleStep> GetCycleSettings()
        {
            Dictionary<string, CycleSettingStepViewModel> stepOptionLookup = new Dictionary<string, CycleSettingStepViewModel>();

            foreach (CycleSettingStepViewModel step in SettingsModel.CycleSteps)
            {
                // Dictionary.Add throws ArgumentException if two rows share a SelectedStep, so
                // style names must be distinct across rows.
                stepOptionLookup.Add(step.SelectedStep, step);
            }

            foreach (FENDALIO.Interfaces.FormatCycleStep step in QuickKeyFormatCycleSettings)
            {
                string stepName = step.Name;
                CycleSettingStepViewModel stepVM;
                // Steps whose Name matches no row's SelectedStep are returned unchanged.
                if (stepOptionLookup.TryGetValue(stepName, out stepVM))
                {
                    FENDALIO.Interfaces.FormatChange formatChange;
                    if (stepVM.IsEnabled)
                    {
                        formatChange = new FENDALIO.Interfaces.FormatChange(stepName, stepVM.CustomInputValue);
                    }
                    else
                    {
                        // A disabled step is saved with the value "0" whatever its input box
                        // holds; a disabled row showing 12 still stores "0".
                        string stepValue = "0";
                        formatChange = new FENDALIO.Interfaces.FormatChange(stepName, stepValue);
                    }

                    step.Enabled = stepVM.IsEnabled;
                    var formatChangeItems = new System.Collections.Generic.List<FENDALIO.Interfaces.FormatChange>();
                    formatChangeItems.Add(formatChange);

                    // Replaces the whole format-change list, so any format changes beyond the
                    // first are dropped.
                    step.FormatChanges.FormatChanges = formatChangeItems;
                }
            }

            return QuickKeyFormatCycleSettings;
        }

        /// <summary>
        /// Unhooks every row's handler before clearing the collection, so no row keeps a delegate
        /// reference back to this view model.
        /// </summary>
        public void Dispose()
        {
            foreach (CycleSettingStepViewModel step in SettingsModel.CycleSteps)
            {
                step.PropertyChanged -= IsEnabled_PropertyChanged;
            }
            SettingsModel.CycleSteps.Clear();
        }
    }
}
