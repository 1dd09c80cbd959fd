/*
 * A style setting whose stored value is a true/false string that always mirrors its enabled flag.
 * Incoming format changes are reduced to one flag, which is written back only when it differs.
 */
using FENDALIO.Interfaces;
using System;
using System.Runtime.CompilerServices;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class BooleanSettingViewModel : StyleSettingViewModel
    {
        public BooleanSettingViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter) : base(formatChange, adapter)
        {
        }
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // Keeps the model string in step with the flag, so enabling stores "True" and
                // disabling stores "False".
                Model.Enabled = value;
                Model.Value = value.ToString();
                OnPropertyChanged();
                OnPropertyChanged("PreviewValue");
            }
        }
        public override void ApplySetting(FormatChange formatChange)
        {
            // A disabled change, a value that does not parse (such as "yes") and "False" all give
            // false. Only an enabled change whose value parses as true enables the setting.
            bool enabled = formatChange.Enabled && Boolean.TryParse(formatChange.Value, out bool value) && value;
            if (this.Enabled != enabled)
            {
                Enabled = enabled;
            }
        }
    }
}
