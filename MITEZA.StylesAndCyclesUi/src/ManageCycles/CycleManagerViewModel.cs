using Newtonsoft.Json;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MITEZA.OfficeUi;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using System.Windows.Input;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.StylesAndCyclesUi.Cycles;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings;
using System.Windows.Data;
using System.Windows.Media;
using MITEZA.OfficeToolsManagerEditQuickKeysUi;
using MITEZA.StylesAndCyclesUi.Shared;
using FENDALIO.Utilities;
using System.Windows.Forms;

namespace MITEZA.StylesAndCyclesUi.ManageCycles
{
    /// <summary>
    /// Permit ordering the list by a specific column.
    /// </summary>
    enum SortColumn
    {
        Type,
        Name,
        Key
    };

    /// <summary>
    /// This ViewModel is for the Manage Cycles view.
    /// </summary>
    class CycleManagerViewModel : BaseViewModel
    {
        private List<QuickKeyViewModel> _quickKeyCycles; //All cycle QuickKeys.
        private List<QuickKeyViewModel> _filteredQickKeyCycles; // subset of cycles that exist after search results applied

        private QuickKeyViewModel _selectedCycle; //Current DataGrid selection.
        private List<QuickKeyViewModel> _lstQuickKeys; // Current list of quickkeys assigned in the Office App.
        /// <summary>
        /// Keyed by CommandId and rebuilt from QuickKeyCycles whenever either list property is set.
        /// Dictionary.Add throws if two cycles share a CommandId, so each cycle must carry a
        /// distinct id.
        /// </summary>
        protected Dictionary<int, QuickKeyViewModel> IdToQuickKeyLookup { get; set; }
        /// <summary>
        /// Collection of all format cycle QuickKeys.
        /// </summary>
        public List<QuickKeyViewModel> QuickKeyCycles
        {
            get { return _quickKeyCycles; }
            set
            {
                if (_quickKeyCycles != value)
                {
                    _quickKeyCycles = value;
                    OnPropertyChanged("QuickKeyCycles");
                    // The lookup is rebuilt on every reassignment, including each re-sort, because
                    // SortCycles always produces a new list.
                    InvalidateQKSearchCache();
                }
            }
        }
        /// <summary>
        /// Are a subset of the cycles after the search topic has been applied.  When this is null it indicates now search term has been applied to the QuickKeyCycles member.
        /// </summary>
        public List<QuickKeyViewModel> FilteredQuickKeyCycles
        {
            get { return _filteredQickKeyCycles; }
            set 
            { 
                _filteredQickKeyCycles = value;
                OnPropertyChanged("FilteredQuickKeyCycles");
                // This rebuilds from QuickKeyCycles, not from the filtered subset, so lookups
                // still find cycles hidden by the current search.
                InvalidateQKSearchCache();
            }
        }

        /// <summary>
        /// The current selection in the list of cycles.
        /// </summary>
        public QuickKeyViewModel SelectedCycle
        {
            get { return _selectedCycle; }
            set
            {
                _selectedCycle = value;
                OnPropertyChanged("SelectedCycle");
                // The preview depends only on the selection, so the view has to be told to re-read
                // it here.
                OnPropertyChanged("PreviewStyles");
            }
        }

        /// <summary>
        /// Previews of the styles in the steps of the selected cycle.
        /// </summary>
        public List<ExtendedStyleViewModel> PreviewStyles
        {
            get
            {
                if (SelectedCycle == null)
                {
                    return new List<ExtendedStyleViewModel>();
                }

                // A fresh copy of the cycle is built on every read. Reading the preview never
                // changes the stored cycle.
                var cycle = GetCycleFromQuickKey(SelectedCycle);
                // Steps are numbered from 1. ToList runs the projection once, in order, so three
                // steps get 1, 2 and 3.
                int currIdx = 1;
                return cycle.FormatCycleSteps.Select(style => new ExtendedStyleViewModel(currIdx++, style, _scAdapter)).ToList();
            }
        }

        /// <summary>
        /// Wrap the observable collection in a collectionView.
        /// </summary>
        protected ICollectionView CurrentlyDisplayedQuickKeys
        {
            get
            {
                return CollectionViewSource.GetDefaultView(this.QuickKeyCycles);
            }
        }

        /// <summary>
        /// Viewmodel that backs the search control.
        /// </summary>
        public QuickKeySearchViewModel SearchVM { get; protected set; }

        private bool _typeSortDirection;
        private bool _cycleNameSortDirection;
        private bool _keyCombinationSortDirection;

