/*
 * Owns the adapter and the PubSubManager for one scenario manager window and chooses which page
 * view model is current. At start it shows the manage page if the adapter reports scenarios,
 * otherwise the create page. After that, CreateScenarioCommand and the CreateScenarioView,
 * ManageScenarioView and EditScenarioView messages published by the pages replace the page. The
 * CurrentViewModel setter disposes the previous page on each replacement. IsManage records which
 * kind of page is showing and gates the create command.
 */
using MITEZA.PubSub;
using System;
using System.Windows.Input;
using MITEZA.OfficeUi.Commands;
using MITEZA.ScenariosUi.Models;
using MITEZA.OfficeUi;
using FENDALIO.Interfaces;
using MITEZA.Localization;

namespace MITEZA.ScenariosUi
{
    public class ScenarioManagerViewModel : NotifyPropertyChanged, IDisposable
    {
        private IScenarioAdapter _adapter;
        private PubSubManager _pubSub;
        /// <summary>
        /// Typed as NotifyPropertyChanged so it can hold either page. When replaced, it is disposed
        /// if it implements IDisposable.
        /// </summary>
        private NotifyPropertyChanged _currentViewModel;
        private bool _isManage;


        /// <summary>
        /// Initializes a new instance of the <see cref="ScenarioManagerViewModel"/> class.
        /// </summary>
        public ScenarioManagerViewModel(IAdapterFactory<IScenarioAdapter> adapterFactory)
        {
            // Created once and shared by every page view model built later.
            this._adapter = adapterFactory.CreateAdapter();
            // One bus for this window. It is passed to each page so that their messages reach the
            // handlers subscribed below.
            this._pubSub = new PubSubManager();
            // GetAppropriateViewModel sets IsManage as a side effect before the page is assigned.
            this.CurrentViewModel = GetAppropriateViewModel(_adapter, _pubSub);
            // Create is enabled only on the manage page and only while the adapter's
            // CanAddScenario returns true.
            this.CreateScenarioCommand = new RelayCommand<object>(CreateScenario, CanCreateScenario);

            // set up subscribers
            _pubSub.Subscribe(PubSubEvents.ScenarioManager.CreateScenarioView, CreateScenarioViewEventHandler);
            _pubSub.Subscribe(PubSubEvents.ScenarioManager.ManageScenarioView, ManageScenarioViewEventHandler);
            _pubSub.Subscribe(PubSubEvents.ScenarioManager.EditScenarioView, EditScenarioViewEventHandler);
        }

        private NotifyPropertyChanged GetAppropriateViewModel(IScenarioAdapter adapter, PubSubManager pubSub)
        {
            NotifyPropertyChanged viewModel = null;
            // Reads the _adapter field rather than the parameter; from the constructor both refer
            // to the same adapter.
            if(_adapter.HasScenarios())
            {
                this.IsManage = true;
                viewModel = new ManageScenario.ManageScenarioViewModel(adapter, pubSub);
            }
            else
            {
                this.IsManage = false;
                viewModel = new ScenariosUi.CreateScenario.CreateScenarioViewModel(adapter, pubSub);
            }
            return viewModel;
        }

