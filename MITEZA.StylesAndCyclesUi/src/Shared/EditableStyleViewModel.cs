/*
 * Extends the previewable style view model for the style editor. It attaches validators to the
 * editable settings, tracks whether any setting is enabled, and turns preview changes on single
 * settings into PropertyChanged for the derived preview properties the base class computes.
 * Emptiness is cached in _isEmpty: the cache is cleared whenever IsEmpty is raised, which happens
 * when any setting's Enabled changes, and raising IsEmpty also fires OnEmptinessChanged. Settings
 * are watched only when assigned through the Settings setter. Dispose removes the preview handlers
 * before the base cleanup runs.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.StylesAndCyclesUi.Styles.Validators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MITEZA.StylesAndCyclesUi.Shared
{
    public class EditableStyleViewModel : PreviewableStyleViewModel, IDisposable
    {
        public delegate void EmptinessChangedDelegate(bool isEmpty);

        /// <summary>
        /// Raised with the recomputed IsEmpty each time IsEmpty's change notification goes out,
        /// whether or not the value actually changed.
        /// </summary>
        public event EmptinessChangedDelegate OnEmptinessChanged;
        private bool _validationEnabled;
        /// <summary>
        /// Cached emptiness; null means it is recomputed on the next IsEmpty read.
        /// </summary>
        private bool? _isEmpty;

        public EditableStyleViewModel(FormatCycleStep model, IStylesAndCyclesAdapter adapter) : base(model, adapter)
        {
            // PreviewableStyleViewModel's constructor runs first and sets this to true; the editor
            // switches it to false.
            FontSize.IsGridMode = false;

            // The setting properties must already be non-null when the base constructor finishes,
            // because validators are attached to them here.
            Validator = new CustomStyleValidator(adapter);
            this.Orientation.Validator = new OrientationValidator();
            this.FontSize.Validator = new FontSizeValidator();
            this.NumberFormat.Validator = new NumberFormatValidator(adapter);
            this.Indent.Validator = new IndentValidator();

            Underline.PreviewValueChanged += Underline_PreviewValueChanged;
            HorizontalAlignment.PreviewValueChanged += HorizontalAlignment_PreviewValueChanged;
            // Subscript, Superscript and FontSize all affect ActualFontSize and the margins
            // derived from the font size.
            Subscript.PreviewValueChanged += ActualFontSizeChanged;
            Superscript.PreviewValueChanged += ActualFontSizeChanged;
            FontSize.PreviewValueChanged += ActualFontSizeChanged;
            FontColor.PreviewValueChanged += FontColorChanged;
            NumberFormat.PreviewValueChanged += NumberFormat_PreviewValueChanged;
        }

        public override bool HasErrors
        {
            get
            {
                // True if the style itself or any of the four validated settings has errors.
                return base.HasErrors || Orientation.HasErrors || FontSize.HasErrors || NumberFormat.HasErrors || Indent.HasErrors;
            }
            protected set
            {
                base.HasErrors = value;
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

                    // Only these three settings follow the flag; NumberFormat's ValidationEnabled
                    // is not changed here.
                    Orientation.ValidationEnabled = value;
                    FontSize.ValidationEnabled = value;
                    Indent.ValidationEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        private void FontColorChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("FontColor");
        }

        private void ActualFontSizeChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("ActualFontSize");
            OnPropertyChanged("UnderlineMargin");
            OnPropertyChanged("FontTopNegativeMargin");
        }

        private void HorizontalAlignment_PreviewValueChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("UnderlineHorizontalAlignment");
        }

        private void NumberFormat_PreviewValueChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsUnderlineStretched");
            OnPropertyChanged("UnderlineHorizontalAlignment");
        }

        private void Underline_PreviewValueChanged(object sender,PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsUnderlineStretched");
            OnPropertyChanged("UnderlineHorizontalAlignment");
            OnPropertyChanged("SingleUnderlineColor");
            OnPropertyChanged("DoubleUnderlineColor");
            OnPropertyChanged("UnderlineMargin");
            OnPropertyChanged("IsUnderlineAccounting");
        }

        public override void Dispose()
        {
            Underline.PreviewValueChanged -= Underline_PreviewValueChanged;
            HorizontalAlignment.PreviewValueChanged -= HorizontalAlignment_PreviewValueChanged;
            Subscript.PreviewValueChanged -= ActualFontSizeChanged;
            Superscript.PreviewValueChanged -= ActualFontSizeChanged;
            FontSize.PreviewValueChanged -= ActualFontSizeChanged;
            FontColor.PreviewValueChanged -= FontColorChanged;
            NumberFormat.PreviewValueChanged -= NumberFormat_PreviewValueChanged;

            base.Dispose();
        }

        protected override void InitializeSettingsDictionaryFromModel()
        {
            // Defaults are filled into the model's format changes before the base class builds the
            // settings from them, so the settings start from defaulted values.
            Adapter.FillInDefaultSettings(_model.FormatChanges.FormatChanges);
            base.InitializeSettingsDictionaryFromModel();

            // Variant wraps the Subscript and Superscript settings, so it is rebuilt whenever the
            // settings are reinitialized.
            Variant = new VariantViewModel(Subscript, Superscript);
        }

        public VariantViewModel Variant { get; private set; }

        #region settings

        public override Dictionary<string, StyleSettingViewModel> Settings
        {
            get
            {
                return base.Settings;
            }
            set
            {
                base.Settings = value;
                // Each assignment adds a handler to every setting in the new dictionary; handlers
                // added by earlier assignments are not removed here.
                foreach (var setting in Settings.Values)
                {
                    setting.PropertyChanged += SettingChanged;
                }
            }
        }

        private void SettingChanged(object sender, PropertyChangedEventArgs e)
        {
            var firedBySetting = sender as StyleSettingViewModel;

            // Only a setting's Enabled change affects emptiness; other property changes are
            // ignored.
            if (firedBySetting != null
                && e.PropertyName == "Enabled")
            {
                OnPropertyChanged("IsEmpty");
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if(propertyName == nameof(IsEmpty))
            {
                // The cache is cleared before the event so that the IsEmpty read just below
                // recomputes it.
                _isEmpty = null;
                OnEmptinessChanged?.Invoke(IsEmpty);
                
                // The dependent preview colours are refreshed too. These nested calls pass other
                // names, so they skip this branch and go straight to the base.
                OnPropertyChanged(nameof(FontColorPreview));
                OnPropertyChanged(nameof(SingleUnderlineColor));
                OnPropertyChanged(nameof(DoubleUnderlineColor));
            }
            base.OnPropertyChanged(propertyName);
        }

        public override bool IsEmpty
        {
            get
            {              
                if (!_isEmpty.HasValue)
                {
                    // A style with no enabled settings, including an empty dictionary, counts as
                    // empty.
                    _isEmpty = !Settings.Values.Any(setting => setting.Enabled);
                }

                return _isEmpty.Value;
            }
        }

        internal void ResetToDefault()
        {
            foreach (StyleSettingViewModel setting in Settings.Values)
            {
                setting.Reset();
            }

            // FontStyle combines the Regular, Bold, Italic and BoldItalic settings, so its
            // bindings are refreshed after those settings are reset.
            FontStyle.RefreshPropertyBindings();
        }

        public void ApplySetting(FormatChange formatChange)
        {
            string changeProperty = formatChange.Property;

            // Bold and Italic changes go to the combined FontStyle model instead of a lookup by
            // name.
            if (changeProperty == "Bold")
            {
                FontStyle.ApplySetting(formatChange);
            }
            else if (changeProperty == "Italic")
            {
                FontStyle.ApplySetting(formatChange);
            }
            else if (Settings.TryGetValue(changeProperty, out StyleSettingViewModel changedSetting))
            {
                // A property name with no matching setting is ignored without an error.
                changedSetting.ApplySetting(formatChange);
            }
        }
        #endregion
    }
}
