/*
 * Hosts a dialog that edits how far the increase and decrease zoom quick keys change the zoom. The
 * view builds IncreaseDecreaseZoomViewModel, attaches a validator keyed to the increase key's
 * command id, and binds the view model as DataContext. The view model copies both step values from
 * the adapter at construction and exposes both key combinations for display. It writes the values
 * back only on save; cancel just closes, so any edits are dropped.
 */
using System.Windows.Controls;

using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Validation;
using MITEZA.PubSub;
using MITEZA.Settings.QuickKeySettings;
namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Zoom
{
    /// <summary>
    /// Interaction logic for IncreaseDecreaseZoomView.xaml
    /// </summary>
    public partial class IncreaseDecreaseZoomView : BaseOfficeWPFHost
    {
        IncreaseDecreaseZoomViewModel increaseDecreaseViewModel;
        IOfficeToolsManagerAdapter Adapter;
        public IncreaseDecreaseZoomView(QuickKeyViewModel increaseZoomQuickkey, QuickKeyViewModel decreaseZoomQuickkey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(ResourceStrings.CustomCycleEditor_MIType)
        {
            InitializeComponent();
            Adapter = adapter;
            increaseDecreaseViewModel= new IncreaseDecreaseZoomViewModel(increaseZoomQuickkey, decreaseZoomQuickkey,adapter, navigator, onClose);
            // The validator is assigned after the view model's constructor has finished, so it is
            // not available during construction.
            increaseDecreaseViewModel.Validator = new ExcelQuickKeySettingsValidator(increaseZoomQuickkey.CommandId);
            DataContext = increaseDecreaseViewModel;
        }
    }
    public class IncreaseDecreaseZoomViewModel : OTMPageViewModel
    {
        IOfficeToolsManagerAdapter Adapter;
        public string IncreaseZoomKeyMask { get; set; }
        public string DecreaseZoomKeyMask { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        private int _increaseZoomValue;
        /// <summary>
        /// The setter only stores the value; SaveZoomSettings later copies the field to
        /// Adapter.IncreaseZoomBy.
        /// </summary>
        public int IncreaseZoomValue
        {
            get { return _increaseZoomValue; }
            set
            {
                if (_increaseZoomValue != value)
                {
                    _increaseZoomValue = value;
                }
            }
        }
        private int _decreaseZoomValue;
        /// <summary>
        /// Stored the same way; SaveZoomSettings copies it to Adapter.DecreaseZoomBy.
        /// </summary>
        public int DecreaseZoomValue
        {
            get { return _decreaseZoomValue; }
            set
            {
                if (_decreaseZoomValue != value)
                {
                    _decreaseZoomValue = value;
                }
            }
        }
        /// <summary>
        /// Sets no adapter, step values, key masks or commands.
        /// </summary>
        public IncreaseDecreaseZoomViewModel() : base(null, null)
        {
        }
        public IncreaseDecreaseZoomViewModel(QuickKeyViewModel increaseZoomQuickkey, QuickKeyViewModel decreaseZoomQuickkey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose) : base(navigator, onClose)
        {
            Adapter = adapter;
            _increaseZoomValue = Adapter.IncreaseZoomBy;
            _decreaseZoomValue = adapter.DecreaseZoomBy;
            // Description puts the decrease key's text first, then a newline, then the increase
            // key's text; Category also comes from the decrease key.
            QuickKeyViewModel first = decreaseZoomQuickkey;
            QuickKeyViewModel second = increaseZoomQuickkey;
            SaveZoomSettingsCommand = new OfficeUi.Commands.RelayCommand<System.Windows.Media.Visual>(SaveZoomSettings);
            CancelZoomSettingsCommand = new OfficeUi.Commands.RelayCommand<System.Windows.Media.Visual>(CancelZoomSettings);
            IncreaseZoomKeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(increaseZoomQuickkey.KeyCombination.KeyMask, " + ", true, false);
            DecreaseZoomKeyMask = QuickKeyManager.GetParsedAndFormattedKeyCombination(decreaseZoomQuickkey.KeyCombination.KeyMask, " + ", true, false);
            Description = first.Description + "\n" + second.Description;
            Category = first.Category.ToString();
        }
        public System.Windows.Input.ICommand SaveZoomSettingsCommand { get; set; }
        /// <summary>
        /// Writes both values to the adapter and then closes; wpfControl is not used.
        /// </summary>
        private void SaveZoomSettings(System.Windows.Media.Visual wpfControl)
        {
            Adapter.IncreaseZoomBy = _increaseZoomValue;
            Adapter.DecreaseZoomBy = _decreaseZoomValue;
            Close();
        }
        public System.Windows.Input.ICommand CancelZoomSettingsCommand { get; set; }
        /// <summary>
        /// Leaves the adapter untouched, so values edited since construction are lost.
        /// </summary>
        private void CancelZoomSettings(System.Windows.Media.Visual wpfControl)
        {
            Close();
        }
        public override void Dispose()
        {
        }
    }
}
