/*
 * Represents one scenario input row bound to a ScenarioInput model, with an address, a name and a
 * value, each checked through IDataErrorInfo. Setting a valid Address validates it through the
 * adapter and stores the fully qualified form. It then copies the cell's name and current value
 * into the row and selects the cell in the workbook. The indexer caches one error message per
 * property and recomputes HasValidationErrors; the parent ScenarioViewModel listens for that
 * change notification. Every row subscribes to the adapter's SelectionChanged but follows it only
 * while UpdateAddressFromRangeSelection is true, and Dispose detaches that handler.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.ScenariosUi.Models;
using FENDALIO.Utilities;
using MITEZA.Localization;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace MITEZA.ScenariosUi.CreateScenario
{
   public class ScenarioInputViewModel : NotifyPropertyChanged, IDataErrorInfo, IDisposable
   {
      private IScenarioAdapter _adapter;
      private bool _isAddressValid;
      private string _addressErrorMessage;
      private string _nameErrorMessage;
      private string _valueErrorMessage;

      private bool _updateAddressFromRangeSelection;
      private bool _shouldDisplayAddressValidation;
      private bool _shouldDisplayNameValidation;
      private bool _shouldDisplayValueValidation;
      private bool _hasValidationErrors;
      /// <summary>
      /// Longest accepted Name. A 51-character name fails with the too-long message, formatted with
      /// 50.
      /// </summary>
      private static readonly int _maxNameLength = 50;

      public ScenarioInputViewModel(IScenarioAdapter adapter)
         : this(adapter, new ScenarioInput())
      { }

      public ScenarioInputViewModel(IScenarioAdapter adapter, ScenarioInput input)
      {
         Model = input;
         _adapter = adapter;
         // This runs before the parent subscribes to this row's PropertyChanged. The
         // HasValidationErrors change raised here is therefore picked up only when the parent
         // computes HasInvalidInput after building all rows.
         SetInitialValidityState(input.Address);

         SelectAddressCommand = new RelayCommand<object>(SelectAddress);
         SelectNamedRangeCommand = new RelayCommand<object>(SelectNamedRange);

         _adapter.SelectionChanged += OnRangeSelectionChanged;
      }

      private void SetInitialValidityState(string address)
      {
         // A null address leaves _isAddressValid false and all cached messages empty, so
         // HasValidationErrors stays false until the view first queries the indexer. With an
         // address, all three properties are validated, so a loaded row reports its errors at
         // once.
         if (address != null)
         {
            var result = GetAddressMetadata(address);
            _isAddressValid = result.IsValid;
            _addressErrorMessage = this["Address"];
            _nameErrorMessage = this["Name"];
            _valueErrorMessage = this["Value"];
         }
      }

      public ScenarioInput Model { get; set; }

      public string Id
      {
         get { return Model.Id; }
         set
         {
            if (Model.Id != value)
            {
               Model.Id = value;
               OnPropertyChanged("Id");
            }
         }
      }

      public string Address
      {
         get { return Model.Address; }
         set
         {
            if (Model.Address != value)
            {
               // Model.Address is assigned before UpdateDependentProperties, so the Value setter
               // formats against the new cell and SelectAddress receives the new address. A valid
               // entry is stored as the adapter's qualified Address. An invalid entry is stored as
               // typed, and only _isAddressValid turns false.
               var addressMetadata = GetAddressMetadata(value);
               Model.Address = GetFullyQualifiedAddress(addressMetadata, value);
               UpdateDependentProperties(addressMetadata);
               // NOTE: Where's the "else" you ask? Well ... basically, if it's not valid
               // then we don't want to update the rest of the fields and we don't want to 
               // clear them in the UI either. 
               OnPropertyChanged("Address");
            }
         }
      }

      private AddressValidationResult GetAddressMetadata(string address)
      {
         var result = _adapter.ValidateAddress(address);
         // The adapter answers in JSON, which is parsed into IsValid, the qualified Address,
         // CellName and CurrentCellValue.
         return JsonUtilities.ParseJson<AddressValidationResult>(result);
      }

      private string GetFullyQualifiedAddress(AddressValidationResult addressMetadata, string address)
      {
         return addressMetadata.IsValid ? addressMetadata.Address : address;
      }

      private void UpdateDependentProperties(AddressValidationResult result)
      {
         _isAddressValid = result.IsValid;

         if (_isAddressValid)
         {
            // NOTE: Only update these fields if the address is valid. Do not clear them out here.
            Name = result.CellName;
            Value = result.CurrentCellValue;
            _adapter.SelectAddress(Address);
         }
      }

      public string Name
      {
         get { return Model.Name; }
         set
         {
            // The comparison uses the untrimmed input, so text differing only by surrounding
            // spaces still rewrites Model.Name with the trimmed text and raises PropertyChanged.
            if (Model.Name != value)
            {
               Model.Name = UserInputHelper.TrimInput(value);
               OnPropertyChanged("Name");
            }
         }
      }

      public string Value
      {
         get { return Model.Value; }
         set
         {
            if (Model.Value != value)
            {
               // The trimmed text is then passed to the adapter's
               // FormatStringBasedOffCellsNumberFormat for the cell at Model.Address. The stored
               // value therefore depends on Address being set first.
               Model.Value = UserInputHelper.TrimInput(value);
               string cellsFormattedValue = _adapter.FormatStringBasedOffCellsNumberFormat(Model.Address, Model.Value);
               Model.Value = cellsFormattedValue;
               OnPropertyChanged("Value");
            }
         }
      }

      public bool UpdateAddressFromRangeSelection
      {
         get { return _updateAddressFromRangeSelection; }
         set
         {
            if (_updateAddressFromRangeSelection != value)
            {
               _updateAddressFromRangeSelection = value;
               OnPropertyChanged("UpdateAddressFromRangeSelection");
            }
         }
      }

      public bool ShouldDisplayAddressValidation
      {
         get { return _shouldDisplayAddressValidation; }
         set
         {
            if (_shouldDisplayAddressValidation != value)
            {
               _shouldDisplayAddressValidation = value;
               OnPropertyChanged("ShouldDisplayAddressValidation");
            }
         }
      }

      public bool ShouldDisplayNameValidation
      {
         get { return _shouldDisplayNameValidation; }
         set
         {
            if (_shouldDisplayNameValidation != value)
            {
               _shouldDisplayNameValidation = value;
               OnPropertyChanged("ShouldDisplayNameValidation");
            }
         }
      }

      public bool ShouldDisplayValueValidation
      {
         get { return _shouldDisplayValueValidation; }
         set
         {
            if (_shouldDisplayValueValidation != value)
            {
               _shouldDisplayValueValidation = value;
               OnPropertyChanged("ShouldDisplayValueValidation");
            }
         }
      }

      public bool HasValidationErrors
      {
         get { return _hasValidationErrors; }
         set
         {
            if (_hasValidationErrors != value)
            {
               _hasValidationErrors = value;
               OnPropertyChanged("HasValidationErrors");
            }
         }
      }

      /// <summary>
      /// Validation is reported per property, so there is no object-level error.
      /// </summary>
      public string Error
      {
         get { return string.Empty; }
      }

      /// <summary>
      /// WPF's IDataErrorInfo binding calls this for each bound property, and an empty string means
      /// valid. Each call stores its message so DoesAnyPropertyHaveValidationError can combine all
      /// three. Any other column name leaves the caches alone but still recomputes
      /// HasValidationErrors.
      /// </summary>
      public string this[string columnName]
      {
         get
         {
            string result = string.Empty;
            if (columnName == "Address")
            {
               result = ValidateAddress();
               _addressErrorMessage = result;
            }
            else if (columnName == "Name")
            {
               result = ValidateName();
               _nameErrorMessage = result;
            }
            else if (columnName == "Value")
            {
               result = ValidateValue();
               _valueErrorMessage = result;
            }
            HasValidationErrors = DoesAnyPropertyHaveValidationError();
            return result;
         }
      }

      private string ValidateAddress()
      {
         string validationError = string.Empty;
         // Reads the flag set by the last Address assignment or by SetInitialValidityState,
         // without asking the adapter again.
         if (!_isAddressValid)
         {
            validationError = ResourceStrings.ScenarioManager_Create_ScenarioInput_InvalidAddressErrorMessage;
         }
         return validationError;
      }

      private string ValidateName()
      {
         string validationError = string.Empty;

         if (string.IsNullOrEmpty(Name))
         {
            validationError = ResourceStrings.ScenarioManager_Create_ScenarioInput_BlankNameErrorMessage;
         }
         else if (Name.Length > _maxNameLength)
         {
            validationError = string.Format(ResourceStrings.ScenarioManager_Create_ScenarioInput_NameTooLongErrorMessage, _maxNameLength);
         }
         return validationError;
      }

      private string ValidateValue()
      {
         string validationError = string.Empty;
         if (string.IsNullOrEmpty(Value))
         {
            validationError = ResourceStrings.ScenarioManager_Create_ScenarioInput_BlankValueErrorMessage;
         }
         return validationError;
      }

      private bool DoesAnyPropertyHaveValidationError()
      {
         // Works from the cached messages, so a property whose indexer has not yet been queried
         // counts as valid.
         return !string.IsNullOrEmpty(_addressErrorMessage) || !string.IsNullOrEmpty(_nameErrorMessage) || !string.IsNullOrEmpty(_valueErrorMessage);
      }

      public void Dispose()
      {
         if (_adapter != null)
         {
            _adapter.SelectionChanged -= OnRangeSelectionChanged;
         }
      }

      public ICommand SelectAddressCommand { get; set; }
      private void SelectAddress(object param)
      {
         // NOTE: Don't call SelectAddress if the address is empty. It wreaks havoc on the Excel add-in
         if (!string.IsNullOrEmpty(Address))
         {
            _adapter.SelectAddress(Address);
         }
      }

      public ICommand SelectNamedRangeCommand { get; set; }
      private void SelectNamedRange(object param)
      {
         // NOTE: Don't call SelectNamedRange if the name is empty. It wreaks havoc on the Excel add-in
         if (!string.IsNullOrEmpty(Name))
         {
            _adapter.SelectNamedRange(Name);
         }
      }

      private void OnRangeSelectionChanged(object sender, EventArgs e)
      {
         // Only a row with this flag on follows the worksheet; other rows ignore the event. The
         // parsed address goes through the Address setter, so it gets the same validation,
         // qualification and name/value lookup as typed input.
         if (UpdateAddressFromRangeSelection)
         {
            var jsonEventArgs = e as JsonEventArgs;
            if (jsonEventArgs != null)
            {
               var address = JsonUtilities.ParseJson<string>(jsonEventArgs.Json);
               this.Address = address;
            }
         }
      }
   }
}
