using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Validation;
using MITEZA.StylesAndCyclesUi.Styles.Validators;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Viewmodel for Number tab to hold all Model Objects.
    /// </summary>
    public class NumberViewModel : BaseViewModel
    {
        #region ModelObjects

        /// <summary>
        /// Gets or Sets Model Object for Standard Number Format option
        /// </summary>
        public StyleSettingViewModel NumberFormat { get; set; }

        /// <summary>
        /// Collection of Standard Number Format Key & Value Pairs
        /// </summary>
        public Dictionary<string, string> NumberFormatList { get; set; }

        #endregion
        private IStylesAndCyclesAdapter _adapter;
        private bool _supresspropertyChanged = false;
        private bool _isStandardNumberFormatChecked;
        private bool _isApplyNumberFormatChecked;
        private bool _isNoneChecked;
        private bool _isNoteVisible;
        private bool _validationEnabled;

        /// <summary>
        /// Constructor of NumberViewModel
        /// </summary>
        /// <param name="adapter">Adapter</param>
        /// <param name="formatChangesList">List of Format Changes</param>
        public NumberViewModel(IStylesAndCyclesAdapter adapter, List<FormatChange> formatChangesList = null)
        {
            _adapter = adapter;
            // Keys and values are swapped, so the dictionary's values are the ones compared
            // against saved format strings.
            NumberFormatList = QuickKeyCycleDefaultOptions.NumberFormatStyles.ToDictionary(style => style.Value, style => style.Key);
            Validator = new NumberTabValidator(adapter);

            InitializeStyleSettingModelObjects();

            // "None" is the starting choice, which also unchecks the NumberFormat model.
            IsNoneChecked = true;           
            IsNoteVisible = false;

            if (formatChangesList!=null)
            {
               InitializeStyleSettingModelObjectsWithFormatChangesList(formatChangesList);
            }
        }

        /// <summary>
        /// Creates StyleSetting ModelObject for Number Tab
        /// </summary>
        private void InitializeStyleSettingModelObjects()
        {            
            // The first key of the swapped dictionary gives the starting format; this throws if
            // NumberFormatStyles is empty.
            NumberFormat = new StyleSettingViewModel("NumberFormat", NumberFormatList[NumberFormatList.Keys.FirstOrDefault()], _adapter);
        }

        /// <summary>
        /// Populates StyleSetting Viewmodel with values from Format changes provided for Number Tab
        /// </summary>
        public void InitializeStyleSettingModelObjectsWithFormatChangesList(List<FormatChange> formatChangesList)
        {
            if (formatChangesList != null && formatChangesList.Count > 0)
            {
                // The note is shown whenever saved changes are loaded, whether or not they contain
                // a number format.
                IsNoteVisible = true;

                foreach (FormatChange utilChange in formatChangesList)
                {
                    switch (utilChange.Property)
                    {
                        case "NumberFormat":
                            // A disabled change leaves "None" selected and keeps the default
                            // format value.
                            IsNoneChecked = !utilChange.Enabled;
                            if (!IsNoneChecked)
                            {
                                // A known format selects the standard option; any other string is
                                // taken as a custom format and selects "Apply number format".
                                if (NumberFormatList.ContainsValue(utilChange.Value))
                                    SelectedNumberFormat = utilChange.Value;
                                else
                                    NumberFormatText = utilChange.Value;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets selected Standard Number Format of a StyleSetting model
        /// </summary>
        public string SelectedNumberFormat
        {
            get
            {                
                return NumberFormat.Value;
            }
            set
            {                
                NumberFormat.Value = value;
                IsStandardNumberFormatChecked = true;
                // Copying the selection into the text must not switch the option to "Apply number
                // format", so that side effect is turned off around the assignment.
                _supresspropertyChanged = true; //To supress the IsApplyNumberFormatChecked when card text is changed from Cardstandard                
                NumberFormatText = SelectedNumberFormat;
                _supresspropertyChanged = false;
                OnPropertyChanged("SelectedNumberFormat");
            }
        }

        /// <summary>
        /// Gets or sets IsStandardNumberFormat option of a StyleSetting model
        /// </summary>
        public Boolean IsStandardNumberFormatChecked
        {
            get
            {                
                return _isStandardNumberFormatChecked;
            }
            set
            {
                _isStandardNumberFormatChecked = value;
                // Setting false never clears NumberFormat.IsChecked; only IsNoneChecked does that.
                if (value)
                {                  
                    NumberFormat.IsChecked = value;
                }
                OnPropertyChanged("IsStandardNumberFormatChecked");
            }
        }

        /// <summary>
        /// Gets or sets Apply Number format option of a Stylesetting Model
        /// </summary>
        public Boolean IsApplyNumberFormatChecked
        {
            get
            {                
                return _isApplyNumberFormatChecked;
            }
            set
            {
                _isApplyNumberFormatChecked = value;
                if (value)
                {                
                    NumberFormat.IsChecked = value;
                }

                // Validation is turned on even when this option is set to false, and nothing here
                // turns it back off.
                ValidationEnabled = true;
                OnPropertyChanged("IsApplyNumberFormatChecked");
            }
        }

        /// <summary>
        /// Gets or sets whether None option of a StyleSetting Model is checked
        /// </summary>
        public Boolean IsNoneChecked
        {
            get
            {                
                return _isNoneChecked;
            }
            set
            {
                // Only true changes the model; setting false leaves NumberFormat.IsChecked to the
                // other options.
                if (value)
                {                  
                    NumberFormat.IsChecked = false;
                }
                _isNoneChecked = value;
                OnPropertyChanged("IsNoneChecked");
            }
        }
                
        /// <summary>
        /// Gets or sets NumberFormat Text
        /// </summary>
        public string NumberFormatText
        {
            get
            {                
                return NumberFormat.Value;
            }
            set
            {                
                NumberFormat.Value = value;                
                // Typing a format selects "Apply number format" unless the text was set through
                // SelectedNumberFormat.
                if (!_supresspropertyChanged)
                    IsApplyNumberFormatChecked = true; 
                OnPropertyChanged("NumberFormatText");
            }
        }

        /// <summary>
        /// Gets or sets whether Edit Message is visible 
        /// </summary>
        public bool IsNoteVisible
        {
            get
            {
                return _isNoteVisible;
            }
            set
            {
                if (_isNoteVisible != value)
                {
                    _isNoteVisible = value;
                    OnPropertyChanged("IsNoteVisible");
                }
            }
        }



        public bool ValidationEnabled
        {
            get
            {
                return _validationEnabled;
            }
            set
            {
                if (_validationEnabled != value)
                {
                    _validationEnabled = value;
                    OnPropertyChanged("ValidationEnabled");
                }
            }
        }

    }
}
