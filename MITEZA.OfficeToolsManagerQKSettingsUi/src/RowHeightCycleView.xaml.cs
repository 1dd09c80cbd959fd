/*
 * Hosts the row-height cycle editor. The constructor loads the XAML and fixes the form at 565 by
 * 620. It then creates a RowHeightCycleViewModel from the quick key, adapter, navigator and close
 * callback and makes it the DataContext that the bindings use.
 */
namespace MITEZA
{
    namespace OfficeToolsManagerQKSettingsUi.QuickKeySettings
    {
        using MITEZA.OfficeUi.Core;
        using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
        using System.Windows;
        using FENDALIO.Interfaces;
        using MITEZA.PubSub;
        using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;

        /// <summary>
        /// Interaction logic for RowHeightCycleView.xaml
        /// </summary>
        public partial class RowHeightCycleView : BaseOfficeWPFHost
        {
            private RowHeightCycleViewModel cycleSettingsViewModel;
            private IOfficeToolsManagerAdapter Adapter;
            /// <summary>
            /// Read only in the constructor to build FormSize.
            /// </summary>
            private double _formWidth = 565;
            private double _formHeight = 620;

            public RowHeightCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) :
                base(MITEZA.Localization.ResourceStrings.CustomCycleEditor_MIType)
            {
                this.InitializeComponent();
                this.FormSize = new Size(_formWidth, _formHeight);

                this.Adapter = adapter;

                cycleSettingsViewModel = new RowHeightCycleViewModel(selectedQuickKeyData, this.Adapter, navigator, onClose);
                // Assigned after InitializeComponent so the created elements inherit it as their
                // binding source.
                this.DataContext = cycleSettingsViewModel;
            }
        }
    }
}
