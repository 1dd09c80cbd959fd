/*
 * Hosts the tools manager home page: the two-argument constructor builds an
 * OfficeToolsManagerViewModel from the adapter factory and navigator and makes it the data
 * context, and Dispose passes disposal on to that view model.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerUi.QuickKeyGrid;
using MITEZA.OfficeToolsManagerUi.RecommendationPane;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.StylesAndCyclesApi;
using System;
using System.Windows;

namespace MITEZA.OfficeToolsManagerUi
{
    /// <summary>
    /// Interaction logic for OfficeToolsManager.xaml
    /// </summary>
    public partial class OfficeToolsManager : IDisposable
    {
        private OfficeToolsManagerViewModel _viewModel;

        /// <summary>
        /// Only loads the XAML; _viewModel stays null, so ViewModel returns null and no DataContext
        /// is set.
        /// </summary>
        public OfficeToolsManager()
        {
            InitializeComponent();
        }

        public OfficeToolsManager(IAdapterFactory<IOfficeToolsManagerAdapter> adapterFactory, PubSubManager navigator)
            : this()
        {
            // The navigator is handed on so the view model and its child panes publish navigation
            // messages to the browser that owns this page.
            _viewModel = new OfficeToolsManagerViewModel(adapterFactory, navigator);
            this.DataContext = _viewModel;
        }

        public OfficeToolsManagerViewModel ViewModel
        {
            get { return _viewModel; }
        }

        public void Dispose()
        {
            _viewModel.Dispose();
        }
    }
}
