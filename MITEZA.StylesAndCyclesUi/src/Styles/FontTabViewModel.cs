/*
 * Backs the font tab with font name, style, size and underline option lists plus theme colours,
 * and maintains a NormalFont flag. PropertyChanged handlers on six font-related style properties
 * recompute the flag whenever any of them changes, and Dispose detaches the same six handlers.
 * Setting NormalFont to true pushes the style back to defaults through SetToDefault.
 */
namespace MITEZA.StylesAndCyclesUi.Styles
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using FENDALIO.Interfaces;
    using FENDALIO.Settings;
    using FENDALIO.Utilities;
    using MITEZA.OfficeUi;
    using MITEZA.OfficeUi.Utilities;

    /// <summary>
    /// A view model for the Editable Styles Font Tab
    /// </summary>
    public class FontTabViewModel : StyleEditorTabViewModel, IDisposable
    {
        public List<string> FontList { get; set; }

        public Dictionary<string, string> FontStyleList { get; set; }

        public List<string> SizeList { get; set; }

        public Dictionary<string, string> UnderLineList { get; set; }

        public FontTabViewModel(IStylesAndCyclesAdapter adapter, MITEZA.StylesAndCyclesUi.Shared.EditableStyleViewModel styleVM) : base(adapter, styleVM)
        {
            // Font names and sizes come from the adapter, while the style and underline maps are
            // shared defaults.
            FontList = this.Adapter.GetNativeFontNames();
            FontStyleList = QuickKeyCycleDefaultOptions.FontStyles;
            UnderLineList = QuickKeyCycleDefaultOptions.UnderlineStyles;
            SizeList = this.Adapter.GetFontSizeList();
            // Theme colours are parsed from the JSON string returned by the cached adapter.
            ThemeColors = new ObservableCollection<ColorItem>(JsonUtilities.ParseJson<List<ColorItem>>(Adapter.GetCachedOTMAdapter().GetThemeColors()));
            this.StyleViewModel.FontName.PropertyChanged += IsNormalFontChanged;
            this.StyleViewModel.FontSize.PropertyChanged += IsNormalFontChanged;
            this.StyleViewModel.FillColor.PropertyChanged += IsNormalFontChanged;
            this.StyleViewModel.Strikethrough.PropertyChanged += IsNormalFontChanged;
            this.StyleViewModel.Superscript.PropertyChanged += IsNormalFontChanged;
            this.StyleViewModel.Subscript.PropertyChanged += IsNormalFontChanged;
        }

        public void Dispose()
        {
            this.StyleViewModel.FontName.PropertyChanged -= IsNormalFontChanged;
            this.StyleViewModel.FontSize.PropertyChanged -= IsNormalFontChanged;
            this.StyleViewModel.FillColor.PropertyChanged -= IsNormalFontChanged;
            this.StyleViewModel.Strikethrough.PropertyChanged -= IsNormalFontChanged;
            this.StyleViewModel.Superscript.PropertyChanged -= IsNormalFontChanged;
            this.StyleViewModel.Subscript.PropertyChanged -= IsNormalFontChanged;
        }

        /// <summary>
        /// The flag is true only when name, size and fill colour each report IsEnabledToDefault and
        /// strikethrough, superscript and subscript are all disabled. FontStyle and FontColor are
        /// reset by SetToDefault but take no part in this test.
        /// </summary>
        private void IsNormalFontChanged(object sender, PropertyChangedEventArgs e)
        {
            // Writes the backing field rather than the property, so SetToDefault is not called
            // again from here.
            _normalFont = this.StyleViewModel.FontName.IsEnabledToDefault &&
                        this.StyleViewModel.FontSize.IsEnabledToDefault &&
                        this.StyleViewModel.FillColor.IsEnabledToDefault &&
                        !this.StyleViewModel.Strikethrough.Enabled &&
                        !this.StyleViewModel.Superscript.Enabled &&
                        !this.StyleViewModel.Subscript.Enabled;
            OnPropertyChanged(nameof(this.NormalFont));
        }

        /// <summary>
        /// The setter raises no change notification; the constructor fills the collection once.
        /// </summary>
        private ObservableCollection<ColorItem> themeColors = new ObservableCollection<ColorItem>();
            
        public ObservableCollection<ColorItem> ThemeColors
        {
            get
            {
                return themeColors;
            }
            set
            {
                themeColors = value;
            }
        }

        private bool _normalFont;

        /// <summary>
        /// Setting the flag to false only clears it and leaves the current font values as they are.
        /// </summary>
        public bool NormalFont
        {
            get { return _normalFont; }
            set 
            { 
                _normalFont = value;
                if (value)
                {
                    SetToDefault();
                }

                OnPropertyChanged(nameof(this.NormalFont));
            }
        }

        /// <summary>
        /// Resets and enables name, style, size, fill colour and font colour, then disables the
        /// three text effects, which is the state the NormalFont test expects.
        /// </summary>
        private void SetToDefault()
        {
            StyleViewModel.FontName.ResetAndEnable();
            StyleViewModel.FontStyle.ResetAndEnable();
            StyleViewModel.FontSize.ResetAndEnable(); ;
            StyleViewModel.FillColor.ResetAndEnable();
            StyleViewModel.FontColor.ResetAndEnable();
            StyleViewModel.Strikethrough.Enabled = false;
            StyleViewModel.Superscript.Enabled = false;
            StyleViewModel.Subscript.Enabled = false;
        }
    }
}