        /// <summary>
        /// Sort direction for the Type column.
        /// </summary>
        public bool TypeSortDirection
        {
            get { return _typeSortDirection; }
            set
            {
                _typeSortDirection = value;
                OnPropertyChanged("TypeSortDirection");
                ApplySortState();
            }
        }
        /// <summary>
        /// Sort direction for the Cycle Name column.
        /// </summary>
        public bool CycleNameSortDirection
        {
            get { return _cycleNameSortDirection; }
            set
            {
                _cycleNameSortDirection = value;
                OnPropertyChanged("CycleNameSortDirection");
                ApplySortState();
            }
        }

        public bool KeyCombinationSortDirection
        {
            get { return _keyCombinationSortDirection; }
            set
            {
                _keyCombinationSortDirection = value;
                OnPropertyChanged("KeyCombinationSortDirection");
                ApplySortState();
            }
        }

        private SortColumn _sortColumn;
        /// <summary>
        /// Only one column is active at a time. The direction flags of the inactive columns have no
        /// effect on ordering.
        /// </summary>
        private SortColumn SortState
        {
            get
            {
                return _sortColumn;
            }
            set
            {
                //We need to "clear" the sortdirection that doesn't apply
                if (value != _sortColumn)
                {
                    _sortColumn = value;
                    // The backing fields are written directly so the three direction setters don't
                    // each trigger their own re-sort. The single ApplySortState call below does it
                    // once.
                    _cycleNameSortDirection = _keyCombinationSortDirection = _typeSortDirection = true;
                    OnPropertyChanged("CycleNameSortDirection");
                    OnPropertyChanged("KeyCombinationSortDirection");
                    OnPropertyChanged("TypeSortDirection");
                    OnPropertyChanged("IsSortByType");
                    OnPropertyChanged("IsSortByCycleName");
                    OnPropertyChanged("IsSortByKeyCombination");
                    ApplySortState();
                }
            }
        }
        public bool IsSortByType
        {
            get { return SortState == SortColumn.Type; }
        }
        public bool IsSortByCycleName
        {
            get { return SortState == SortColumn.Name; }
        }
        public bool IsSortByKeyCombination
        {
            get { return SortState == SortColumn.Key; }
        }

        /// <summary>
        /// Cycle names in this array are left out of the grid even when the cycle settings still
        /// contain them.
        /// </summary>
        private string[] _obsoleteMiCycles = new[] { "AutoColor", "CustomFormatCycle1" };
        private IOfficeToolsManagerAdapter _adapter;
        private IStylesAndCyclesAdapter _scAdapter;

        public CycleManagerViewModel(IOfficeToolsManagerAdapter adapter, IStylesAndCyclesAdapter stylesAndCyclesAdapter)
        {
            SearchVM = CreateSearchViewModel(adapter);
            _adapter = adapter;
            _scAdapter = stylesAndCyclesAdapter;
            _micyclesProvider = SettingsViewProvider.CreateProvider((FENDALIO.Utilities.Enums.OfficeApplicationId)adapter.OfficeApplicationType);

            InitializeQuickkeyCycles();
            ClearSearchTermCommand = new RelayCommand<object>(ClearSearchTerm);
            CloseCommand = new RelayCommand<BaseOfficeWPFHost>(CloseWindow);
            EditCycleCommand = new RelayCommand<object[]>(EditCycle);
            DuplicateCycleCommand = new RelayCommand<object[]>(DuplicateCycle);
            DeleteCustomCycleCommand = new RelayCommand<object[]>(DeleteCustomCycle);
            EditQuickKeyCommand = new RelayCommand<object[]>(EditQuickKey);
            SearchQuickKeysCommand = new RelayCommand<object>(SearchQuickKeys);
            SearchVM.PropertyChanged += SearchVM_PropertyChanged;

            _adapter.CustomCyclesUpdated += ReloadCycles;
            _adapter.KeyBindingsUpdated += ReloadCycles;
            TypeSortingCommand = new RelayCommand<object>(SortByType);
            CycleNameSortingCommand = new RelayCommand<object>(SortByCycleName);
            KeyCombinationSortingCommand = new RelayCommand<object>(SortByKeyCombination);
            // _sortColumn already defaults to Type, the first enum value, so this assignment
            // changes nothing. The initial order comes from InitializeQuickkeyCycles, where the
            // type direction is still false.
            SortState = SortColumn.Type;
            // This throws if there are no cycles at all.
            SelectedCycle = QuickKeyCycles.First();
        }

