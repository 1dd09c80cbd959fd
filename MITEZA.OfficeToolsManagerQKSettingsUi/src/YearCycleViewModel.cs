/*
 * Sets up the shared number-format cycle editor for year formats. It supplies the year style
 * table, the title and a default step taken from the table.
 */
namespace MITEZA
{
    namespace OfficeToolsManagerQKSettingsUi.QuickKeySettings
    {
        using MITEZA.Localization;
        using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
        using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
        using FENDALIO.Interfaces;
        using MITEZA.OfficeUi.Validation;
        using System.Linq;
        using MITEZA.PubSub;

        public class YearCycleViewModel : NumberFormatViewModel
        {
            /// <summary>
            /// ElementAt(4) takes the fifth key in enumeration order. It throws
            /// ArgumentOutOfRangeException if the table has fewer than five entries.
            /// </summary>
            public YearCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
                : base(QuickKeyCycleDefaultOptions.YearFormatStyles, ResourceStrings.Excel_QKSettings_YearCycle_Title, QuickKeyCycleDefaultOptions.YearFormatStyles.Keys.ToList().ElementAt(4), selectedQuickKeyViewModel, adapter, navigator, onClose) { }
        }
    }
}
