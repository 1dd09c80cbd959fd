/*
 * Wraps single style format settings (a FormatChange holding a property name, a value and an
 * enabled flag) as bindable view models, with subclasses that turn the stored value into a preview
 * value. The base class reads and writes the FormatChange it is given, and each setter raises a
 * fixed set of change notifications. OnPropertyChanged also forwards Value, PreviewValue and
 * Enabled notifications to three dedicated events. Default values are fetched lazily from the
 * adapter and throw when unavailable. The factory picks a subclass by property name, and
 * HorizontalAlignmentViewModel listens to a linked NumberFormatViewModel so its default preview
 * follows the number format preview text.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    /// <summary>
    /// Number-format setting whose preview text comes from the adapter's ValidateNumberFormat on
    /// the current Value; the three preview properties are recomputed on every read, with no
    /// caching.
    /// </summary>
    public class NumberFormatViewModel : StyleSettingViewModel
    {
        public NumberFormatViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter)
            : base(formatChange, adapter)
        {
        }

        public string PreviewText
        {
            get
            {
                // When disabled, a localized placeholder string is shown and the adapter is not
                // asked to validate anything.
                return Enabled ? _adapter.ValidateNumberFormat(Value) :
                        Localization.ResourceStrings.CustomStyles_StyleEditor_Preview_Text;
            }
        }

        public bool PreviewTextIsDate
        {
            get
            {
                // True when the preview text parses as a date under the current culture; the
                // parsed value itself is discarded.
                return DateTime.TryParse(PreviewText, out var dateValue);
            }
        }

        public bool PreviewTextHasLetter
        {
            get
            {
                // True if the preview contains at least one ASCII letter, for example "1.5E+03"
                // gives true and "12.50" gives false; HorizontalAlignmentViewModel uses this to
                // choose its default alignment.
                return Regex.Matches(PreviewText, @"[a-zA-Z]").Count > 0;
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            // Only When PreviewValue changed, currentText need to recalculated.
            if (propertyName == nameof(PreviewValue))
            {
                // These nested calls re-enter this override but never match PreviewValue, so they
                // end after one level; the base notification, and with it PreviewValueChanged, has
                // already fired.
                OnPropertyChanged(nameof(PreviewText));
                OnPropertyChanged(nameof(PreviewTextIsDate));
                OnPropertyChanged(nameof(PreviewTextHasLetter));
            }
        }
    }

    /// <summary>
    /// Vertical alignment setting that reduces the stored or default value to one of three preview
    /// positions.
    /// </summary>
    public class VerticalAlignmentViewModel : StyleSettingViewModel
    {
        public VerticalAlignmentViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter)
            : base(formatChange, adapter)
        {
        }

        /// <summary>
        /// There is no property about preview of "VerticalAlignment" setting.
        /// </summary>
        public override string PreviewValue
        {
            get
            {
                // Justify previews as Top and Distributed as Center; Bottom, any unknown value and
                // null all fall through to Bottom.
                switch (base.PreviewValue)
                {
                    case "Top":
                    case "Justify":
                        return "Top";
                    case "Center":
                    case "Distributed":
                        return "Center";
                    case "Bottom":
                    default:
                        return "Bottom";
                }
            }
        }
    }

    /// <summary>
    /// Horizontal alignment setting whose default preview depends on a linked
    /// NumberFormatViewModel; Dispose removes the event subscription on that view model.
    /// </summary>
    public class HorizontalAlignmentViewModel : StyleSettingViewModel, IDisposable
    {
        public HorizontalAlignmentViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter)
            : base(formatChange, adapter)
        {
        }

        /// <summary>
        /// The setter moves the PreviewValueChanged subscription from the old instance to the new
        /// one, so a replaced number format no longer holds a reference to this object through its
        /// event.
        /// </summary>
        private NumberFormatViewModel _numberFormatVM;
        public NumberFormatViewModel NumberFormatVM
        {
            get => _numberFormatVM;
            set
            {
                // Assigning the same instance does nothing, which keeps the handler from being
                // attached twice.
                if (_numberFormatVM != value)
                {
                    if (_numberFormatVM != null)
                    {
                        // to eliminate leak
                        _numberFormatVM.PreviewValueChanged -= _numberFormatVM_PropertyChanged;
                    };
                    _numberFormatVM = value;
                    if (_numberFormatVM != null)
                    {
                        _numberFormatVM.PreviewValueChanged += _numberFormatVM_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Need to break the reference chain
        /// </summary>
        public void Dispose()
        {
            // to eliminate leak
            if (_numberFormatVM != null)
            {
                _numberFormatVM.PreviewValueChanged -= _numberFormatVM_PropertyChanged;
            }
        }

        /// <summary>
        /// Any preview change on the number format is re-raised as this object's PreviewValue,
        /// because DefaultPreviewValue, used when this setting is disabled, depends on the number
        /// format preview.
        /// </summary>
        private void _numberFormatVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(PreviewValue));
        }

        /// <summary>
        /// Values that IsSpecialAlignment treats as ordinary; every other enabled value counts as
        /// special.
        /// </summary>
        private static HashSet<string> NormalAlignments = new HashSet<string>
        {
            "AlignLeft",
            "AlignRight",
            // Distributed only apply to East Asian languages
            "Distributed"
        };

        /// <summary>
        /// Overrides the adapter lookup entirely. For example, a number format preview "ABC" gives
        /// "AlignLeft", which PreviewValue maps to "Left"; no linked number format, or a preview
        /// without letters, gives "AlignRight".
        /// </summary>
        public override string DefaultPreviewValue
        {
            get
            {
                return NumberFormatVM != null && NumberFormatVM.PreviewTextHasLetter ?
                    "AlignLeft" : "AlignRight";
            }
        }

        /// <summary>
        /// There is no property about preview of "HorizontalAlignment" setting.
        /// </summary>
        public override string PreviewValue
        {
            get
            {
                // Maps stored or default values to three preview positions; unknown values and
                // null preview as Right.
                switch (base.PreviewValue)
                {
                    case "AlignRight":
                        return "Right";
                    case "AlignLeft":
                    case "Justify":
                    case "Fill":
                        return "Left";
                    case "Center":
                    case "CenterAcrossSelection":
                    case "Distributed":
                        return "Center";
                    default:
                        return "Right";
                }
            }
        }

        /// <summary>
        /// For example, enabled "Center" gives true, enabled "AlignLeft" gives false, and any
        /// disabled value gives false.
        /// </summary>
        public bool IsSpecialAlignment()
        {
            return Enabled && !NormalAlignments.Contains(Value);
        }
    }

    /// <summary>
    /// Font size setting whose preview is capped at a display maximum; validation is switched off
    /// when it is constructed.
    /// </summary>
    public class FontSizeSettingViewModel : StyleSettingViewModel
    {
        public FontSizeSettingViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter)
            : base(formatChange, adapter)
        {
            ValidationEnabled = false;
        }

        /// <summary>
        /// Has no change notification, so switching modes does not by itself refresh a bound
        /// preview.
        /// </summary>
        public bool IsGridMode { get; set; }

        const double GRID_PREVIEW_MAX_FONT_SIZE = 10.0;
        const double EDIT_PREVIEW_MAX_FONT_SIZE = 16.0;
        /// <summary>
        /// PreviewValue below accepts an enabled value that parses between 1 and 409 points. For
        /// example, in edit mode "24" previews as "16" and "12" stays "12", while "500", "abc" or a
        /// disabled setting fall back to DefaultPreviewValue.
        /// </summary>
        private double MaxPreviewFont => IsGridMode ? GRID_PREVIEW_MAX_FONT_SIZE : EDIT_PREVIEW_MAX_FONT_SIZE;
        // XmlConstants.MIN_FONT_SIZE, XmlConstants.MAX_FONT_SIZE
        // The maximum allowable value is 409 points.
        // And the minimum allowable value is 1 point.
        // http://www.datypic.com/sc/ooxml/e-ssml_szBaseType.html
        // https://support.office.com/en-us/article/change-the-font-size-and-repeating-title-rows-and-columns-or-the-default-font-and-workbook-in-excel-for-mac-c42b1e64-51ecryp-a5d4-67a43d951019
        public override string PreviewValue => Enabled && double.TryParse(Model.Value, out double value) && value >= 1.0 && value <= 409.0 ?
                                                            (value > MaxPreviewFont ? $"{MaxPreviewFont}" : $"{Model.Value}") : DefaultPreviewValue;
    }

    /// <summary>
    /// Base setting view model. Property, Value and Enabled read and write straight through Model,
    /// so the FormatChange passed in sees every edit made here.
    /// </summary>
    public class StyleSettingViewModel : BaseViewModel
    {
        protected IStylesAndCyclesAdapter _adapter;
        public StyleSettingViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter)
        {
            _adapter = adapter;
            Model = formatChange;
        }

        /// <summary>
        /// Convenience constructor that wraps the property and value pair in a new FormatChange.
        /// </summary>
        public StyleSettingViewModel(string property, string value, IStylesAndCyclesAdapter adapter)
            : this(new FormatChange(property, value), adapter)
        {
        }

        /// <summary>
        /// The editor tabs' check box of this setting: whether the style includes it.
        /// </summary>
        public bool IsChecked
        {
            // Alias for Enabled; setting it raises Enabled, PreviewValue and IsEnabledToDefault,
            // but not IsChecked itself.
            get { return Enabled; }
            set { Enabled = value; }
        }

        /// Store a FormatChange which is part of Adapter returned data == part of a cycle composition.
        private FormatChange _model;
        public FormatChange Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
                // Replacing the model raises only Model, not Enabled, Value or PreviewValue, even
                // though all of them now read from the new object.
                OnPropertyChanged(nameof(Model));
            }
        }

        /// <summary>
        /// Model must be non-null before this is read; both constructors assign it.
        /// </summary>
        public virtual bool Enabled
        {
            get { return Model.Enabled; }
            set
            {
                Model.Enabled = value;
                // Notifications are raised even when the value did not change.
                OnPropertyChanged(nameof(Enabled));
                OnPropertyChanged(nameof(PreviewValue));
                OnPropertyChanged(nameof(IsEnabledToDefault));
            }
        }

        /// <summary>
        /// Renaming the property raises no notification.
        /// </summary>
        public string Property { get => Model.Property; set => Model.Property = value; }
        public string Value
        {
            get => Model.Value;
            set
            {
                // Since styles Pane GUI is simple, when user click one property, it means want to Edit it.
                Model.Enabled = true; // true .  For UI optimization.
                Model.Value = value;
                // Enabled is raised as well because the line above forces Model.Enabled to true.
                OnPropertyChanged(nameof(Enabled));
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(PreviewValue));
                OnPropertyChanged(nameof(IsEnabledToDefault));
            }
        }

        /// <summary>
        /// Cache for DefaultValue, filled on first read.
        /// </summary>
        private string _defaultValue;

        /// <summary>
        /// Initialize Default value from Adapter when used.
        /// This method return plain default setting without further processing.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                // The adapter is queried again whenever the cache is null or empty, so an empty
                // default is refetched on every read; a failed lookup throws.
                if (string.IsNullOrEmpty(_defaultValue) && !_adapter.TryGetDefaultStyleSetting(Property, out _defaultValue))
                {
                    throw new Exception("CTODO: failed To get DefaultValue of " + Property);
                }
                return _defaultValue;
            }
        }

        /// <summary>
        /// Cache for DefaultPreviewValue, filled on first read.
        /// </summary>
        private string _defaultPreviewValue;
        /// <summary>
        /// Initialize Default preview value from Adapter when used.
        /// These data are from a excel settings, since Xml does not contain any preview data
        /// Data are pickled here by manually.
        /// This method return plain default setting without further processing.
        /// </summary>
        public virtual string DefaultPreviewValue
        {
            get
            {
                // Follows the same lazy rule as DefaultValue: an empty or null cache triggers a
                // new adapter lookup, and a failed lookup throws.
                if (string.IsNullOrEmpty(_defaultPreviewValue) && !_adapter.TryGetDefaultStylePreviewSetting(Property, out _defaultPreviewValue))
                {
                    throw new Exception("CTODO: failed To get DefaultValue of " + Property);
                }
                return _defaultPreviewValue;
            }
        }

        /// <summary>
        /// Called after when Enabled and Value setter are called.
        /// Although it's a preview string, it contains part of business data.
        /// </summary>
        public virtual string PreviewValue
        {
            get
            {
                // For example, enabled with Value "Arial" previews "Arial"; when disabled, the
                // adapter's default preview is shown whatever Value holds.
                return Enabled ? Model.Value : DefaultPreviewValue;
            }
        }

        // turn validation on/off
        private bool _validationEnabled;
        public bool ValidationEnabled 
        { 
            get => _validationEnabled; 
            set
            {
                // Raises a notification only on an actual change.
                if (_validationEnabled != value)
                {
                    _validationEnabled = value;
                    OnPropertyChanged(nameof(ValidationEnabled));
                }
            }
        }
        
        /// <summary>
        /// Let listeners follow one property without filtering PropertyChanged; each fires after
        /// the base notification for the matching name.
        /// </summary>
        public event PropertyChangedEventHandler ValueChanged;
        public event PropertyChangedEventHandler PreviewValueChanged;
        public event PropertyChangedEventHandler EnablednessChanged;
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            // Any notification with these names fires the matching event, including those raised
            // by Reset and by the Value and Enabled setters.
            if (propertyName == nameof(Value))
            {
                ValueChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            else if (propertyName == nameof(PreviewValue))
            {
                PreviewValueChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            else if (propertyName == nameof(Enabled))
            {
                EnablednessChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores the default value but leaves the setting disabled, so PreviewValue then shows
        /// DefaultPreviewValue; Model is written directly to avoid the Value setter, which would
        /// re-enable it.
        /// </summary>
        public void Reset()
        {
            // For UI optimization.
            // Setting enabled to false, then the UI effect is same as in Excel.
            // When 'Value' Setter is called, enabled will set to true.
            Model.Enabled = false;
            // If the adapter has no default this throws after Model.Enabled has already been
            // cleared and before any notification is raised.
            Model.Value = DefaultValue;
            OnPropertyChanged(nameof(Enabled));
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(PreviewValue));
            OnPropertyChanged(nameof(IsEnabledToDefault));
        }

        /// <summary>
        /// Goes through the Value setter, so the setting ends up enabled with its default value and
        /// IsEnabledToDefault becomes true.
        /// </summary>
        public virtual void ResetAndEnable()
        {
            //reset and enable markup
            Value = DefaultValue;
        }

        // Unsed in code. Just for UI binding.
        /// <summary>
        /// 'EnabledAndEqualsDefault',not just difference of Value , also Model.Enabled is true
        /// </summary>
        public bool IsEnabledToDefault
        {
            get
            {
                // Plain string comparison; reading DefaultValue may trigger an adapter lookup and
                // can throw.
                return Model.Enabled && Model.Value == DefaultValue;
            }
        }

        /// <summary>
        /// Only enabled incoming changes are copied, through the Value setter, which also enables
        /// this setting; a disabled formatChange leaves both value and enabled state untouched.
        /// </summary>
        public virtual void ApplySetting(FormatChange formatChange)
        {
            if (formatChange.Enabled)
            {
                Value = formatChange.Value;
            }
        }
    }

    /// <summary>
    /// Matches the property name exactly and case-sensitively. For example, "Bold" gives a
    /// BooleanSettingViewModel, while "FontName" or any unlisted name gives the plain base class.
    /// </summary>
    static class StyleSettingViewModelFactory
    {
        public static StyleSettingViewModel CreateViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter)
        {
            switch (formatChange.Property)
            {
                case "Orientation":
                    return new OrientationViewModel(formatChange, adapter);
                case "NumberFormat":
                    return new NumberFormatViewModel(formatChange, adapter);
                case "VerticalAlignment":
                    return new VerticalAlignmentViewModel(formatChange, adapter);
                case "HorizontalAlignment":
                    return new HorizontalAlignmentViewModel(formatChange, adapter);
                case "FontSize":
                    return new FontSizeSettingViewModel(formatChange, adapter);
                case "Strikethrough":
                    return new StrikeThroughSettingViewModel(formatChange, adapter);
                case "Regular":
                case "Bold":
                case "Italic":
                case "BoldItalic":
                case "Subscript":
                case "Superscript":
                case "WrapText":
                case "ShrinkToFit":
                case "MergeCells":
                    return new BooleanSettingViewModel(formatChange, adapter);
            }
            return new StyleSettingViewModel(formatChange, adapter);
        }
    }
}
