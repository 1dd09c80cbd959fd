/*
 * Code-behind that loads the XAML, fixes the form at 565 by 610, and binds the window to a new
 * MultipleCycleViewModel built from the given quick key and services.
 */
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using static MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    /// <summary>
    /// Interaction logic for MultipleCycleView.xaml
    /// </summary>
    public partial class MultipleCycleView : BaseOfficeWPFHost
    {
        MultipleCycleViewModel cycleSettingsViewModel;
        private double _formWidth = 565;
        private double _formHeight = 610;
        private IOfficeToolsManagerAdapter Adapter;

        public MultipleCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, 
            CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            // InitializeComponent runs before DataContext is assigned, so the XAML elements exist
            // when the view model is attached to them.
            InitializeComponent();
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            Adapter = adapter;
            cycleSettingsViewModel = new MultipleCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            this.DataContext = cycleSettingsViewModel;
        }
    }
   
}
