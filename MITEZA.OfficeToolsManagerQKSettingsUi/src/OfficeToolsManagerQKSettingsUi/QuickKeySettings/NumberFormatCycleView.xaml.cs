/*
 * Code-behind for the number-format cycle editor. It loads the XAML, sets a 565 by 610 form size
 * and binds a new NumberFormatCycleViewModel as DataContext. Its title comes from
 * ResourceStrings.CustomCycleEditor_MIType, which is passed to the base host.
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
    /// Interaction logic for NumberFormatCycleView.xaml
    /// </summary>
    public partial class NumberFormatCycleView : BaseOfficeWPFHost
    {
        NumberFormatCycleViewModel cycleSettingsViewModel;
        private double _formWidth = 565;
        private double _formHeight = 610;
        private IOfficeToolsManagerAdapter Adapter;

        public NumberFormatCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, 
            CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            InitializeComponent();
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            Adapter = adapter;
            // Each view builds its own view model from the quick key, so two open views never
            // share cycle state through this field.
            cycleSettingsViewModel = new NumberFormatCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            this.DataContext = cycleSettingsViewModel;
        }
    }
   
}
