/*
 * Edits the website URL stored for one launch-website quick key. The constructor reads the current
 * URL from the adapter by the quick key's command id and attaches LaunchWebsiteValidator. Save
 * writes the URL back under the same id and closes, and Cancel closes without writing. Validation
 * display stays off until the first save attempt.
 */
using System.Windows.Input;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Validation;
using MITEZA.PubSub;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.LaunchWebsite
{
    internal class LaunchWebsiteViewModel : OTMPageViewModel
    {
        private string _websiteUrl;
        private bool _showValidation;

        /// <summary>
        /// The parameterless constructor wires in the mock adapter and mock quick key from the
        /// Designer namespace, with no navigator and no close callback.
        /// </summary>
        public LaunchWebsiteViewModel()
            : this(new MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter(), MITEZA.OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapter.GetMockLaunchWebsiteQuickKey(), null, null)
        {
        }
        public LaunchWebsiteViewModel(FENDALIO.Interfaces.IOfficeToolsManagerAdapter adapter, QuickKeyViewModel launchWebsiteQuickKeyVM, MITEZA.PubSub.PubSubManager navigator, CloseDelegate onClose) : base(navigator, onClose)
        {
            this.Adapter = adapter;
            this.LaunchWebsiteQuickKeyVM = launchWebsiteQuickKeyVM;
            this.WebsiteUrl = this.Adapter.GetLaunchWebsiteSettingByCommandId(this.LaunchWebsiteQuickKeyVM.CommandId);
            this.Validator = new LaunchWebsiteValidator();
            // Starts hidden so the form shows no error before the user tries to save.
            this.ShowValidation = false;

            this.SaveCommand = new RelayCommand<BaseOfficeWPFHost>(Save);
            this.CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
        }

        public QuickKeyViewModel LaunchWebsiteQuickKeyVM { get; private set; }

        public string WebsiteUrl
        {
            get { return _websiteUrl; }
            set
            {
                // Raises the change notification only when the text actually differs.
                if (_websiteUrl != value)
                {
                    _websiteUrl = value;
                    OnPropertyChanged("WebsiteUrl");
                }
            }
        }

        public bool ShowValidation
        {
            get { return _showValidation; }
            set
            {
                if (_showValidation != value)
                {
                    _showValidation = value;
                    OnPropertyChanged("ShowValidation");
                }
            }
        }

        public ICommand SaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        FENDALIO.Interfaces.IOfficeToolsManagerAdapter Adapter { get; set; }

        private void Save(BaseOfficeWPFHost window)
        {
            // Turned on before the error check so that a rejected save shows the validator's
            // message. With no errors, the URL is stored under the quick key's command id and the
            // form closes.
            this.ShowValidation = true;
            if (!this.HasErrors)
            {
                this.Adapter.SetLaunchWebsiteSettingByCommandId(this.LaunchWebsiteQuickKeyVM.CommandId, this.WebsiteUrl);
                this.Close();
            }
        }

        private void Cancel(BaseOfficeWPFHost window)
        {
            this.Close();
        }

        public override void Dispose()
        {
        }
    }
}
