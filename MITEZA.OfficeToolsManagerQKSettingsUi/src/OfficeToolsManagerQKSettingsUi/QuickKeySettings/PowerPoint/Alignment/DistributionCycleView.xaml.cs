/*
 * Hosts the distribution cycle editor in a fixed 565 by 620 form. It builds a
 * DistributionCycleViewModel from the selected quick key, the adapter, the navigator and the close
 * callback, and makes it the DataContext so the XAML bindings reach it. A localized resource
 * string is passed to the base host.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.Localization;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint.Alignment
{
    /// <summary>
    /// Interaction logic for DistributionCycleView.xaml
    /// </summary>
    public partial class DistributionCycleView : BaseOfficeWPFHost
    {
        DistributionCycleViewModel cycleSettingsViewModel;
        FENDALIO.Interfaces.IOfficeToolsManagerAdapter Adapter;

        private readonly double _formWidth = 565;
        private readonly double _formHeight = 620;

        public DistributionCycleView(QuickKeyViewModel selectedQuickKeyData, FENDALIO.Interfaces.IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) 
            : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            InitializeComponent();

            this.FormSize = new Size(_formWidth, _formHeight);
            this.Adapter = adapter;
            this.cycleSettingsViewModel = new DistributionCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            // InitializeComponent runs first, so the bindings declared in the markup resolve
            // against this view model as soon as it is assigned.
            this.DataContext = cycleSettingsViewModel;
        }
    }
}
