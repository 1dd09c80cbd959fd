/*
 * A boolean setting that also exposes a WPF text decoration preview: strikethrough when enabled,
 * none otherwise.
 */
using FENDALIO.Interfaces;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class StrikeThroughSettingViewModel : BooleanSettingViewModel
    {
        public StrikeThroughSettingViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter) : base(formatChange, adapter)
        {
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            // Every Enabled notification, including the one the inherited setter raises, also
            // raises CastedPreviewValue, so the preview follows the flag.
            if (propertyName == "Enabled")
            {
                OnPropertyChanged("CastedPreviewValue");
            }
        }

        public TextDecorationCollection CastedPreviewValue
        {
            get
            {
                if (!Enabled)
                {
                    return new TextDecorationCollection();
                }
                return TextDecorations.Strikethrough;
            }
        }
    }
}
