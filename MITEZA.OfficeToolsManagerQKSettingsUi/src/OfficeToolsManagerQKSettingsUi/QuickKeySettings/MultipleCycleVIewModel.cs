/*
 * Sets up the multiple-format cycle editor by reusing NumberFormatViewModel with the
 * MultipleFormatStyles options and its own title.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using System.Linq;
using MITEZA.Localization;
using MITEZA.PubSub;
using static MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings

{
    public class MultipleCycleViewModel : NumberFormatViewModel
    {
        /// <summary>
        /// The default style is the second key of MultipleFormatStyles in enumeration order (index
        /// 1 of Keys.ToList()). The dictionary therefore needs at least two entries, or
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        public MultipleCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator,
             CloseDelegate onClose) : base(QuickKeyCycleDefaultOptions.MultipleFormatStyles, ResourceStrings.Excel_QKSettings_MultipleCycle_Title,
                 QuickKeyCycleDefaultOptions.MultipleFormatStyles.Keys.ToList()[1],  selectedQuickKeyViewModel, adapter, navigator, onClose)

        {
        }
    }
}