        /// <summary>
        /// Gets or sets the current view model.
        /// </summary>
        /// <value>
        /// The current view model.
        /// </value>
        public NotifyPropertyChanged CurrentViewModel
        {
            get
            {
                return _currentViewModel;
            }
            set
            {
                if (_currentViewModel != value)
                {
                    // The old page is disposed before the new one is stored. Because the setter
                    // compares references, assigning the current page again does not dispose it.
                    DisposeActiveViewModel();
                    _currentViewModel = value;
                    OnPropertyChanged("CurrentViewModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the create scenario command.
        /// </summary>
        /// <value>
        /// The create scenario command.
        /// </value>
        public ICommand CreateScenarioCommand { get; set; }

        /// <summary>
        /// Creates a scenario.
        /// </summary>
        /// <param name="param">Not used.</param>
        protected void CreateScenario(object param)
        {
            // The order differs from the handlers below, where IsManage is set after the swap, but
            // both orders end in the same state.
            this.IsManage = false;
            this.CurrentViewModel = new ScenariosUi.CreateScenario.CreateScenarioViewModel(_adapter, _pubSub);
        }

        /// <summary>
        /// Checks if opening the create scenario view.
        /// </summary>
        /// <param name="param">Not used.</param>
        private bool CanCreateScenario(object param)
        {
            bool canCreateScenario = false;
            // On the create or edit page, create is disabled without asking the adapter.
            if (this.IsManage)
                canCreateScenario = _adapter.CanAddScenario();
            return canCreateScenario;
        }

        private void CreateScenarioViewEventHandler(object sender, Message msg)
        {
            this.CurrentViewModel = new ScenariosUi.CreateScenario.CreateScenarioViewModel(_adapter, _pubSub);
            this.IsManage = false;
        }

        private void ManageScenarioViewEventHandler(object sender, Message msg)
        {
            // A fresh manage page reloads all scenarios from the adapter, so the list reflects its
            // current state after an apply.
            this.CurrentViewModel = new ManageScenario.ManageScenarioViewModel(_adapter, _pubSub);
            this.IsManage = true;
        }


        private void EditScenarioViewEventHandler(object sender, Message msg)
        {
            // The content is the Scenario copy sent by ManageScenarioViewModel.EditScenario.
            // Content of any other type becomes null here.
            Scenario scenario = msg.Content as Scenario;
            this.CurrentViewModel = new ScenariosUi.CreateScenario.CreateScenarioViewModel(_adapter, _pubSub, true, scenario);
            this.IsManage = false;
        }

        /// <summary>
        /// Gets the header of the Scenario Manager as a combination of the localized title
        /// and the current document name, if any.
        /// </summary>
        /// <value>
        /// The scenario manager header.
        /// </value>
        public string ScenarioManagerHeader
        {
            get
            {
                string scenarioManagerTitle = ResourceStrings.ScenarioManager_Title;
                // Asked of the adapter on every read of the header.
                string documentName = _adapter.GetWorkbookName();
                // For example, a workbook named Report gives the title followed by " - Report",
                // while an empty name leaves the title alone.
                if (documentName != "")
                {
                    // append document name if any to current header
                    scenarioManagerTitle = scenarioManagerTitle + " - " + documentName;
                }
                return scenarioManagerTitle;
            }
        }

        public bool IsManage 
        { 
            get 
            {
                return _isManage;
            } 
            set
            {
                // Raises IsManage on every assignment, even when the value does not change.
                _isManage = value;
                OnPropertyChanged("IsManage");
            }
        }

        #region Dispose Methods

        /// <summary>
        /// Disposes of active view model
        /// </summary>
        private void DisposeActiveViewModel()
        {
            // dispose of active view model
            if (_currentViewModel != null)
            {
                // Pages that do not implement IDisposable are left undisposed.
                var disposableVM = _currentViewModel as IDisposable;
                if (disposableVM != null)
                    disposableVM.Dispose();
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // The page is disposed first, and ManageScenarioViewModel removes its own subscription
            // in its Dispose. Then the adapter is disposed, and finally this object removes its
            // three subscriptions.
            this.DisposeActiveViewModel();
            if (this._adapter != null)
                this._adapter.Dispose();

            if (_pubSub != null)
            {
                _pubSub.Unsubscribe(PubSubEvents.ScenarioManager.CreateScenarioView, CreateScenarioViewEventHandler);
                _pubSub.Unsubscribe(PubSubEvents.ScenarioManager.ManageScenarioView, ManageScenarioViewEventHandler);
                _pubSub.Unsubscribe(PubSubEvents.ScenarioManager.EditScenarioView, EditScenarioViewEventHandler);
            }
        }
        #endregion

    }
}
