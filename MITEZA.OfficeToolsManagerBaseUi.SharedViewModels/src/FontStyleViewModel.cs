/*
 * Combines four boolean child settings (regular, bold, italic, bold-italic) into one font style
 * setting whose Value names the active style and which feeds WPF font previews.
 * RefreshPropertyBindings reads the children into Value and Enabled. The OnPropertyChanged
 * override goes the other way: whenever Value or Enabled is raised, it clears all four children
 * and enables the one matching Value. The base model is built from a fixed change named
 * FontStyleDummy with value Regular, disabled.
 */
using FENDALIO.Interfaces;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class FontStyleViewModel : StyleSettingViewModel
    {
        private BooleanSettingViewModel _regular;
        private BooleanSettingViewModel _bold;
        private BooleanSettingViewModel _italic;
        private BooleanSettingViewModel _boldItalic;

        public FontStyleViewModel(
            BooleanSettingViewModel regular, 
            BooleanSettingViewModel bold,
            BooleanSettingViewModel italic,
            BooleanSettingViewModel bolditalic,
            IStylesAndCyclesAdapter adapter
            ) : base(new FormatChange("FontStyleDummy", "Regular", false), adapter)
        {
            _regular = regular;
            _bold = bold;
            _italic = italic;
            _boldItalic = bolditalic;

            RefreshPropertyBindings();
        }

        /// <summary>
        /// Precedence is bold-italic, then bold, then italic. With none set, Value becomes
        /// "Regular" and Enabled follows the regular child. The Value and Enabled notifications at
        /// the end run the override, which resets the children to match Value, or clears them all
        /// if Enabled is false.
        /// </summary>
        public void RefreshPropertyBindings()
        {
            if(_boldItalic.Enabled)
            {
                Value = "BoldItalic";
            }
            else if(_bold.Enabled)
            {
                Value = "Bold";
            }
            else if(_italic.Enabled)
            {
                Value = "Italic";
            }
            else
            {
                // Bypasses the Value setter, so _regular is read on the next line before anything
                // can clear the children.
                Model.Value = "Regular";
                Enabled = _regular.Enabled;
            }
            OnPropertyChanged("Value");
            OnPropertyChanged("PreviewValue");
            OnPropertyChanged("Enabled");
            OnPropertyChanged("FontStylePreview");
            OnPropertyChanged("FontWeightPreview");
        }

        /// <summary>
        /// Each assignment goes through the child's Enabled setter, which also writes "False" to
        /// that child's model value.
        /// </summary>
        private void DisableAll()
        {
            _bold.Enabled = false;
            _italic.Enabled = false;
            _boldItalic.Enabled = false;
            _regular.Enabled = false;
        }

        /// <summary>
        /// Resets the three styled children, resets and enables regular, then rebuilds Value and
        /// Enabled from the children.
        /// </summary>
        public override void ResetAndEnable()
        {
            _bold.Reset();
            _italic.Reset();
            _boldItalic.Reset();
            _regular.ResetAndEnable();
            RefreshPropertyBindings();
        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            // Clears all four children; one is set again only when this setting is enabled, and
            // any unrecognised Value falls back to regular.
            if (propertyName == "Value" || propertyName == "Enabled")
            {
                DisableAll();

                if(Enabled)
                {
                    switch (Value)
                    {
                        case "BoldItalic":
                            _boldItalic.Enabled = true;
                            break;
                        case "Bold":
                            _bold.Enabled = true;
                            break;
                        case "Italic":
                            _italic.Enabled = true;
                            break;
                        default:
                            _regular.Enabled = true;
                            break;
                    }
                }

                OnPropertyChanged("FontStylePreview");
                OnPropertyChanged("FontWeightPreview");
            }
            
            // A PreviewValue change also refreshes the two WPF previews.
            if(propertyName == "PreviewValue" )
            {
                OnPropertyChanged("FontStylePreview");
                OnPropertyChanged("FontWeightPreview");
            }
        }

        /// <summary>
        /// Merges one incoming Bold or Italic change with the other axis as currently shown. For
        /// example, with bold on, an incoming Italic "True" gives bold-italic. A disabled change is
        /// ignored. A change for any other property leaves both axes false, so all children end up
        /// cleared. Convert.ToBoolean treats a null value as false and throws FormatException on
        /// text other than true or false.
        /// </summary>
        public override void ApplySetting(FormatChange formatChange)
        {
            if (formatChange.Enabled)
            {
                bool enableBold = false;
                bool enableItalic = false;

                if(formatChange.Property == "Bold")
                {
                    enableBold = Convert.ToBoolean(formatChange.Value);
                    enableItalic = _italic.Enabled || _boldItalic.Enabled;
                }
                else if(formatChange.Property == "Italic")
                {
                    enableItalic = Convert.ToBoolean(formatChange.Value);
                    enableBold = _bold.Enabled || _boldItalic.Enabled;
                }
                DisableAll();
                if(enableBold)
                {
                    if(enableItalic)
                    {
                        _boldItalic.Enabled = true;
                    }
                    else
                    {
                        _bold.Enabled = true;
                    }
                }
                else if(enableItalic)
                {
                    _italic.Enabled = true;
                }
                RefreshPropertyBindings();
            }
        }
        /// <summary>
        /// Italic when the italic or bold-italic child is enabled; FontWeightPreview likewise turns
        /// bold for bold or bold-italic.
        /// </summary>
        public FontStyle FontStylePreview 
        { 
            get
            {
                FontStyle style = FontStyles.Normal;

                if(_italic.Enabled || _boldItalic.Enabled)
                {
                    style = FontStyles.Italic;
                }

                return style;
            }
        }
        public FontWeight FontWeightPreview
        {
            get
            {
                FontWeight weight = FontWeights.Regular;

                if (_bold.Enabled || _boldItalic.Enabled)
                {
                    weight = FontWeights.Bold;
                }

                return weight;
            }
        }
    }
}
