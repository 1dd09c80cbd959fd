/*
 * Hosts the swap positions settings in a fixed 540 by 410 form. It builds a SwapPositionsViewModel
 * from the selected quick key, the adapter, the navigator and the close callback, and makes it the
 * DataContext. Unlike the other hosts, it passes no resource string to its base constructor.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint
{
    /// <summary>
    /// Interaction logic for SwapPositionsView.xaml
    /// </summary>
    public partial class SwapPositionsView : BaseOfficeWPFHost
    {
        SwapPositionsViewModel swapPositionsViewModel;
        FENDALIO.Interfaces.IOfficeToolsManagerAdapter Adapter;

        private readonly double _formWidth = 540;
        private readonly double _formHeight = 410;

        public SwapPositionsView(QuickKeyViewModel selectedQuickKeyData, FENDALIO.Interfaces.IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            InitializeComponent();

            this.FormSize = new System.Windows.Size(_formWidth, _formHeight);

            this.Adapter = adapter;
            this.swapPositionsViewModel = new SwapPositionsViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            this.DataContext = swapPositionsViewModel;
        }
    }
}
