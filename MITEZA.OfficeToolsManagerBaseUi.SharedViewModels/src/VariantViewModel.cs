/*
 * Combines the subscript and superscript boolean settings into two mutually exclusive toggles with
 * a single FontVariants preview. Switching one on switches the other off, and both may be off.
 * Listening to both settings' EnablednessChanged means changes made directly on the settings also
 * refresh IsSubscript and IsSuperscript.
 */
using System.ComponentModel;
using System.Windows;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    // Font Style : Regular, Bold, Italic, BoldItalic.
    // Variant : Subscript, Superscript
    public class VariantViewModel : MITEZA.OfficeUi.BaseViewModel
    {
        private BooleanSettingViewModel _subscript;
        private BooleanSettingViewModel _superscript;

        public VariantViewModel(BooleanSettingViewModel subscript, BooleanSettingViewModel superscript)
        {
            _subscript = subscript;
            _superscript = superscript;

            // Combine two view model as one.
            _subscript.EnablednessChanged += EnablednessChanged;
            // Both settings now hold references to this instance through their events.
            _superscript.EnablednessChanged += EnablednessChanged;
        }

        private void EnablednessChanged(object sender, PropertyChangedEventArgs e)
        {
            // check EnablednessChanged for detail.
            OnPropertyChanged(nameof(IsSubscript));
            OnPropertyChanged(nameof(IsSuperscript));
        }

        public bool IsSubscript
        {
            get { return _subscript.Enabled; }
            set
            {
                _subscript.Enabled = value;
                if (value)
                {
                    // This also raises the superscript setting's EnablednessChanged, which
                    // re-raises both flags through EnablednessChanged here.
                    _superscript.Enabled = false;
                    OnPropertyChanged(nameof(IsSuperscript));
                }
                OnPropertyChanged(nameof(IsSubscript));
                OnPropertyChanged(nameof(PreviewValue));
            }
        }

        public bool IsSuperscript
        {
            get { return _superscript.Enabled; }
            set
            {
                _superscript.Enabled = value;
                if (value)
                {
                    _subscript.Enabled = false;
                    OnPropertyChanged(nameof(IsSubscript));
                }
                OnPropertyChanged(nameof(IsSuperscript));
                OnPropertyChanged(nameof(PreviewValue));
            }
        }

        public FontVariants PreviewValue
        {
            // Subscript wins if both are enabled, for example when both were set directly on the
            // settings.
            get { return IsSubscript ? FontVariants.Subscript : IsSuperscript ? FontVariants.Superscript : FontVariants.Normal; }
        }
    }
}
