/*
 * Hosts the increase and decrease shape-size settings in a fixed 530 by 400 form. It builds the
 * view model from the two quick keys, the adapter, the navigator and the close callback, attaches
 * a validator, and then sets the DataContext. The view model therefore already carries its
 * validator when the bindings first resolve.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.Localization;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.PowerPoint.ShapeSize
{
    /// <summary>
    /// Interaction logic for IncreaseDecreaseShapeSizeView.xaml
    /// </summary>
    public partial class IncreaseDecreaseShapeSizeView : BaseOfficeWPFHost
    {
        IncreaseDecreaseShapeSizeViewModel increaseDecreaseViewModel;
        IOfficeToolsManagerAdapter Adapter;

        private readonly double _formWidth = 530;
        private readonly double _formHeight = 400;

        public IncreaseDecreaseShapeSizeView(QuickKeyViewModel increaseShapeQuickkey, QuickKeyViewModel decreaseZoomQuickkey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
            : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            InitializeComponent();

            this.FormSize = new Size(_formWidth, _formHeight);
            this.Adapter = adapter;
            this.increaseDecreaseViewModel = new IncreaseDecreaseShapeSizeViewModel(increaseShapeQuickkey, decreaseZoomQuickkey, adapter, navigator, onClose);
            // The validator is keyed to the increase quick key's command id alone. It is assigned
            // after the view model's constructor has run, so that constructor cannot use it.
            this.increaseDecreaseViewModel.Validator = new PowerPointQuickKeySettingsValidator(increaseShapeQuickkey.CommandId);
            this.DataContext = increaseDecreaseViewModel;
        }
    }
}
