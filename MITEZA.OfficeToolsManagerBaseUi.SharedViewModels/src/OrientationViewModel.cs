/*
 * A style setting holding an orientation that accepts only whole numbers from -90 through 90.
 */
using FENDALIO.Interfaces;
using System;
using System.Runtime.CompilerServices;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class OrientationViewModel : StyleSettingViewModel
    {
        public OrientationViewModel(FormatChange formatChange, IStylesAndCyclesAdapter adapter) : base(formatChange, adapter)
        {
        }

        public override void ApplySetting(FormatChange formatChange)
        {
            // A disabled, non-integer or out-of-range change such as "120" leaves Value unchanged;
            // "-45" is stored as given.
            if (formatChange.Enabled &&
                Int32.TryParse(formatChange.Value, out int orientation) &&
                orientation <= 90 &&
                orientation >= -90)
            {
                Value = formatChange.Value;
            }
        }
    }
}
