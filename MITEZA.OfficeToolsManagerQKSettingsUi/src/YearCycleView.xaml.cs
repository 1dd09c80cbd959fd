/*
 * Hosts the year-format cycle editor. The constructor loads the XAML, fixes the form at 565 by 620
 * and creates a YearCycleViewModel from the quick key, adapter, navigator and close callback. That
 * view model becomes the DataContext that the bindings use.
 */
namespace MITEZA
{
    namespace OfficeToolsManagerQKSettingsUi.QuickKeySettings
    {
        using FENDALIO.Interfaces;
        using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
        using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
        using MITEZA.OfficeUi.Core;
        using MITEZA.PubSub;

        /// <summary>
        /// Interaction logic for YearCycleView.xaml
        /// </summary>
        public partial class YearCycleView : BaseOfficeWPFHost
        {
            private YearCycleViewModel cycleSettingsViewModel;
            private IOfficeToolsManagerAdapter Adapter;
            private double _formWidth = 565;
            /// <summary>
            /// Read only in the constructor to size the form.
            /// </summary>
            private double _formHeight = 620;

            public YearCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : 
                base(MITEZA.Localization.ResourceStrings.CustomCycleEditor_MIType)
            {
                this.InitializeComponent();
                this.FormSize = new System.Windows.Size(_formWidth, _formHeight);

                this.Adapter = adapter;

                cycleSettingsViewModel = new YearCycleViewModel(selectedQuickKeyData, this.Adapter, navigator, onClose);
                // Set after InitializeComponent so the new elements inherit it.
                this.DataContext = cycleSettingsViewModel;
            }
        }
    }
}
