/*
 * Hosts the cloud-linking feature-discovery dialog under a localized header passed to the base
 * host. Both constructors fix the form at 620 by 415. They differ only in where the view model
 * gets its adapter: a factory, or an instance the caller already holds. Dispose forwards to the
 * view model.
 */
using System;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using System.Windows;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using MITEZA.OfficeUi;

namespace MITEZA.LinkingUi.CloudLinking.FeatureDiscovery
{
    /// <summary>
    /// Interaction logic for FeatureDiscoveryView.xaml
    /// </summary>
    public partial class FeatureDiscoveryView : BaseOfficeWPFHost, IDisposable
    {
        public FeatureDiscoveryView(IAdapterFactory<ILinkingAdapter> adapterFactory) : base(ResourceStrings.CloudLinkingFileDetectedHeader)
        {
            InitializeComponent();
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            DataContext = new FeatureDiscoveryViewModel(adapterFactory);
        }
        public FeatureDiscoveryView(ILinkingAdapter adapter) : base(ResourceStrings.CloudLinkingFileDetectedHeader)
        {
            InitializeComponent();
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            DataContext = new FeatureDiscoveryViewModel(adapter);
        }

        private double _formWidth = 620;
        private double _formHeight = 415;
        public override void Dispose()
        {
            // The view model cleans up the adapter only when it came from the factory constructor,
            // so an adapter passed in by a caller stays usable after this dialog closes.
            IDisposable viewModel = this.DataContext as IDisposable;
            if (viewModel != null)
            {
                viewModel.Dispose();
                viewModel = null;
            }
        }
    }
}
