/*
 * Hosts the change-source window. It creates a fresh PubSubManager and hands it to its view model,
 * so each window gets its own message channel. One constructor takes a built initialize model and
 * adapter, switches the form to borderless and sets no size. The other takes selected ids and an
 * adapter factory and sizes the form from the width and height fields. Dispose forwards to the
 * view model when it implements IDisposable.
 */
using System;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using System.Windows;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Api;
using MITEZA.OfficeUi;
using System.Windows.Interactivity;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MITEZA.PubSub;

namespace MITEZA.LinkingUi.ChangeSource
{
    /// <summary>
    /// Interaction logic for ChangeSourceView.xaml
    /// </summary>
    public partial class ChangeSourceView : BaseOfficeWPFHost, IDisposable
    {
        private PubSubManager _pubSub;

        public ChangeSourceView(ApiChangeSourceInitializeModel model, ILinkingAdapter adapter, OfficeApplicationType appType, bool isNewVersionDetected)
        {
            InitializeComponent();
            _pubSub = new PubSubManager();
            this.DataContext = new ChangeSourceViewModel(model, _pubSub, adapter, appType, isNewVersionDetected);
            this.FormStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        public ChangeSourceView(List<string> selectedIds, IAdapterFactory<ILinkingAdapter> adapterFactory, OfficeApplicationType appType, bool isNewVersionDetected)
        {
            InitializeComponent();
            // Instance field initializers run before the constructor body, so both fields already
            // hold 700 here even though they are declared below.
            FormSize = new System.Windows.Size(_formWidth, _formHeight);
            _pubSub = new PubSubManager();
            this.DataContext = new ChangeSourceViewModel(selectedIds, _pubSub, adapterFactory, appType, isNewVersionDetected);
        }

        private double _formWidth = 700;
        private double _formHeight = 700;
        public override void Dispose()
        {
            // The data context is read with as, so a view model that is not IDisposable is skipped
            // instead of throwing.
            IDisposable viewModel = this.DataContext as IDisposable;
            if (viewModel != null)
            {
                viewModel.Dispose();
                viewModel = null;
            }
        }
    }
}
