/*
 * Drives the create/edit scenario form. It wraps a Scenario model in a ScenarioViewModel and
 * exposes commands to add rows, delete rows, save and close. It also tracks the worksheet's
 * selected address through the adapter's SelectionChanged event. The isEdit flag fixed at
 * construction decides the title, the save caption, whether a first blank row is added, and
 * whether saving calls EditScenario or CreateScenario. Call Dispose to release the scenario's rows
 * and to detach the selection handler from the adapter.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using MITEZA.ScenariosUi.Models;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace MITEZA.ScenariosUi.CreateScenario
{
   public class CreateScenarioViewModel : NotifyPropertyChanged, IDisposable
   {
      private IScenarioAdapter _adapter;
      private PubSubManager _pubSub;
      private bool _isEdit;
      private ScenarioViewModel _scenario;
      private string _selectedAddress;
      private bool _validationEnabled;

      /// <summary>
      /// The parameterless form wires a MockScenarioManagerAdapter and a new PubSubManager, then
      /// falls through to create mode.
      /// </summary>
      public CreateScenarioViewModel()
         : this(new MockScenarioManagerAdapter(), new PubSubManager())
      { }

      /// <summary>
      /// Create Scenario mode
      /// </summary>
      public CreateScenarioViewModel(IScenarioAdapter adapter, PubSubManager pubSub)
         : this(adapter, pubSub, false, new Scenario())
      { }

      public CreateScenarioViewModel(IScenarioAdapter adapter, PubSubManager pubSub, bool isEdit, Scenario scenario)
      {
         _adapter = adapter;
         _pubSub = pubSub;
         _isEdit = isEdit;
         Scenario = new ScenarioViewModel(_adapter, scenario);

         // The ScenarioViewModel's collection handler mirrors rows added to Scenario.Inputs into
         // the Scenario model, so this first blank row also reaches the model.
         AddFirstScenarioRowIfNecessary(Scenario, _isEdit, _adapter);

         AddInputCommand = new RelayCommand<object>(AddInputRow, CanAddInputRow);
         DeleteScenarioInputCommand = new RelayCommand<object>(DeleteScenarioInput, CanDeleteScenarioInput);
         SaveScenarioCommand = new RelayCommand<object>(SaveScenario);
         CloseWindowCommand = new RelayCommand<Visual>(CloseWindow);

         // The adapter holds a reference to this instance until Dispose removes the handler.
         _adapter.SelectionChanged += Worksheet_SelectionChanged;
      }

      private void AddFirstScenarioRowIfNecessary(ScenarioViewModel scenarioVM, bool isEdit, IScenarioAdapter adapter)
      {
         // NOTE: Even though we want to add a row first by default when the form loads
         // we don't want to default the name and address because that could potentially
         // cause an initial error where the name is already taken or multiple rows
         // from Edit mode point to the same thing.
         if (!isEdit)
         {
            scenarioVM.Inputs.Add(new ScenarioInputViewModel(_adapter));
         }
      }

      private void Worksheet_SelectionChanged(object sender, EventArgs e)
      {
         // Only JsonEventArgs carry an address, parsed from JSON as a single string. Other event
         // args leave SelectedAddress unchanged.
         var jsonEventArgs = e as JsonEventArgs;
         if (jsonEventArgs != null)
         {
            SelectedAddress = JsonUtilities.ParseJson<string>(jsonEventArgs.Json);
         }
      }

      public string Title
      {
         get { return _isEdit ? ResourceStrings.ScenarioManager_Create_EditTitle : ResourceStrings.ScenarioManager_Create_CreateTitle; }
      }

      public string SaveCaption
      {
         get { return _isEdit ? ResourceStrings.ScenarioManager_Create_UpdateButton : ResourceStrings.ScenarioManager_Create_SaveButton; }
      }

      public ScenarioViewModel Scenario
      {
         get { return _scenario; }
         set
         {
            _scenario = value;
            OnPropertyChanged("Scenario");
         }
      }

      public string SelectedAddress
      {
         get { return _selectedAddress; }
         set
         {
            _selectedAddress = value;
            OnPropertyChanged("SelectedAddress");
         }
      }

      /// <summary>
      /// This should remain false until the Save button is pressed
      /// and then it should always be true going forward
      /// </summary>
      public bool ValidationEnabled
      {
         get { return _validationEnabled; }
         set
         {
            if (_validationEnabled != value)
            {
               _validationEnabled = value;
               OnPropertyChanged("ValidationEnabled");
            }
         }
      }

      public ICommand AddInputCommand { get; set; }
      protected void AddInputRow(object param)
      {
         var scenarioInput = new ScenarioInputViewModel(_adapter);
         Scenario.Inputs.Add(scenarioInput);
      }

      protected bool CanAddInputRow(object param)
      {
         // Caps the form at 50 rows. With 50 inputs, Count < 50 is false and the add command is
         // disabled.
         int maxScenarioInputs = 50;
         return Scenario.Inputs.Count < maxScenarioInputs;
      }

      public ICommand DeleteScenarioInputCommand { get; set; }
      protected void DeleteScenarioInput(object scenarioInput)
      {
         // The removed row is disposed so it stops listening to the adapter. Removing it from
         // Inputs also drops its model from the Scenario through the collection handler. A
         // parameter that is not a ScenarioInputViewModel is ignored.
         using (var scenarioInputViewModel = scenarioInput as ScenarioInputViewModel)
         {
            if (scenarioInputViewModel != null)
            {
               Scenario.Inputs.Remove(scenarioInputViewModel);
            }
         }
      }

      protected bool CanDeleteScenarioInput(object scenarioInput)
      {
         // Keeps at least one row, matching the one-input minimum that ScenarioViewModel enforces.
         return Scenario.Inputs.Count > 1;
      }

      public ICommand SaveScenarioCommand { get; set; }
      protected void SaveScenario(object param)
      {
         // This is enabled before the check, so errors show even when the save is rejected.
         // HasAnyValidationErrors reads messages cached by the ScenarioViewModel's indexer, plus
         // its combined row flag.
         ValidationEnabled = true;
         if (!Scenario.HasAnyValidationErrors())
         {
            if (_isEdit)
            {
               Scenario.EditScenario();
            }
            else
            {
               Scenario.CreateScenario();
            }
            // Only a successful write publishes ManageScenarioView. When validation fails, the
            // form stays as it is.
            _pubSub.Notify(PubSubEvents.ScenarioManager.ManageScenarioView, this, Message.Empty);
         }
      }

      public ICommand CloseWindowCommand { get; set; }
      protected void CloseWindow(Visual wpfUserControl)
      {
         // In edit mode, or while the adapter still holds scenarios, control returns to the manage
         // view. Otherwise the BaseOfficeWinHost found from the passed visual is closed, if there
         // is one.
         if (_isEdit || _adapter.HasScenarios())
         {
            _pubSub.Notify(PubSubEvents.ScenarioManager.ManageScenarioView, this, Message.Empty);
         }
         else
         {
            BaseOfficeWinHost parent = UIHelper.GetParentHostForm(wpfUserControl);
            if (parent != null)
            {
               parent.Close();
            }
         }
      }

      public void Dispose()
      {
         // Disposing the ScenarioViewModel disposes and removes every row, which also detaches
         // each row from the adapter.
         if (Scenario != null)
         {
            Scenario.Dispose();
         }
         _adapter.SelectionChanged -= Worksheet_SelectionChanged;
      }
   }
}