        private void ReloadCycles()
        {
            if (SelectedCycle != null)
            {
                string currentSelection = SelectedCycle.DynamicObjectId;
                // The index is taken before the list is rebuilt. It serves as a fallback position
                // when the selected cycle no longer exists.
                int oldIndex = this.QuickKeyCycles.IndexOf(SelectedCycle);
                InitializeQuickkeyCycles();
                // Cycles are matched by DynamicObjectId, not by reference, because
                // InitializeQuickkeyCycles builds new view-model instances.
                var newQkVm = QuickKeyCycles.FirstOrDefault(cycle => cycle.DynamicObjectId == currentSelection);
                if (newQkVm != null)
                {
                    //Restore the selection to whatever it was before the refresh... custom cycles do not know their CommandIds until here.
                    SelectedCycle = newQkVm;
                }
                //QuickKeyCycles is recreated completely every time this event is fired. We can't assume a selection still exists at this point. Test for null.
                else if (oldIndex == QuickKeyCycles.Count)
                {
                    // If the old index now equals Count, the removed cycle was the last row, so
                    // the new last row is selected instead. For example, with 5 rows where index 4
                    // is deleted, the new Count is 4 and row 3 is selected.
                    SelectedCycle = QuickKeyCycles.Last();
                }
                else if (oldIndex < QuickKeyCycles.Count && oldIndex >= 0)
                {
                    SelectedCycle = QuickKeyCycles[oldIndex];
                }
                else
                {
                    // First throws if the reload left the list empty.
                    SelectedCycle = QuickKeyCycles.First();
                }
            }
            else
            {
                InitializeQuickkeyCycles();
            }
        }

        /// <summary>
        /// Both CustomCyclesUpdated and KeyBindingsUpdated lead here, so custom cycle edits and
        /// shortcut changes both rebuild the list.
        /// </summary>
        private void ReloadCycles(object sender, EventArgs e)
        {
            ReloadCycles();
        }

        public ICommand TypeSortingCommand { get; private set; }
        private void SortByType(object notUsed)
        {
            if (IsSortByType)
            {
                // Clicking the already-active column flips its direction. Clicking another column
                // switches to it, and it starts at true.
                TypeSortDirection = !TypeSortDirection;
            }
            else
            {
                SortState = SortColumn.Type;
            }
        }

        public ICommand CycleNameSortingCommand { get; private set; }
        private void SortByCycleName(object notUsed)
        {
            if (IsSortByCycleName)
            {
                CycleNameSortDirection = !CycleNameSortDirection;
            }
            else
            {
                SortState = SortColumn.Name;
            }
        }

        public ICommand KeyCombinationSortingCommand { get; private set; }
        private void SortByKeyCombination(object notUsed)
        {
            if (IsSortByKeyCombination)
            {
                KeyCombinationSortDirection = !KeyCombinationSortDirection;
            }
            else
            {
                SortState = SortColumn.Key;
            }
        }

