/*
 * Wraps a Scenario model for the form and keeps its Inputs collection of row view models in step
 * with the model's own input list. Adding or removing rows through Inputs adds or removes the
 * row's ScenarioInput in the model. It also attaches or detaches a PropertyChanged handler that
 * recomputes HasInvalidInput whenever a row changes. Name and Description are validated through
 * IDataErrorInfo, with the adapter checked for duplicate names. HasAnyValidationErrors combines
 * those cached messages with HasInvalidInput, and CreateScenario and EditScenario serialize the
 * model to JSON and hand it to the adapter.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.ScenariosUi.Models;
using FENDALIO.Utilities;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace MITEZA.ScenariosUi.CreateScenario
{
   public class ScenarioViewModel : NotifyPropertyChanged, IDataErrorInfo, IDisposable
   {
      private static readonly int _maxDescriptionLength = 255;
      /// <summary>
      /// Fewer rows than this makes DoesInputsHaveValidationErrors report an error.
      /// </summary>
      private static readonly int _minScenarioInputCount = 1;

      private Scenario _scenario;
      private IScenarioAdapter _adapter;
      private string _nameValidationError;
      private string _descriptionValidationError;
      private bool _hasInvalidInput;

      public ScenarioViewModel(IScenarioAdapter adapter)
         : this(adapter, new Scenario())
      { }

      public ScenarioViewModel(IScenarioAdapter adapter, Scenario scenario)
      {
         _scenario = scenario;
         _adapter = adapter;
         // Starting empty means HasAnyValidationErrors sees no name or description error until the
         // indexer has been queried for them.
         _nameValidationError = string.Empty;
         _descriptionValidationError = string.Empty;

         Inputs = InitializeInputs(scenario);

         // Initial rows are added before this handler exists, so their models, already in
         // scenario.Inputs, are not added again. Only later additions and removals reach the
         // register and deregister helpers.
         Inputs.CollectionChanged += Inputs_CollectionChanged;
         HasInvalidInput = DoesInputsHaveValidationErrors();
      }

      /// <summary>
      /// This method converts the Scenario model's inputs to the view's inputs and
      /// should only be called on initialization.
      /// </summary>
      private ObservableCollection<ScenarioInputViewModel> InitializeInputs(Scenario scenario)
      {
         var scenarioInputViewModels = new ObservableCollection<ScenarioInputViewModel>();
         foreach (var scenarioInput in scenario.Inputs)
         {
            var scenarioInputViewModel = new ScenarioInputViewModel(_adapter, scenarioInput);
            // Initial rows need their PropertyChanged wired here because the collection handler
            // never sees them.
            scenarioInputViewModel.PropertyChanged += Input_PropertyChanged;
            scenarioInputViewModels.Add(scenarioInputViewModel);
         }
         return scenarioInputViewModels;
      }

      public string Name
      {
         get { return _scenario.Name; }
         set
         {
            if (_scenario.Name != value)
            {
               _scenario.Name = UserInputHelper.TrimInput(value);
               OnPropertyChanged("Name");
            }
         }
      }

      public string Description
      {
         get { return _scenario.Description; }
         set
         {
            if (_scenario.Description != value)
            {
               _scenario.Description = UserInputHelper.TrimInput(value);
               OnPropertyChanged("Description");
            }
         }
      }

      public ObservableCollection<ScenarioInputViewModel> Inputs { get; set; }

      public bool HasInvalidInput
      {
         get { return _hasInvalidInput; }
         set
         {
            if (_hasInvalidInput != value)
            {
               _hasInvalidInput = value;
               OnPropertyChanged("HasInvalidInput");
            }
         }
      }

      private void Inputs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         System.Collections.IList newItems = e.NewItems;
         System.Collections.IList oldItems = e.OldItems;

         if (newItems != null)
         {
            // A Replace carries both lists, so both branches can run for one event. A Reset
            // carries neither and leaves the model and handlers untouched.
            RegisterEventHandlerForNewItemsAndUpdateModel(newItems);
         }
         if (oldItems != null)
         {
            DeregisterEventHandlersForRemovedItemsAndUpdateModel(oldItems);
         }
         HasInvalidInput = DoesInputsHaveValidationErrors();
      }

      private void RegisterEventHandlerForNewItemsAndUpdateModel(System.Collections.IList addedItems)
      {
         foreach (var obj in addedItems)
         {
            var scenarioInputVM = obj as ScenarioInputViewModel;
            if (scenarioInputVM != null)
            {
               scenarioInputVM.PropertyChanged += Input_PropertyChanged;
               // Appends the row's model to the Scenario, so a row added in the form is serialized
               // with it on save.
               _scenario.Inputs.Add(scenarioInputVM.Model);
            }
         }
      }

      private void DeregisterEventHandlersForRemovedItemsAndUpdateModel(System.Collections.IList removedItems)
      {
         foreach (var obj in removedItems)
         {
            var scenarioInputVM = obj as ScenarioInputViewModel;
            if (scenarioInputVM != null)
            {
               scenarioInputVM.PropertyChanged -= Input_PropertyChanged;
               _scenario.Inputs.Remove(scenarioInputVM.Model);
            }
         }
      }

      private void Input_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         HasInvalidInput = DoesInputsHaveValidationErrors();
      }

      private bool DoesInputsHaveValidationErrors()
      {
         bool result = false;
         foreach (ScenarioInputViewModel input in Inputs)
         {
            if (input.HasValidationErrors)
            {
               result = true;
               break;
            }
         }
         // Two rows with no errors give false. Removing both gives Count 0 < 1 and true, even
         // though no row is flagged.
         if (Inputs.Count < _minScenarioInputCount)
         {
            result = true;
         }
         return result;
      }

      public void CreateScenario()
      {
         var scenarioJson = JsonUtilities.ToJson(_scenario, true, false);
         _adapter.CreateScenarioForWpf(scenarioJson);
      }

      public void EditScenario()
      {
         var scenarioJson = JsonUtilities.ToJson(_scenario, true, false);
         _adapter.UpdateScenarioForWpf(scenarioJson);
      }

      public bool HasAnyValidationErrors()
      {
         // The name and description messages are set only once the indexer has run for them.
         // HasInvalidInput is kept current by the row and collection handlers.
         return (!string.IsNullOrEmpty(_nameValidationError) || !string.IsNullOrEmpty(_descriptionValidationError) || HasInvalidInput);
      }

      /// <summary>
      /// Validation is reported per property, so there is no object-level error.
      /// </summary>
      public string Error
      {
         get { return string.Empty; }
      }

      public string this[string columnName]
      {
         get
         {
            string result = string.Empty;
            if (columnName == "Name")
            {
               result = ValidateName();
               _nameValidationError = result;
            }
            else if (columnName == "Description")
            {
               result = ValidateDescription();
               _descriptionValidationError = result;
            }
            return result;
         }
      }

      private string ValidateName()
      {
         string validationError = string.Empty;
         int minLength = 1;
         int maxLength = 40;

         // Length must be within 1..40 inclusive. A null or empty name and a 41-character name
         // both get the same length message, formatted with 1 and 40. Only a name of valid length
         // goes to the adapter's duplicate check, together with the scenario's own Id.
         if (string.IsNullOrEmpty(Name) || !IsInRange(Name.Length, minLength, maxLength))
         {
            validationError = string.Format(ResourceStrings.ScenarioManager_Create_Scenario_NameInvalidLength, minLength, maxLength);
         }
         else if (IsDuplicateName(Name, _scenario.Id))
         {
            validationError = ResourceStrings.ScenarioManager_Create_Scenario_DuplicateNameErrorMessage;
         }
         return validationError;
      }

      private bool IsInRange(int value, int min, int max)
      {
         // Same as min <= value <= max. For example, IsInRange(40, 1, 40) is true and
         // IsInRange(41, 1, 40) is false.
         return (min <= value) && !(value > max);
      }

      private bool IsDuplicateName(string name, string scenarioId)
      {
         return _adapter.DoesScenarioNameExistWpf(name, scenarioId);
      }

      private string ValidateDescription()
      {
         string validationError = string.Empty;
         // Description must be non-empty and at most 255 characters. A 256-character description
         // fails with the message formatted with 255.
         if (string.IsNullOrEmpty(Description))
         {
            validationError = ResourceStrings.ScenarioManager_Create_Scenario_BlankDescriptionErrorMessage;
         }
         else if (Description.Length > _maxDescriptionLength)
         {
            validationError = string.Format(ResourceStrings.ScenarioManager_Create_DescriptionTooLong, _maxDescriptionLength);
         }
         return validationError;
      }

      public void Dispose()
      {
         if (Inputs != null)
         {
            // Rows are disposed first, which releases their adapter subscriptions. They are then
            // removed while the collection handler is still attached, so each removal also drops
            // the model from the Scenario and detaches the row's PropertyChanged handler.
            DisposeInputs();
            Inputs.CollectionChanged -= Inputs_CollectionChanged;
         }
      }

      private void DisposeInputs()
      {
         foreach (ScenarioInputViewModel input in Inputs)
         {
            input.Dispose();
         }
         ClearAllInputs();
      }

      private void ClearAllInputs()
      {
         while (Inputs.Count > 0)
         {
            // Removing one at a time raises a Remove event with OldItems for each row. Clear would
            // raise a Reset with no OldItems, and the model and row handlers would stay as they
            // were.
            Inputs.RemoveAt(0);
         }
      }
   }
}
