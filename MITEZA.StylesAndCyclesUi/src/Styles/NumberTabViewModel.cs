/*
 * Presents the style's number format in two ways: a pick from a standard list through
 * NumberFormatValue, or free text through NumberFormatText, with two flags saying which is active.
 * The list is built by swapping the keys and values of NumberFormatStyles, so membership is tested
 * with ContainsValue. RefreshDerivedProperties, called from the constructor before subscribing,
 * sets the flags from the current format. A ValueChanged handler keeps the remembered standard
 * selection in step with later edits.
 */
namespace MITEZA.StylesAndCyclesUi.Styles
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using FENDALIO.Interfaces;
    using FENDALIO.Settings;

    /// <summary>
    /// A view model for the Number Tab
    /// </summary>
    public class NumberTabViewModel : StyleEditorTabViewModel
    {
        public Dictionary<string, string> NumberFormatList { get; set; }

        /// <summary>
        /// Remembers the last standard-list choice so the dropdown still shows it while free text
        /// is active; it defaults to "General".
        /// </summary>
        private string _selectedStandardNumberFormatValue;

        private bool _isStandardNumberFormatChecked;

        private bool _isApplyNumberFormatChecked;

        public NumberTabViewModel(IStylesAndCyclesAdapter adapter, MITEZA.StylesAndCyclesUi.Shared.EditableStyleViewModel styleVM) : base(adapter, styleVM)
        {
            // ToDictionary throws if two entries of NumberFormatStyles share a value, because
            // those values become keys here.
            NumberFormatList = QuickKeyCycleDefaultOptions.NumberFormatStyles.ToDictionary(style => style.Value, style => style.Key);
            RefreshDerivedProperties();
            StyleViewModel.NumberFormat.ValueChanged += NumberFormat_DisplayValueChanged;
        }

        public override void RefreshDerivedProperties()
        {
            base.RefreshDerivedProperties();
            // Seeds "General" only when nothing has been chosen yet, so a refresh keeps an
            // existing choice.
            if (string.IsNullOrEmpty(_selectedStandardNumberFormatValue))
            {
                _selectedStandardNumberFormatValue = "General";
                OnPropertyChanged(nameof(this.NumberFormatValue));
            }

            var numberFormat = StyleViewModel.NumberFormat;
            // When the format is not enabled, both flags keep their previous values.
            if (numberFormat.Enabled)
            {
                // Both backing fields are cleared directly before one setter turns its flag on, so
                // exactly one mode is active afterwards. A value found in the list selects
                // standard mode; anything else selects free-text mode, which also turns on
                // validation.
                _isApplyNumberFormatChecked = false;
                _isStandardNumberFormatChecked = false;
                if (NumberFormatList.ContainsValue(numberFormat.Value))
                {
                    _selectedStandardNumberFormatValue = numberFormat.Value;
                    OnPropertyChanged(nameof(this.NumberFormatValue));
                    IsStandardNumberFormatChecked = true;
                }
                else
                {
                    IsApplyNumberFormatChecked = true;
                }
            }
        }

        /// <summary>
        /// Only values found in the list update the remembered choice; a custom string leaves it
        /// unchanged. NumberFormatText is re-raised in both cases.
        /// </summary>
        private void NumberFormat_DisplayValueChanged(object sender, PropertyChangedEventArgs e)
        {
            var numberFormat = StyleViewModel.NumberFormat.Value;
            if (NumberFormatList.ContainsValue(numberFormat))
            {
                _selectedStandardNumberFormatValue = numberFormat;
                OnPropertyChanged(nameof(this.NumberFormatValue));
            }

            OnPropertyChanged(nameof(this.NumberFormatText));
        }

        public string NumberFormatValue
        {
            get
            {
                return _selectedStandardNumberFormatValue;
            }
            set
            {
                // Setting standard mode first means an empty format is filled with the remembered
                // choice before the new value overwrites it.
                IsStandardNumberFormatChecked = true;
                StyleViewModel.NumberFormat.Value = value;
            }
        }

        public bool IsStandardNumberFormatChecked
        {
            get
            {
                return _isStandardNumberFormatChecked;
            }
            // Does not clear IsApplyNumberFormatChecked; the two flags are made exclusive only in
            // RefreshDerivedProperties.
            set
            {
                _isStandardNumberFormatChecked = value;
                if (value && string.IsNullOrEmpty(StyleViewModel.NumberFormat.Value))
                {
                    StyleViewModel.NumberFormat.Value = NumberFormatValue;
                }

                OnPropertyChanged(nameof(this.IsStandardNumberFormatChecked));
            }
        }

        public bool IsApplyNumberFormatChecked
        {
            get
            {
                return _isApplyNumberFormatChecked;
            }
            set
            {
                // Validation of the format follows this flag: on for free text and off otherwise.
                StyleViewModel.NumberFormat.ValidationEnabled = value;
                _isApplyNumberFormatChecked = value;
                OnPropertyChanged(nameof(this.IsApplyNumberFormatChecked));
            }
        }

        public string NumberFormatText
        {
            get
            {
                return StyleViewModel.NumberFormat.Value;
            }
            set
            {
                // Switches to free-text mode, which also enables validation, before the text is
                // stored.
                IsApplyNumberFormatChecked = true;
                StyleViewModel.NumberFormat.Value = value;
            }
        }
    }
}
