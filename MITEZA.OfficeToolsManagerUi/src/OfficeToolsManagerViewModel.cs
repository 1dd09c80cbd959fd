/*
 * View model for the tools manager home page. It gets its adapter from the factory and builds a
 * quick key grid and a recommendation pane that share that adapter, a lazily created
 * styles-and-cycles adapter and the navigator. When the adapter raises SettingsImported or
 * CustomCyclesUpdated, ReloadOTMUi disposes both panes and builds new ones, and the property
 * setters raise change notifications so the view rebinds. Dispose disposes the panes and unhooks
 * the adapter events.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerUi.QuickKeyGrid;
using MITEZA.OfficeToolsManagerUi.RecommendationPane;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.StylesAndCyclesApi;
using System;
using System.Windows.Input;

namespace MITEZA.OfficeToolsManagerUi
{
    /// <summary>
    /// Provides viewmodel logic for the OfficeToolsManager page and its corresponding xaml file
    /// </summary>
    public class OfficeToolsManagerViewModel : OTMPageViewModel
    {
        private QuickKeyGridViewModel _quickKeyGrid;
        private RecommendationPaneViewModel _recommendationPane;
        private StylesAndCyclesAdapter _scAdapter;

        /// <summary>
        /// Uses a mock adapter factory and no navigator.
        /// </summary>
        public OfficeToolsManagerViewModel()
            : this(new OfficeToolsManagerBaseUi.Designer.MockOfficeToolsManagerAdapterFactory(), null)
        {
        }

        public OfficeToolsManagerViewModel(IAdapterFactory<IOfficeToolsManagerAdapter> adapterFactory, PubSubManager navigator)
            : base(navigator)
        {
            // Adapter must be set before ScAdapter is first read, because ScAdapter passes Adapter
            // to the styles-and-cycles factory.
            this.Adapter = adapterFactory.CreateAdapter();
            this.Adapter.SettingsImported += this.ReloadOTMUi;
            this.Adapter.CustomCyclesUpdated += Adapter_CustomCyclesUpdated;

            // This first read of ScAdapter creates it, and both panes receive the same instance.
            this.QuickKeyGrid = new QuickKeyGridViewModel(this.Adapter, this.ScAdapter, navigator);
            this.RecommendationPane = new RecommendationPaneViewModel(this.Adapter, this.ScAdapter, navigator);
            this.CloseCommand = new RelayCommand<object>(this.CloseWindow);
        }

        private void Adapter_CustomCyclesUpdated(object sender, EventArgs e)
        {
            this.ReloadOTMUi();
        }

        /// <summary>
        /// Old panes are disposed before replacement; _scAdapter is kept, so the rebuilt panes
        /// share the existing styles-and-cycles adapter.
        /// </summary>
        private void ReloadOTMUi()
        {
            DisposeViews();
            this.QuickKeyGrid = new QuickKeyGridViewModel(this.Adapter, this.ScAdapter, this.Navigator);
            this.RecommendationPane = new RecommendationPaneViewModel(this.Adapter, this.ScAdapter, this.Navigator);
        }

        public override void Dispose()
        {
            DisposeViews();
            // Handlers are only unhooked when an adapter exists; the panes are disposed either
            // way.
            if (Adapter != null)
            {
                this.Adapter.SettingsImported -= this.ReloadOTMUi;
                this.Adapter.CustomCyclesUpdated -= Adapter_CustomCyclesUpdated;
            }
        }

        private void DisposeViews()
        {
            if (this.QuickKeyGrid != null)
            {
                this.QuickKeyGrid.Dispose();
            }

            if (this.RecommendationPane != null)
            {
                this.RecommendationPane.Dispose();
            }
        }

        public QuickKeyGridViewModel QuickKeyGrid
        {
            get
            {
                return this._quickKeyGrid;
            }

            private set
            {
                this._quickKeyGrid = value;
                this.OnPropertyChanged("QuickKeyGrid");
            }
        }

        public RecommendationPaneViewModel RecommendationPane
        {
            get
            {
                return this._recommendationPane;
            }

            private set
            {
                this._recommendationPane = value;
                this.OnPropertyChanged("RecommendationPane");
            }
        }

        public ICommand CloseCommand { get; private set; }

        protected IOfficeToolsManagerAdapter Adapter { get; set; }

        /// <summary>
        /// Created on first access and then reused for the life of this view model, including
        /// across reloads.
        /// </summary>
        private StylesAndCyclesAdapter ScAdapter
        {
            get
            {
                if (this._scAdapter == null)
                {
                    this._scAdapter = StylesAndCyclesAdapterFactory.Instance.CreateAdapter(Adapter);
                }

                return this._scAdapter;
            }
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void CloseWindow(object dummy)
        {
            this.Close();
        }

        /// <summary>
        /// Called by the browser window while it closes, before the base closing logic.
        /// </summary>
        public void AutobackupSettings()
        {
            this.Adapter.InvokeAutoBackUpAction();
        }
    }
}
