/*
 * Sets up the shared number-format cycle editor for percent formats. It supplies the percent style
 * table, the caption and a default step taken from that table.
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

        public class PercentCycleViewModel : NumberFormatViewModel
        {
            /// <summary>
            /// ElementAt(1) takes the table's second key in enumeration order. It throws
            /// ArgumentOutOfRangeException if the table has fewer than two entries.
            /// </summary>
            public PercentCycleViewModel(QuickKeyViewModel selectedQuickKeyViewModel, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
                : base(QuickKeyCycleDefaultOptions.PercentCycleStyles, ResourceStrings.PercentCycleCaption, QuickKeyCycleDefaultOptions.PercentCycleStyles.Keys.ToList().ElementAt(1), selectedQuickKeyViewModel, adapter, navigator, onClose) { }
        }
    }
}