        /// <summary>
        /// Event handler that reruns the search when the search term changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchTerm":
                    // The search reruns on every change to SearchTerm, including the empty string
                    // set by ClearSearchTerm.
                    SearchQuickKeysCommand.Execute(null); // Search as the user types.
                    break;
            }
        }

        private SettingsViewProvider _micyclesProvider;

        /// <summary>
        /// Initialize the list of QuickKey aka (Format Cycles and MiCycles).
        /// </summary>
        private void InitializeQuickkeyCycles()
        {
            // _lstQuickKeys is the list passed to the built-in cycle editor and searched by
            // EditQuickKey. It is parsed separately from the instances shown in the grid, so the
            // two never share objects.
            _lstQuickKeys = GetQuickKeys();
            QuickKeyCycles = GetAllCycleQuicKeys();
            // The search runs before sorting so the filtered list exists when ApplySortState
            // orders it. The order of these two steps matters.
            SearchQuickKeys(null);   //This reapplies all search previously applied when the cycle list is refreshed
            ApplySortState();
        }

        private void ApplySortState()
        {
            //These needed to be sorted to support SCEVIS and IndexOf.
            switch (SortState)
            {
                case SortColumn.Name:
                    this.SortCycles(x => x.Caption, _cycleNameSortDirection);
                    break;
                case SortColumn.Key:
                    // Keys sort by their numeric KeyMask value, not by the text shown.
                    this.SortCycles(x => x.KeyCombination.KeyMask, _keyCombinationSortDirection);
                    break;
                case SortColumn.Type:
                // IsCustomCycleKey is sorted with the direction inverted. With TypeSortDirection
                // true the sort is descending, so custom cycles (true) come before built-in ones
                // (false).
                default:  // this search term is the most complicated because it is reversed by definition
                    // OrderBy and OrderByDescending are stable, so the alphabetical order from
                    // GetAllCycleQuicKeys stays as the tie-break within each type.
                    this.SortCycles(x => x.IsCustomCycleKey, !_typeSortDirection);
                    break;
            }
        }

        /// <summary>
        /// Sorts the cycles and the filtered cycles by the selected property, ascending or descending.
        /// </summary>
        /// <param name="propertySelector">selects the value to sort on</param>
        /// <param name="sortDirection">just tells if the sort direction is up or down</param>
        private void SortCycles<TKey>(Func<QuickKeyViewModel,TKey> propertySelector,
          Boolean sortDirection)
        {
            if (sortDirection)
            {
                // Both lists are reassigned, not sorted in place. Their setters raise change
                // notifications so the grid rebinds.
                QuickKeyCycles = QuickKeyCycles.OrderBy(propertySelector).ToList();
                // FilteredQuickKeyCycles is null only before the first search. After that it holds
                // a list, possibly an empty one.
                if (FilteredQuickKeyCycles != null)
                {
                    FilteredQuickKeyCycles = FilteredQuickKeyCycles.OrderBy(propertySelector).ToList();
                }
            }
            else
            {
                QuickKeyCycles = QuickKeyCycles.OrderByDescending(propertySelector).ToList();
                if (FilteredQuickKeyCycles != null)
                {
                    FilteredQuickKeyCycles = FilteredQuickKeyCycles.OrderByDescending(propertySelector).ToList();
                }
            }
        }

        /// <summary>
        /// Get the quickkeys of all cycles from the Office Core app.
        /// </summary>
        /// <returns></returns>
        private List<QuickKeyViewModel> GetAllCycleQuicKeys()
        {
            var allCustomCycles = _scAdapter.CustomCycles.Values.ToList();
            var allExistingCycles = ExcelMiCycleManager.Instance.CycleSettings.FormatCycles.Values.ToList();

            // The key list is parsed again here, so the grid rows are not the same objects as
            // those in _lstQuickKeys.
            var allQuickKeys = GetQuickKeys();

            // List of all style cycles (QuickKeys)
            List<QuickKeyViewModel> styleCycles = new List<QuickKeyViewModel>();


            foreach (var miCycle in allExistingCycles)
            {
                //These 2 cycle names are never used and are being dropped.
                if (!_obsoleteMiCycles.Contains(miCycle.Name))
                {
                    // First throws if a built-in cycle has no quick key whose CommandName equals
                    // the cycle name.
                    QuickKeyViewModel quickKeyViewModel = allQuickKeys.Where(Q => Q.CommandName == miCycle.Name).First();
                    styleCycles.Add(quickKeyViewModel);
                }
            }

            // Turn FormatCycles into QuickKeys to bind into Grid
            foreach (var customCycle in allCustomCycles)
            {
                // Custom cycles are matched on CommandId against ExcelCommandId. First throws if
                // none matches.
                var customCycleQuickKey = allQuickKeys.Where(Q => Q.CommandId == customCycle.ExcelCommandId).First();
                styleCycles.Add(customCycleQuickKey);
            }

            // This gives the baseline alphabetical order that the stable sorts in ApplySortState
            // keep within equal keys.
            styleCycles.Sort(new Comparison<QuickKeyViewModel>(AlphabeticalSort));
            return styleCycles;

        }

        /// <summary>
        /// Sorts quickkeys in Alphabetical Order based on Caption
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int AlphabeticalSort(QuickKeyViewModel x, QuickKeyViewModel y)
        {
            // String.CompareTo compares by the current culture and throws if x.Caption is null.
            return x.Caption.CompareTo(y.Caption);
        }

        private Dictionary<int, QuickKeyViewModel> CreateIdToQuickKeyMap(List<QuickKeyViewModel> allQuickKeys)
        {
            var map = new Dictionary<int, QuickKeyViewModel>();
            foreach (var qk in allQuickKeys)
                map.Add(qk.CommandId, qk);
            return map;
        }

        private void InvalidateQKSearchCache()
        {
            this.IdToQuickKeyLookup = CreateIdToQuickKeyMap(QuickKeyCycles);
        }

        public ICommand SearchQuickKeysCommand { get; private set; }

        /// <summary>
        /// Search for the search topic in the list of quickKeys.
        /// </summary>
        /// <param name="notUsed"></param>
        private void SearchQuickKeys(object notUsed)
        {
            // The search runs over the default view of the full cycle list, with the lookup used
            // to map results back to their view models.
            SearchVM.SearchQuickKeysAndUpdateResults(CurrentlyDisplayedQuickKeys, _adapter, IdToQuickKeyLookup);
            FilteredQuickKeyCycles = SearchVM.SearchResults.ToList();
        }

        private List<QuickKeyViewModel> GetQuickKeys()
        {
            return JsonUtilities.ParseJson<List<QuickKeyViewModel>>(_adapter.QuickKeys);
        }

        public ICommand ClearSearchTermCommand { get; private set; }
        /// <summary>
        /// Reset the search string.
        /// </summary>
        /// <param name="notUsed"></param>
        private void ClearSearchTerm(object notUsed)
        {
            SearchVM.SearchTerm = String.Empty;
        }

        public ICommand CloseCommand { get; private set; }
        /// <summary>
        /// Close the cycle manager window.
        /// </summary>
        /// <param name="cycleManager"></param>
        private void CloseWindow(BaseOfficeWPFHost cycleManager)
        {
            cycleManager.Close();
        }

        public ICommand EditCycleCommand { get; private set; }
        
        /// <summary>
        /// Opens the editor for the selected cycle.
        /// </summary>
        /// <param name="settingsData"></param>
        private void EditCycle(object[] settingsData)
        {
            // Slot 0 carries the visual used to find the host window, and slot 1 carries the quick
            // key.
            var quickKey = (QuickKeyViewModel)settingsData[1];
            var parentVisual = (settingsData[0] as Visual);
            BaseOfficeWPFHost cycleEditor = null;

            // Custom cycles open the custom editor by DynamicObjectId. Built-in cycles get an
            // editor from the provider matching the Office application.
            if (quickKey.IsCustomCycleKey)
            {
                cycleEditor = new CustomCycleEditor(quickKey.DynamicObjectId, _scAdapter, ResourceStrings.CustomCycleEditor_EditCycleUITitle);
            }
            else
            {
                object[] parameters = new object[3];
                parameters[0] = quickKey; //Selected QuickKey from our Quick Key List
                parameters[1] = _lstQuickKeys; //Our Qucik key List
                parameters[2] = _adapter; //adapter used for all teh things
                cycleEditor = _micyclesProvider.CreateSettingsView(quickKey, _lstQuickKeys, _adapter, null, null);          
            }

            if (cycleEditor != null)
            {
                var parent = parentVisual.GetParentHostForm();
                cycleEditor.FormStyle = FormBorderStyle.FixedSingle;
                cycleEditor.Minimize = false;
                cycleEditor.Maximize = false;
                // The parent is switched off while the editor is shown, then switched back on
                // afterwards.
                parent.SetParentStyle(false);
                cycleEditor.ShowOfficeForm(parent, false);
                parent.SetParentStyle(true);
            }
        }

        public ICommand EditQuickKeyCommand { get; private set; }

        private void EditQuickKey(Object[] parameters)
        {
            //We must disable the parent because if we just assign the edit quickkeys to the same parent as the Manage Cycles that doesn't match the sdk style and causes the mouse events to be obfuscated by the Parent form.
            var focusedControl = parameters[0] as Visual;
            var _quickKey = parameters[1] as QuickKeyViewModel;
            var parent = focusedControl.GetParentHostForm();
            EditQuickKeyView quickKeyView = new EditQuickKeyView(_quickKey, _adapter);
            parent.SetParentStyle(false);
            // Retry means the user chose to edit the key that was unassigned by the change. That
            // key is then opened in another editor on the same parent.
            if (quickKeyView.ShowOfficeDialog(parent) == DialogResult.Retry)
            {
                EditQuickKeyViewModel editVM = quickKeyView.DataContext as EditQuickKeyViewModel;
                if (editVM != null)
                {
                    // The unassigned key is found by CommandId in _lstQuickKeys. If it is not
                    // there, nothing more opens.
                    QuickKeyViewModel newVM = _lstQuickKeys.Find(qk => qk.CommandId == editVM.UnassignedQuickKey.CommandId);
                    if (newVM != null)
                    {
                        // The nested call switches the parent off again and back on before
                        // returning. The outer call then sets it on once more.
                        EditQuickKey(new Object[] { focusedControl, newVM });
                    }
                }
            }
            parent.SetParentStyle(true);
        }

        public ICommand DeleteCustomCycleCommand { get; private set; }
        private void DeleteCustomCycle(Object[] parameters)
        {
            var source = parameters[0] as Visual;
            var quickKey = parameters[1] as QuickKeyViewModel;

            var mainWinHost = source.GetParentHostForm();
            ConfirmationDialogViewWithTitle confrmMsg = new ConfirmationDialogViewWithTitle("");
            confrmMsg.DataContext = new ConfirmationDialogWithTitleViewModel(ResourceStrings.CustomCycleEditor_RemoveCycle,
                                        String.Format(ResourceStrings.CustomCycleEditor_RemoveCycleConfirmation, quickKey.Caption));
            mainWinHost.SetParentStyle(false);
            // The cycle is deleted only when the user answers Yes. Closing the dialog or answering
            // No leaves it unchanged.
            if (confrmMsg.ShowOfficeDialog(mainWinHost) == DialogResult.Yes)
            {
                _scAdapter.DeleteCustomCycle(quickKey.CommandId);
            }
            mainWinHost.SetParentStyle(true);
        }

        public ICommand DuplicateCycleCommand { get; private set; }
        /// <summary>
        /// This function is the Job of Duplicating Cycles.
        /// </summary>
        /// <param name="parameters"></param>
        private void DuplicateCycle(object[] parameters)
        {
            var quickKey = (QuickKeyViewModel)parameters[1];
            CustomFormatCycle cycleToBeDuplicated = null;
            cycleToBeDuplicated = GetCycleFromQuickKey(quickKey);
            // The name is changed on the copy returned by GetCycleFromQuickKey, so the source
            // cycle keeps its name.
            cycleToBeDuplicated.Name = _scAdapter.GetNameForDuplicateCycle(cycleToBeDuplicated.Name);
            BaseOfficeWPFHost cycleEditor = new CustomCycleEditor(cycleToBeDuplicated, _scAdapter, ResourceStrings.CustomCycleEditor_DuplicateCycleUITitle);

            if (cycleEditor != null)
            {
                var parent = (parameters[0] as Visual).GetParentHostForm();
                cycleEditor.FormStyle = FormBorderStyle.FixedSingle;
                cycleEditor.Minimize = false;
                cycleEditor.Maximize = false;
                parent.SetParentStyle(false);
                cycleEditor.ShowOfficeForm(parent, false);
                parent.SetParentStyle(true);
            }
        }

        private CustomFormatCycle GetCycleFromQuickKey(QuickKeyViewModel quickKey)
        {
            CustomFormatCycle cycle;
            // Static cycles come as JSON from the Office adapter. Other cycles are looked up by
            // DynamicObjectId, and the lookup throws if the id is missing. Both paths return a
            // Duplicate, so callers can change the result freely.
            if (quickKey.IsStatic)
            {
                var str = _adapter.GetFormatCycleByCommandName(quickKey.CommandName);
                cycle = JsonConvert.DeserializeObject<FormatCycle>(str).Duplicate(_scAdapter);
            }
            else
            {
                cycle = ((FormatCycle)_scAdapter.CustomCycles[quickKey.DynamicObjectId]).Duplicate(_scAdapter);
            }
            return cycle;
        }

        /// <summary>
        /// Wrap the observable collection in a collectionView - the current search results to be displayed
        /// </summary>
        protected ICollectionView CurrentlyDisplayedSearchResults
        {
            get
            {
                return CollectionViewSource.GetDefaultView(this.SearchVM.SearchResults);
            }
        }

        /// <summary>
        /// Copies list of sorts to a new destination preserveing order.
        /// </summary>
        /// <param name="source">source to copy from</param>
        /// <param name="destination">where to put them</param>
        /// <param name="clearDestination">if the destination should be cleared first</param>
        private void CopySortDescriptions(SortDescriptionCollection source, SortDescriptionCollection destination, bool clearDestination)
        {
            if (clearDestination)
            {
                destination.Clear();
            }
            foreach (var sortDescription in source)
            {
                destination.Add(sortDescription);
            }
        }

        private QuickKeySearchViewModel CreateSearchViewModel(IOfficeToolsManagerAdapter adapter)
        {
            return new QuickKeySearchViewModel(MITEZA.OfficeToolsManagerBaseUi.Behaviors.KeyTranslationBehavior.TextOverrideBehavior.REGULAR, adapter.InvalidKeys);
        }
    }
}
