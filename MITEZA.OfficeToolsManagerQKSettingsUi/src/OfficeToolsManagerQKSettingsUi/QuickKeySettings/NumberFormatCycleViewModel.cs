/*
 * Supplies NumberFormatViewModel with the standard number-format styles plus a trailing "Custom"
 * entry, and makes the first key the default style.
 */
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using System.Collections.Generic;
using System.Linq;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Shared;
using MITEZA.PubSub;
using static MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    public class NumberFormatCycleViewModel : NumberFormatViewModel
    {
        /// <summary>
        /// Initialised once per type. The entries are built and "Custom" is added a single time,
        /// however many view models are created.
        /// </summary>
        static Dictionary<string, string> NUMBER_FORMAT_STYLES = GetNumberFormatStyles();

        private static Dictionary<string, string> GetNumberFormatStyles()
        {
            Dictionary<string, string> quickKeyStyles = QuickKeyCycleDefaultOptions.NumberFormatStyles;
            // Added after the default styles. With no removals, a dictionary enumerates in
            // insertion order, so this entry is the one the base class reads through Last() as the
            // custom-format marker. Add throws ArgumentException if the key "Custom" is already
            // present.
            quickKeyStyles.Add("Custom", ResourceStrings.Excel_QKSettings_CustomFormat);
            return quickKeyStyles;
        }
        public NumberFormatCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator,
            CloseDelegate onClose)
            :
            base(NUMBER_FORMAT_STYLES, ResourceStrings.Excel_QKSettings_NumberFormatCycle_Title, NUMBER_FORMAT_STYLES.Keys.ToList()[0], selectedQuickKeyViewModel, adapter, navigator, onClose)
        {
        }
    }
}
