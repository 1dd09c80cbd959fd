/*
 * Hosts the vertical alignment cycle editor in a fixed-size WPF host. The constructor loads the
 * XAML, sets the form size, and binds a new VerticalAlignmentCycleViewModel built from the same
 * quick key, adapter, navigator and close callback.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.PubSub;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Alignment
{
    public partial class VerticalAlignmentCycleView : BaseOfficeWPFHost
    {
        /// <summary>
        /// These two values are combined into FormSize in the constructor, so changing them resizes
        /// the editor form.
        /// </summary>
        private double _formWidth = 565;
        private double _formHeight = 620;

        private VerticalAlignmentCycleViewModel cycleSettingsViewModel;
        private IOfficeToolsManagerAdapter Adapter;

        public VerticalAlignmentCycleView(QuickKeyViewModel selectedQuickKeyData, IOfficeToolsManagerAdapter adapter,
                  PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
                  : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            // Runs before the data context is assigned, so the XAML elements exist when the
            // bindings resolve.
            InitializeComponent();
            FormSize = new Size(_formWidth, _formHeight);
            Adapter = adapter;
            cycleSettingsViewModel = new VerticalAlignmentCycleViewModel(selectedQuickKeyData, adapter, navigator, onClose);
            DataContext = cycleSettingsViewModel;
        }
    }
}
