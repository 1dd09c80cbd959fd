/*
 * Backs the feature-discovery dialog with two bound checkboxes and an OK command. Both start as
 * "show again" and "configure cloud sync". OK stores the do-not-show choice through the adapter
 * and closes the host with Yes or No, so the caller reads the sync choice from the dialog result.
 * The _disposeAdapter flag records whether this instance created the adapter and so must clean it
 * up.
 */
using System;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using System.Windows.Input;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using FENDALIO.Linking;
using System.Windows;
using FENDALIO.Linking.Api;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;

namespace MITEZA.LinkingUi.CloudLinking.FeatureDiscovery
{
    public class FeatureDiscoveryViewModel : NotifyPropertyChanged, IDisposable
    {
        private bool _configureCloudSync;
        private bool _doNotShow;
        private bool _disposeAdapter;

        private ILinkingAdapter _adapter; 

        public FeatureDiscoveryViewModel(IAdapterFactory<ILinkingAdapter> adapterFactory)
        {
            _adapter = adapterFactory.CreateAdapter();
            // The factory built this adapter, so this instance owns it and Dispose will call
            // Cleanup.
            _disposeAdapter = true;

            DoNotShow = false;
            ConfigureCloudSync = true;

            OKCommand = new RelayCommand<BaseOfficeWPFHost>(OK);
        }

        public FeatureDiscoveryViewModel(ILinkingAdapter adapter)
        {
            _adapter = adapter;
            // The caller owns this adapter, so Dispose leaves it alone.
            _disposeAdapter = false;

            DoNotShow = false;
            ConfigureCloudSync = true;

            OKCommand = new RelayCommand<BaseOfficeWPFHost>(OK);
        }

        public ICommand OKCommand { get; private set; }
        private void OK(BaseOfficeWPFHost wpfView)
        {
            // Only a ticked box is written, so leaving it unticked never stores false and does not
            // clear an earlier stored setting.
            if (DoNotShow)
                _adapter.SetCloudLinkingDoNotShow(DoNotShow);
            if (ConfigureCloudSync)
                wpfView.Close(System.Windows.Forms.DialogResult.Yes);
            else
                wpfView.Close(System.Windows.Forms.DialogResult.No);
        }

        public bool ConfigureCloudSync
        {
            get { return _configureCloudSync; }
            set
            {
                _configureCloudSync = value;
                OnPropertyChanged("ConfigureCloudSync");
            }
        }

        public bool DoNotShow
        {
            get { return _doNotShow; }
            set
            {
                _doNotShow = value;
                OnPropertyChanged("DoNotShow");
            }
        }

        public void Dispose()
        {
            // Nulling the field after Cleanup makes a second Dispose call do nothing.
            if (_adapter != null && _disposeAdapter)
            {
                _adapter.Cleanup();
                _adapter = null;
            }
        }
    }
}
