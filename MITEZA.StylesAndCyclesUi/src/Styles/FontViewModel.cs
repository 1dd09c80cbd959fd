using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using System.Windows.Media;
using System.Collections.ObjectModel;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Utilities;
using MITEZA.OfficeUi.Validation;
using MITEZA.StylesAndCyclesUi.Styles.Validators;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Utilities;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Vieowmodel of FontStyle tab to hold all Model Objects.
    /// </summary>
    public class FontViewModel : BaseViewModel
    {        
        #region Collections
        /// <summary>
        /// Collection of FontList from the adapter
        /// </summary>
        public List<string> FontList { get; set; }

        /// <summary>
        /// Collection of Font Style Key & Value Pairs  ex: Key = Regular, Value=Regular
        /// </summary>
        public Dictionary<string,string> FontStyleList { get; set; }

        /// <summary>
        /// Collection of SizeList for Font Style.
        /// </summary>
        public List<string> SizeList { get; set; }

        /// <summary>
        /// Collection of Underline Type Key & Value Pairs  ex: Key = None, Value=None
        /// </summary>
        public Dictionary<string, string> UnderLineList { get; set; }

        /// <summary>
        /// Collection of Theme Colors
        /// </summary>
        private ObservableCollection<ColorItem> themeColors = new ObservableCollection<ColorItem>();
        #endregion

        #region ModelObjects

        /// <summary>
        /// Gets or Sets Model Object for Font Name option
        /// </summary>
        public StyleSettingViewModel Font { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Font Style option
        /// </summary>
        public StyleSettingViewModel FontStyle { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Font Size option
        /// </summary>
        public StyleSettingViewModel Size { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Underline option
        /// </summary>
        public StyleSettingViewModel Underline { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Strikethrough option
        /// </summary>
        public StyleSettingViewModel Strikethrough { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Superscript option
        /// </summary>
        public StyleSettingViewModel Superscript { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Subscript option
        /// </summary>
        public StyleSettingViewModel Subscript { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for FontColor option
        /// </summary>
        public StyleSettingViewModel FontColor { get; set; }

        /// <summary>
        /// Gets or Sets Model Object for Fill Color option
        /// </summary>
        public StyleSettingViewModel FillColor { get; set; }
        #endregion

        private IStylesAndCyclesAdapter _adapter;
        private bool _normalFont;
        private bool _validationEnabled;

        /// <summary>
        /// Constructor of FontViewModel.
        /// </summary>
        /// <param name="adapter">IStyleAndCyclesAdapter</param>
        /// <param name="formatChangesList">list of Formatchanges</param>
        public FontViewModel(IStylesAndCyclesAdapter adapter, List<FormatChange> formatChangesList = null)
        {                        
            _adapter = adapter;
            Validator = new FontTabValidator(_adapter);

            // The font and size lists are read before InitializeStyleSettingModelObjects, which
            // falls back to their first entry when the adapter gives no default.
            FontList = _adapter.GetNativeFontNames();            
            FontStyleList = QuickKeyCycleDefaultOptions.FontStyles;
            UnderLineList = QuickKeyCycleDefaultOptions.UnderlineStyles;
            SizeList = _adapter.GetFontSizeList();

            // The theme colours come back from the adapter as a JSON string and are parsed into
            // ColorItem objects.
            ThemeColors = new ObservableCollection<ColorItem>(JsonUtilities.ParseJson<List<ColorItem>>(_adapter.GetCachedOTMAdapter().GetThemeColors()));
            //Creates StyleSetting Model objects
            InitializeStyleSettingModelObjects();

            // Defaults are always built first so that a partial format change list still leaves
            // every option with a value.
            if (formatChangesList != null)
            {
                InitializeStyleSettingModelObjectsWithFormatChangesList(formatChangesList);
            }
        }

        /// <summary>
        /// Creates Default StyleSetting Viewmodel Objects for Font Style Tab.
        /// </summary>
        private void InitializeStyleSettingModelObjects()
        {            
            // An empty default font falls back to the first installed font; if that list is also
            // empty the value is null.
            Font = new StyleSettingViewModel("FontName", _adapter.GetDefaultFont() != string.Empty ? _adapter.GetDefaultFont() : FontList.FirstOrDefault(), _adapter);
            // For font style the Property holds the selected style name and the Value stays
            // "true"; FontStyleSelectedItem reads and writes Property, not Value.
            FontStyle = new StyleSettingViewModel("Regular", "true", _adapter);
            // The default size is turned into a string before the empty check, so the SizeList
            // fallback applies only when that conversion gives an empty string.
            Size = new StyleSettingViewModel("FontSize", _adapter.GetDefaultFontSize().ToString() != string.Empty ? _adapter.GetDefaultFontSize().ToString() : SizeList.FirstOrDefault(), _adapter);
            Underline = new StyleSettingViewModel("Underline", "None", _adapter);
            FontColor = new StyleSettingViewModel("FontColor", "#000000", _adapter);
            FillColor = new StyleSettingViewModel("FillColor", "#FFFFFF", _adapter);
            // These effect values are kept as "true" or "false" strings because
            // CaptureCellProperties parses them with Boolean.Parse.
            Strikethrough = new StyleSettingViewModel("Strikethrough", "false", _adapter);
            Superscript = new StyleSettingViewModel("Superscript", "false", _adapter);
            Subscript = new StyleSettingViewModel("Subscript", "false", _adapter);
        }

        /// <summary>
        /// Populates StyleSetting ModelObject Collection each of the ModelObject for Font Style Tab with values from format change
        /// </summary>
        public void InitializeStyleSettingModelObjectsWithFormatChangesList(List<FormatChange> formatChangesList)
        {
            if (formatChangesList != null && formatChangesList.Count >0)
            {
                foreach (FormatChange formatchange in formatChangesList)
                {
                    switch (formatchange.Property)
                    {
                        case "FontName":
                            SelectedFontName = formatchange.Value;
                            // Enabled is assigned after the value because every value setter
                            // forces the option to checked.
                            IsFontNameChecked = formatchange.Enabled;
                            break;
                        // The four style cases store the property name itself as the selection, so
                        // a saved change for "Bold" selects Bold whatever its Value is.
                        case "Regular":
                            FontStyleSelectedItem = formatchange.Property;
                            IsFontStyleChecked = formatchange.Enabled;
                            break;
                        case "Bold":
                            FontStyleSelectedItem = formatchange.Property;
                            IsFontStyleChecked = formatchange.Enabled;
                            break;
                        case "Italic":
                            FontStyleSelectedItem = formatchange.Property;
                            IsFontStyleChecked = formatchange.Enabled;
                            break;
                        case "BoldItalic":
                            FontStyleSelectedItem = formatchange.Property;
                            IsFontStyleChecked = formatchange.Enabled;
                            break;
                        case "FontSize":
                            SelectedSize = formatchange.Value;
                            IsSizeChecked = formatchange.Enabled;
                            break;
                        case "Underline":
                            SelectedUnderline = formatchange.Value;
                            IsUnderlineChecked = formatchange.Enabled;
                            break;
                        case "FontColor":
                            Color = formatchange.Value;
                            IsColorChecked = formatchange.Enabled;
                            break;
                        case "FillColor":
                            Fill = formatchange.Value;
                            IsFillChecked = formatchange.Enabled;
                            break;
                        case "Strikethrough":
                            // For the effects only Enabled is read; the checked setter also writes
                            // "True" or "False" into the Value.
                            IsStrikethroughChecked = formatchange.Enabled;
                            break;
                        case "Superscript":
                            IsSuperscriptChecked = formatchange.Enabled;
                            break;
                        case "Subscript":
                            IsSubscriptChecked = formatchange.Enabled;
                            break;
                        default:
                            break;
                    }

                }
            }     
        }

        /// <summary>
        /// Gets or sets ThemeColors collection
        /// </summary>
        public ObservableCollection<ColorItem> ThemeColors
        {
            get { return themeColors; }
            set { themeColors = value; }           
        }

        /// <summary>
        /// Gets or sets Selected Font in Font Name option from Modelobject
        /// </summary>
        public string SelectedFontName
        {
            get
            {                
                return Font.Value;
            }
            set
            {                
                Font.Value = value;
                // Choosing a font turns the option on, so any code that sets it must reset
                // IsFontNameChecked afterwards to keep a disabled state.
                IsFontNameChecked = true;
                OnPropertyChanged("SelectedFontName");                
            }
        }

        /// <summary>
        /// Gets or sets whether Font Name check box is checked.
        /// </summary>
        public Boolean IsFontNameChecked
        {
            get
            {                
                return Font.IsChecked;
            }
            set
            {
                Font.IsChecked = value;
                OnPropertyChanged("IsFontNameChecked");
            }
        }
                
        /// <summary>
        /// Gets or sets selected item from Font Style Option 
        /// </summary>
        public string FontStyleSelectedItem
        {
            get
            {                
                return FontStyle.Property;
            }
            set
            {                 
                FontStyle.Property = value;
                IsFontStyleChecked = true;
                OnPropertyChanged("FontStyleSelectedItem");
            }
        }

        /// <summary>
        /// Gets or sets whether Font Style option is checked
        /// </summary>
        public Boolean IsFontStyleChecked
        {
            get
            {                
                return FontStyle.IsChecked;
            }
            set
            {
                FontStyle.IsChecked = value;
                OnPropertyChanged("IsFontStyleChecked");
            }
        }

       /// <summary>
        /// Gets or sets selected item from Font Size option
        /// </summary>
        public string SelectedSize
        {
            get
            {                
                return Size.Value;
            }
            set
            {                
                Size.Value = value;
                IsSizeChecked = true;
                OnPropertyChanged("SelectedSize");
            }
        }

        /// <summary>
        /// Gets or sets whether Font Size option is checked.
        /// </summary>
        public Boolean IsSizeChecked
        {
            get
            {                
                return Size.IsChecked;
            }
            set
            {
                Size.IsChecked = value;
                OnPropertyChanged("IsSizeChecked");
            }
        }
       
       /// <summary>
       /// Gets or sets selected item from Underline option.
       /// </summary>
        public string SelectedUnderline
        {
            get
            {                
                return Underline.Value;
            }
            set
            {                
                Underline.Value = value;
                IsUnderlineChecked = true;
                OnPropertyChanged("SelectedUnderline");
            }
        }

        /// <summary>
        /// Gets or sets whether Underline option is checked.
        /// </summary>
        public Boolean IsUnderlineChecked
        {
            get
            {                
                return Underline.IsChecked;
            }
            set
            {
                Underline.IsChecked = value;
                OnPropertyChanged("IsUnderlineChecked");
            }
        }
        
        /// <summary>
        /// Gets or sets whether Font Color option is checked.
        /// </summary>
        public Boolean IsColorChecked
        {
            get
            {               
                return FontColor.IsChecked;
            }
            set
            {
                FontColor.IsChecked = value;
                OnPropertyChanged("IsColorChecked");
            }
        }

        /// <summary>
        /// Gets or sets Font Color value.
        /// </summary>
        public string Color
        {
            get
            {                
                return FontColor.Value;
            }
            set
            {
                FontColor.Value = value;
                IsColorChecked = true;
                OnPropertyChanged("Color");
            }
        }        
        
         /// <summary>
         /// Gets or sets whether Fill Color option is checked.
         /// </summary>
        public Boolean IsFillChecked
        {
            get
            {                
                return FillColor.IsChecked;
            }
            set
            {
                FillColor.IsChecked = value;
                OnPropertyChanged("IsFillChecked");
            }
        }

        /// <summary>
        /// Gets or Sets Fill Color value
        /// </summary>
        public string Fill
        {
            get
            {                
                return FillColor.Value;
            }
            set
            {
                FillColor.Value = value;                
                IsFillChecked = true;
                OnPropertyChanged("Fill");
            }
        }

        /// <summary>
        /// to have an option to set Normal font.
        /// </summary>
        public Boolean NormalFont
        {
            get
            {
                return _normalFont;
            }
            set
            {                
                // Only true resets the tab to defaults; setting false merely clears the flag,
                // which the effect setters do whenever an effect is turned on.
                _normalFont = value;
                if(_normalFont)
                { 
                    SetToDefault();
                }
                OnPropertyChanged("NormalFont");
            }

        }

       

        /// <summary>
        /// Property to Enable or Disable Validation (required Validation)
        /// </summary>
        public Boolean ValidationEnabled
        {
            get
            {
                return _validationEnabled;
            }
            set
            {
                // Change notification is raised only on a real change.
                if (_validationEnabled != value)
                {
                    _validationEnabled = value; 
                    OnPropertyChanged("ValidationEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether Strikethrough option is checked
        /// </summary>
        public Boolean IsStrikethroughChecked
        {
            get
            {
                return Strikethrough.IsChecked;
            }
            set
            {                
                Strikethrough.IsChecked = value;
                // The Value mirrors the check so that Boolean.Parse in CaptureCellProperties
                // always sees "True" or "False".
                Strikethrough.Value = value.ToString();
                if (value)
                {
                    NormalFont = false;
                }
                OnPropertyChanged("IsStrikethroughChecked");
            }
        }

        /// <summary>
        /// Gets or sets whether Superscript option is checked
        /// </summary>
        public Boolean IsSuperscriptChecked
        {
            get
            {
                return Superscript.IsChecked;
            }
            set
            {
                Superscript.IsChecked = value;
                Superscript.Value = value.ToString();
                if (value)
                {
                    NormalFont = false;
                }
                // Superscript and subscript exclude each other; the guard on value stops the two
                // setters from calling each other endlessly, since clearing one runs with false.
                if (IsSubscriptChecked && value)
                {
                    IsSubscriptChecked = false;
                }                
                OnPropertyChanged("IsSuperscriptChecked");
            }
        }

        /// <summary>
        /// Gets or sets whether Subscript option is checked
        /// </summary>
        public Boolean IsSubscriptChecked
        {
            get
            {
                return Subscript.IsChecked;
            }
            set
            {
                Subscript.IsChecked = value;
                Subscript.Value = value.ToString();
                if (value)
                {
                    NormalFont = false;
                }
                // Mirror of the superscript rule; turning subscript on clears superscript.
                if (IsSuperscriptChecked && value)
                {
                    IsSuperscriptChecked = false;
                }
                OnPropertyChanged("IsSubscriptChecked");
            }
        }

        /// <summary>
        /// To Set Default Values in FontStyle Tab.
        /// </summary>
        private void SetToDefault()
        {
            // The same fallbacks as the initial defaults are used, and setting each value also
            // checks its option.
            SelectedFontName = _adapter.GetDefaultFont() != string.Empty ? _adapter.GetDefaultFont() : FontList.FirstOrDefault();
            SelectedSize = _adapter.GetDefaultFontSize().ToString() != string.Empty? _adapter.GetDefaultFontSize().ToString() : SizeList.FirstOrDefault();
            FontStyleSelectedItem = QuickKeyCycleDefaultOptions.FontStyles.Keys.FirstOrDefault();
            // Black and Transparent are written as ARGB strings such as "#FF000000", not in the
            // "#000000" form used at construction.
            Color = System.Windows.Media.Colors.Black.ToString();
            Fill = System.Windows.Media.Colors.Transparent.ToString();
            IsStrikethroughChecked = false;
            IsSubscriptChecked = false;
            IsSuperscriptChecked = false;
        }       

        /// <summary>
        /// Updates Model Object for FontStyle tab with properites from given formatchanges List
        /// </summary>
        public void CaptureCellProperties(List<FormatChange> formatChangesList)
        {
            // Italic starts as false, so a capture without an "Italic" entry is treated as not
            // italic when the style is worked out.
            bool isBold = false, isItalic = false;

            if (formatChangesList != null && formatChangesList.Count > 0)
            {
                foreach (FormatChange utilChange in formatChangesList)
                {
                    switch (utilChange.Property)
                    {
                        case "FontName":
                            if (utilChange.Value != SelectedFontName)
                            {
                                SelectedFontName = utilChange.Value;
                                IsFontNameChecked = utilChange.Enabled;
                            }
                            break;
                        case "Bold":
                            // Bold and italic are only gathered here and applied together after
                            // the loop, because the style choice depends on both.
                            isBold = Convert.ToBoolean(utilChange.Value);
                            break;
                        case "Italic":
                            isItalic = Convert.ToBoolean(utilChange.Value);
                            break;
                        case "FontSize":
                            if (utilChange.Value != SelectedSize)
                            {
                                SelectedSize = utilChange.Value;
                                IsSizeChecked = utilChange.Enabled;
                            }
                            break;
                        case "Underline":
                            if (utilChange.Value != SelectedUnderline)
                            {
                                SelectedUnderline = utilChange.Value;
                                IsUnderlineChecked = utilChange.Enabled;
                            }
                            break;
                        case "FontColor":
                            if (utilChange.Value != Color)
                            {
                                Color = utilChange.Value;
                                IsColorChecked = utilChange.Enabled;
                            }
                            break;
                        case "FillColor":
                            if (utilChange.Value != Fill)
                            {
                                Fill = utilChange.Value;
                                IsFillChecked = utilChange.Enabled;
                            }
                            break;
                        case "Strikethrough":
                            // Both sides are parsed as booleans, so a Value that is not "True" or
                            // "False" makes this throw FormatException.
                            if (Boolean.Parse(utilChange.Value) != Boolean.Parse(Strikethrough.Value))
                            {
                                IsStrikethroughChecked = Convert.ToBoolean(utilChange.Value);
                            }
                            break;
                        case "Superscript":
                            if (Boolean.Parse(utilChange.Value) != Boolean.Parse(Superscript.Value))
                            {
                                IsSuperscriptChecked = Convert.ToBoolean(utilChange.Value);
                            }
                            break;
                        case "Subscript":
                            if (Boolean.Parse(utilChange.Value) != Boolean.Parse(Subscript.Value))
                            {
                                IsSubscriptChecked = Convert.ToBoolean(utilChange.Value);
                            }
                            break;
                    }
                    
                }
                // Runs only when the list has entries; an empty or null list leaves the font style
                // unchanged.
                SetFontStyle(isBold, isItalic);
            }
            
        }

        /// <summary>
        /// Sets Font Style option of the ModelObject.
        /// </summary>
        /// <param name="isBold">IsBold</param>
        /// <param name="isItalic">IsItalic</param>
        private void SetFontStyle(bool isBold, bool isItalic)
        {
            // Each check skips when the style is already selected, so the checked state is forced
            // on only when the style really changes.
            if (isBold && isItalic && FontStyleSelectedItem != "BoldItalic")
            {
                FontStyleSelectedItem = "BoldItalic";
                IsFontStyleChecked = true;
            }
            else if (isBold && ! isItalic && FontStyleSelectedItem != "Bold")
            {
                FontStyleSelectedItem = "Bold";
                IsFontStyleChecked = true;
            }

            // The four conditions are mutually exclusive, so at most one branch runs.
            if (isItalic && !isBold && FontStyleSelectedItem != "Italic")
            {
                FontStyleSelectedItem = "Italic";
                IsFontStyleChecked = true;
            }

            if (!isBold && !isItalic && FontStyleSelectedItem != "Regular")
            {
                FontStyleSelectedItem = "Regular";
                IsFontStyleChecked = true;
            }
        }
    }
}
