/*
 * Drives the manage-scenarios page. It loads all scenarios from the adapter as JSON, wraps them in
 * a ScenarioListViewModel, and exposes commands to edit, apply and delete a scenario. Edit and a
 * successful apply publish EditScenarioView or ManageScenarioView on the shared PubSubManager, and
 * ScenarioManagerViewModel reacts by replacing the current page. Delete opens a modal
 * DeleteConfirmationView and, on Yes, removes the scenario through the adapter and from the bound
 * list. The pending scenario is held in _scenarioToDelete between the request and the answer.
 * Dispose removes the DeleteConfirmationResponse subscription.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using MITEZA.PubSub;
using MITEZA.ScenariosUi.Models;


namespace MITEZA.ScenariosUi.ManageScenario
{
    public class ManageScenarioViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Private Properties

        // existing adapter for communication between controls/UI layer 
        private IScenarioAdapter _adapter;

        /// <summary>
        /// PubSubManager object for sending and receiving messages
        /// </summary>
        private PubSubManager _pubSub;

        /// <summary>
        /// Stays null when the adapter returns null JSON, and ScenarioListViewModel then builds an
        /// empty list.
        /// </summary>
        private ScenarioList _scenarios;

        /// <summary>
        /// The scenario awaiting confirmation. DeleteScenario sets it, and it is cleared after a
        /// Yes or by the response handler on any message.
        /// </summary>
        private ScenarioViewModel _scenarioToDelete;

        private ScenarioListViewModel _scenarioList;

        #endregion

        #region Constructors

        /// <summary>
        /// Uses MockScenarioManagerAdapter, whose GetAllScenariosWPF returns fixed JSON with one
        /// scenario. It also uses a new PubSubManager that no other view model holds.
        /// </summary>
        public ManageScenarioViewModel() : this(new MockScenarioManagerAdapter(), new PubSubManager())
        {
        }

        public ManageScenarioViewModel(IScenarioAdapter adapter, PubSubManager pubSub)
        {
            this._adapter = adapter;
            this._pubSub = pubSub;
            // Must run before the list view model is built, because it fills _scenarios, which the
            // list wraps.
            this.LoadAllScenarios();

            this.ScenarioList = new ScenarioListViewModel(this._adapter, this._scenarios);
            // A new list's flag is already false, so this assignment changes nothing. The items
            // stay collapsed because each one was set to false when it was created.
            this.ScenarioList.IsExpanded = false;

            // initialize commands
            this.EditScenarioCommand = new RelayCommand<object>(this.EditScenario);
            this.DeleteScenarioCommand = new RelayCommand<object>(this.DeleteScenario);
            // Apply is enabled only when a non-null scenario is passed as the command parameter.
            this.ApplyScenarioCommand = new RelayCommand<object>(this.ApplyScenario, this.CanApplyScenario);
            this.CloseWindowCommand = new RelayCommand<Visual>(this.CloseWindow);

            // subscribe to event notifications
            this._pubSub.Subscribe(PubSubEvents.ScenarioManager.DeleteConfirmationResponse, this.DeleteConfirmationResponseEventHandler);
        }

        #endregion

        /// <summary>
        /// Reads the adapter's JSON and, if it is non-null, parses it into the ScenarioList model
        /// that the list view model wraps.
        /// </summary>
        private void LoadAllScenarios()
        {
            // parse JSON string payload into ScenarioList object in order to support data binding.
            string jsonAllScenarios = this._adapter.GetAllScenariosWPF();
            if (jsonAllScenarios != null)
            {
                this._scenarios = JsonUtilities.ParseJson<ScenarioList>(jsonAllScenarios);
            }

        }


        #region Bindable Properties

        public ScenarioListViewModel ScenarioList
        {
            get
            {
                return this._scenarioList;
            }
            set
            {
                this._scenarioList = value;
                OnPropertyChanged("ScenarioList");
            }
        }



        #endregion

        #region Commands

        public ICommand CreateScenarioCommand { get; set; }

        protected void CreateScenario(object param)
        {
            // trigger the event with PubSub to change the view
            this._pubSub.Notify(PubSubEvents.ScenarioManager.CreateScenarioView, this, Message.Empty);
        }

        public ICommand EditScenarioCommand { get; set; }

        protected void EditScenario(object scenario)
        {
            // Sends a copy, so the edit page works on a new Scenario object rather than the one
            // shown here. The inputs list is new but holds the same ScenarioInput objects. A
            // parameter that is not a ScenarioViewModel throws here.
            Message message = new Message((scenario as ScenarioViewModel).CopyModel());
            this._pubSub.Notify(PubSubEvents.ScenarioManager.EditScenarioView, this, message);
        }

        public ICommand ApplyScenarioCommand { get; set; }

        protected void ApplyScenario(object scenario)
        {
            ScenarioViewModel s = scenario as ScenarioViewModel;
            // On true, ManageScenarioView is published, and ScenarioManagerViewModel builds a
            // fresh manage page and disposes this one. On false, the selection is cleared instead.
            bool successfullyApplied = this._adapter.ApplyScenario(s.Id);

            if (successfullyApplied)
                this._pubSub.Notify(PubSubEvents.ScenarioManager.ManageScenarioView, this, Message.Empty);
            else
                ScenarioList.SelectedItem = null;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any case and turns null content into
        /// false. Any other string throws FormatException. Every response that gets past that
        /// conversion clears the pending scenario.
        /// </summary>
        private void DeleteConfirmationResponseEventHandler(object sender, Message msg)
        {

            if (Convert.ToBoolean(msg.Content as string) && _scenarioToDelete != null)
            {
                // delete the scenario selected
                this._adapter.DeleteScenario(_scenarioToDelete.Id);
                // Removing from the observable collection updates the bound list. Disposing the
                // wrapper afterwards clears its Inputs list, which is the same list its Scenario
                // model holds.
                this.ScenarioList.Scenarios.Remove(_scenarioToDelete);
                this._scenarioToDelete.Dispose();
            }
            this._scenarioToDelete = null;
        }

        public ICommand DeleteScenarioCommand { get; set; }

        protected void DeleteScenario(object parameter)
        {
            // Expects an object array holding the hosting UserControl at index 0 and the
            // ScenarioViewModel at index 1. A null or shorter parameter throws on the next lines.
            object[] parameters = parameter as object[];

            UserControl ucParent = parameters[0] as UserControl;
            ScenarioViewModel scenario = parameters[1] as ScenarioViewModel;
            // Stored before the dialog opens, so the DeleteConfirmationResponse handler can also
            // act on it.
            this._scenarioToDelete = scenario;

            BaseOfficeWinHost hostForm = UIHelper.GetParentHostForm(ucParent);
            DeleteConfirmationView deleteDialog = new DeleteConfirmationView(this._pubSub, scenario.Name);
            // Called with false before the modal dialog and with true after it, whatever the
            // dialog result.
            UIHelper.SetParentStyle(hostForm, false);
            // Returns the DialogResult that the dialog's Yes or No command closed it with.
            var dialogResult = deleteDialog.ShowOfficeDialog(hostForm);
            if (dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                // delete the scenario selected
                if (_scenarioToDelete != null)
                {
                    this._adapter.DeleteScenario(_scenarioToDelete.Id);
                    this.ScenarioList.Scenarios.Remove(_scenarioToDelete);
                    this._scenarioToDelete.Dispose();
                }
                // On No, the pending scenario stays set until the next DeleteScenario call
                // overwrites it or a response arrives.
                this._scenarioToDelete = null;
            }
            UIHelper.SetParentStyle(hostForm, true);
        }

        private bool CanApplyScenario(object scenario)
        {
            return scenario != null;
        }

        public ICommand CloseWindowCommand { get; set; }

        protected void CloseWindow(Visual wpfUserControl)
        {
            // Looks up the Windows Forms host of the given visual. If there is none, nothing is
            // closed.
            BaseOfficeWinHost hostForm = UIHelper.GetParentHostForm(wpfUserControl);
            if (hostForm != null)
            {
                // trigger a close on the host form 
                hostForm.Close();
            }
        }

        #endregion

        #region Dispose Methods

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Disposing the list disposes every scenario in it. Unsubscribing afterwards stops
            // later confirmation responses on the shared PubSubManager from reaching this
            // instance.
            if (this.ScenarioList != null)
                this.ScenarioList.Dispose();

            if (_pubSub != null)
            {
                _pubSub.Unsubscribe(PubSubEvents.ScenarioManager.DeleteConfirmationResponse, this.DeleteConfirmationResponseEventHandler);
            }

        }
        #endregion

    }
}
