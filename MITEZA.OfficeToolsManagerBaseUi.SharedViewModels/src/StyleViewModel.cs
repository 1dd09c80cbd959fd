/*
 * Represents one style as a FormatCycleStep plus a dictionary of setting view models keyed by
 * property name, rebuilt through the factory each time Model is assigned. Named binding properties
 * resolve through GetSetting by their own member name and fall back to a static set of default
 * settings filled from the adapter. Value or Enabled changes on watched settings are re-raised as
 * OnSettingChanged. The related-cycle list is cached and dropped when the adapter raises
 * CustomCyclesUpdated; Dispose removes that subscription.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;

using Newtonsoft.Json;

using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeUi;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    /// <summary>
    /// Represents a single add-in style
    /// </summary>
    public class StyleViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Builds the style on a MockStylesAndCyclesAdapter.
        /// </summary>
        public StyleViewModel() : this(new MockStylesAndCyclesAdapter())
        {
        }

        /// <summary>
        /// Starts from a new FormatCycleStep built with the flag true.
        /// </summary>
        public StyleViewModel(IStylesAndCyclesAdapter adapter) : this(new FormatCycleStep(true), adapter)
        {
        }

        public StyleViewModel(FormatCycleStep model, IStylesAndCyclesAdapter adapter)
        {
            Adapter = adapter;
            // Assigning Model builds Settings through the factory with Adapter, so Adapter must be
            // set first.
            Model = model;
            // The adapter holds a reference to this instance through the event until Dispose.
            Adapter.CustomCyclesUpdated += CustomCycleChanged;
        }

        private void CustomCycleChanged()
        {
            // Clearing the cache makes the next RelatedCycles read query the adapter again.
            _related = null;
            OnPropertyChanged(nameof(RelatedCycles));
            OnPropertyChanged(nameof(HasRelatedCycles));
        }

        protected IStylesAndCyclesAdapter Adapter { get; set; }

        protected FormatCycleStep _model;

        /// <summary>
        /// Model associated with the current style instance.
        /// </summary>
        public FormatCycleStep Model
        {
            get { return _model; }
            // Every assignment rebuilds Settings from scratch and discards the previous setting
            // view models.
            protected set
            {
                _model = value;
                InitializeSettingsDictionaryFromModel();
                OnPropertyChanged(nameof(Model));
            }
        }

        protected virtual void InitializeSettingsDictionaryFromModel()
        {
            // Each view model wraps the model's own FormatChange, so edits write back into the
            // model; duplicate property names make ToDictionary throw.
            Settings = _model.FormatChanges.FormatChanges.ToDictionary(setting => setting.Property,
                setting => StyleSettingViewModelFactory.CreateViewModel(setting, Adapter));
            // When a number format is present, a horizontal alignment setting is required as well,
            // because its default preview follows the number format preview.
            if(Settings.TryGetValue("NumberFormat", out StyleSettingViewModel numberFormatVM))
            {
                if (!Settings.ContainsKey("HorizontalAlignment"))
                {
                    // This adds the HorizontalAlignment option, if it didn't already exist.
                    var horizontalVM = StyleSettingViewModelFactory.CreateViewModel(DefaultSettings["HorizontalAlignment"].Model.JsonClone(), Adapter);
                    // The new entry is added to Settings only, not to the model's FormatChanges;
                    // it is then linked to the number format view model, and a missing
                    // HorizontalAlignment default throws.
                    Settings["HorizontalAlignment"] = horizontalVM;
                }
                // need a way to detect if the value is a Date and if it's negative
                HorizontalAlignment.NumberFormatVM = numberFormatVM as NumberFormatViewModel;
            }
        }

        /// <summary>
        /// Indicates if the add-in style has a non-null name.
        /// </summary>
        public bool HasName => !string.IsNullOrWhiteSpace(Model.Name);

        /// <summary>
        /// The name of the add-in style, used for display purposes.
        /// </summary>
        public string Name
        {
            get { return Model.Name; }
            set
            {
                // HasName is raised too because it is derived from Name.
                Model.Name = value;
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(HasName));
            }
        }

        /// <summary>
        /// The Id of the add-in style, used for internal purposes.
        /// </summary>
        public string Id
        {
            get { return Model.Id; }
        }

        /// <summary>
        /// The preview type of the add-in style
        /// </summary>
        public string Type => IsCustom ? Localization.ResourceStrings.CustomCycleEditor_CustomType : Localization.ResourceStrings.CustomCycleEditor_MIType;

        public bool IsCustom => Model.IsCustom;

        public string TypeCaption => IsCustom ? ResourceStrings.StyleManager_CustomStyles_TypeCaption : ResourceStrings.StyleManager_MITEZAStyles_TypeCaption;

        /// <summary>
        /// Null means not yet loaded, or invalidated by CustomCycleChanged.
        /// </summary>
        private List<ICycleViewModel> _related;
        public List<ICycleViewModel> RelatedCycles
        {
            get
            {
                if (_related == null)
                {
                    // Each cycle returned by the adapter is wrapped through CycleViewModelFactory,
                    // producing one view model per cycle.
                    var relatedCycles = Adapter.GetRelatedCycle(Model.Id);
                    _related = relatedCycles.Select(cycle => CycleViewModelFactory.CreateFromModel(cycle, Adapter)).ToList();
                }
                return _related;
            }
        }

        /// <summary>
        /// Reading this can trigger the adapter query when the list is not cached.
        /// </summary>
        public bool HasRelatedCycles => RelatedCycles.Count > 0;

        public virtual Dictionary<string, StyleSettingViewModel> Settings
        {
            get { return _settings; }
            // The old settings are unhooked and the new ones hooked before the field is replaced.
            set
            {
                WatchSettings(_settings, value);
                _settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public delegate void settingChangedDelegate(StyleSettingViewModel setting);

        /// <summary>
        /// Raised when the value or the enabledness of one of the style's settings, enabled or
        /// disabled, changes.
        /// </summary>
        public event settingChangedDelegate OnSettingChanged;

        /// <summary>
        /// Watched the same way as Settings, but assigning it raises no property change.
        /// </summary>
        private Dictionary<string, StyleSettingViewModel> _disabledSettings;

        /// <summary>
        /// The settings the style editor offers but the style does not use.
        /// </summary>
        public Dictionary<string, StyleSettingViewModel> DisabledSettings
        {
            get { return _disabledSettings; }
            set
            {
                WatchSettings(_disabledSettings, value);
                _disabledSettings = value;
            }
        }

        private void WatchSettings(Dictionary<string, StyleSettingViewModel> previous, Dictionary<string, StyleSettingViewModel> next)
        {
            // Null dictionaries count as empty, so the first assignment and clearing to null both
            // work.
            foreach (StyleSettingViewModel setting in previous?.Values ?? Enumerable.Empty<StyleSettingViewModel>())
            {
                setting.PropertyChanged -= Setting_PropertyChanged;
            }
            foreach (StyleSettingViewModel setting in next?.Values ?? Enumerable.Empty<StyleSettingViewModel>())
            {
                setting.PropertyChanged += Setting_PropertyChanged;
            }
        }

        private void Setting_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // For example, one Value edit raises Enabled and then Value on the setting, so
            // OnSettingChanged fires twice for that setting; Reset does the same.
            if (e.PropertyName == nameof(StyleSettingViewModel.Value) || e.PropertyName == nameof(StyleSettingViewModel.Enabled))
            {
                OnSettingChanged?.Invoke((StyleSettingViewModel)sender);
            }
        }


        public override string ToString()
        {
            // May return null when the model has no name.
            return Name;
        }

        #region Generic properties of _property, value to encapsulate raw xml string data.
        private Dictionary<string, StyleSettingViewModel> _settings;

        /// <summary>
        /// Static, so it is shared by every StyleViewModel and built with the adapter of whichever
        /// instance reads it first; an empty dictionary is rebuilt on the next read.
        /// </summary>
        private static Dictionary<string, StyleSettingViewModel> _defaultSettings;
        protected Dictionary<string, StyleSettingViewModel> DefaultSettings
        {
            get
            {
                if (_defaultSettings == null || _defaultSettings.Count == 0)
                {
                    var formatChanges = new List<FormatChange>();
                    Adapter.FillInDefaultSettings(formatChanges);
                    // Duplicate property names throw here, and the link on the next line requires
                    // both HorizontalAlignment and NumberFormat to be present.
                    _defaultSettings = formatChanges.ToDictionary(setting => setting.Property,
                        setting => StyleSettingViewModelFactory.CreateViewModel(setting, Adapter));
                    
                    (_defaultSettings["HorizontalAlignment"] as HorizontalAlignmentViewModel).NumberFormatVM = _defaultSettings["NumberFormat"] as NumberFormatViewModel;
                }
                return _defaultSettings;
            } 
        }

        /// <summary>
        /// When set Value, also remove the empty one and add the new one into _settings.
        /// When Get Value, no matter it's empty or not, it stored under _settings map, only with empty value and Enabled = false..
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public StyleSettingViewModel GetSetting([CallerMemberName] string key = "")
        {
            // The key defaults to the caller's member name, so for example the Bold property looks
            // up "Bold"; Settings must already be built.
            if (Settings.TryGetValue(key, out var value))
            {
                return value;
            }

            if (DefaultSettings.TryGetValue(key, out var defaultValue))
            {
                // The default view model is the shared static instance, so edits to it affect
                // every style that lacks this setting.
                return defaultValue;
            }

            // A name found in neither dictionary throws.
            throw new Exception("CTODO:Investigate setting not exist");
        }

        #endregion

        #region for one cycle binding
        /// <summary>
        /// Newtonsoft skips every property marked JsonIgnore, so these lookups never run during
        /// JSON serialization.
        /// </summary>
        [JsonIgnore]
        public StyleSettingViewModel FontName => GetSetting();

        /// <summary>
        /// The "as" casts return null on a type mismatch; the factory creates
        /// BooleanSettingViewModel for these names, so matching keys produce the expected type.
        /// </summary>
        [JsonIgnore]
        public BooleanSettingViewModel Regular => this.GetSetting() as BooleanSettingViewModel;

        [JsonIgnore]
        public BooleanSettingViewModel Bold => this.GetSetting() as BooleanSettingViewModel;

        [JsonIgnore]
        public BooleanSettingViewModel Italic => this.GetSetting() as BooleanSettingViewModel;

        [JsonIgnore]
        public BooleanSettingViewModel BoldItalic => this.GetSetting() as BooleanSettingViewModel;

        [JsonIgnore]
        public FontSizeSettingViewModel FontSize => this.GetSetting() as FontSizeSettingViewModel;

        // font 
        /// Data binding property. Get data from _settings map
        [JsonIgnore]
        public StyleSettingViewModel Underline => GetSetting();

        /// Data binding property, get data from _settings map.
        [JsonIgnore]
        public StyleSettingViewModel FontColor => GetSetting();

        /// Data binding property,get data from _settings map.
        [JsonIgnore]
        public StyleSettingViewModel FillColor => GetSetting();

        /// Data binding property. Get data from _settings map
        [JsonIgnore]
        public StrikeThroughSettingViewModel Strikethrough => this.GetSetting() as StrikeThroughSettingViewModel;

        /// Data binding property.
        [JsonIgnore]
        public BooleanSettingViewModel Superscript => this.GetSetting() as BooleanSettingViewModel;

        /// Data binding property.
        [JsonIgnore]
        public BooleanSettingViewModel Subscript => this.GetSetting() as BooleanSettingViewModel;

        /// <summary>
        /// Returns the same instance that InitializeSettingsDictionaryFromModel links to
        /// NumberFormat.
        /// </summary>
        [JsonIgnore]
        public HorizontalAlignmentViewModel HorizontalAlignment => this.GetSetting() as HorizontalAlignmentViewModel;
        [JsonIgnore]
        public StyleSettingViewModel VerticalAlignment => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel WrapText => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel ShrinkToFit => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel MergeCells => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel Orientation => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel Indent => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel IndentLevel => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel ReadingOrder => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel RowHeight => GetSetting();
        [JsonIgnore]
        public StyleSettingViewModel ColumnWidth => GetSetting();

        [JsonIgnore]
        public NumberFormatViewModel NumberFormat => this.GetSetting() as NumberFormatViewModel;

        /// <summary>
        /// Each border property likewise resolves by its own name through Settings and then the
        /// defaults.
        /// </summary>
        [JsonIgnore]
        public StyleSettingViewModel BorderTopWeight => GetSetting();
        	
        [JsonIgnore]
        public StyleSettingViewModel BorderBottomWeight => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderLeftWeight => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderRightWeight => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderTopLineStyle => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderBottomLineStyle => GetSetting();

        [JsonIgnore]
        public StyleSettingViewModel BorderRightLineStyle => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderLeftLineStyle => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderTopColor => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderLeftColor => GetSetting();
        
        [JsonIgnore]
        public StyleSettingViewModel BorderRightColor => GetSetting();

        [JsonIgnore]
        public StyleSettingViewModel BorderBottomColor => GetSetting();
        #endregion
        /// <summary>
        /// Returns false here; derived styles may override it.
        /// </summary>
        public virtual bool IsEmpty { get => false; }
        public virtual void Dispose()
        {
            // Only the adapter subscription is removed; setting handlers and links stay in place.
            Adapter.CustomCyclesUpdated -= CustomCycleChanged;
        }
    }
}
