using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.PubSub;
using MITEZA.ScenariosUi;
using MITEZA.ScenariosUi.CreateScenario;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi;

namespace MITEZA.ScenariosUi
{
    /// <summary>
    /// ScenarioManagerView is a WPF host class for Scenario Manager
    /// </summary>
    public partial class ScenarioManagerView : BaseOfficeWPFHost
    {
        #region Private Properties 

        /// <summary>
        /// ViewModel for the Scenario Manager View
        /// </summary>
        private ScenarioManagerViewModel _viewModel;
        /// <summary>
        /// Initial host form size in device-independent units, passed to FormSize in the
        /// constructor.
        /// </summary>
        private double _formWidth = 650d;
        private double _formHeight = 500d;

        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="ScenarioManagerView" /> class.
        /// </summary>
        public ScenarioManagerView(IAdapterFactory<IScenarioAdapter> adapterFactory) : base(ResourceStrings.ScenarioManager_WindowTitle)
        {
            // The view model is built after InitializeComponent and assigned to DataContext last,
            // so bindings resolve once against a fully constructed view model.
            InitializeComponent();
            this._viewModel = new ScenarioManagerViewModel(adapterFactory);
            FormSize = new Size(_formWidth, _formHeight);

            this.DataContext = this._viewModel;
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// The view model owns the adapter and the pub/sub subscriptions, so disposing it releases
        /// both.
        /// </summary>
        public override void Dispose()
        {
            if (this._viewModel != null)
                this._viewModel.Dispose();
        }

        #endregion
    }
}
