/*
 * Backs the quick key grid. It loads quick keys from the adapter's JSON, orders them by caption,
 * and sorts, filters and searches two collection views: the default view of QuickKeys and that of
 * the search results. The constructor subscribes to the adapter's key binding and favorite events
 * and to SearchVM changes; any SearchTerm change re-runs the search. Replacing QuickKeys rebuilds
 * the CommandId lookup that favorite updates and searches use. Edit and settings commands open
 * other views through Navigate. Dispose clears the views' sorts and filters and removes every
 * handler the constructor added.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Enums;
using MITEZA.Localization;
using static MITEZA.OfficeToolsManagerBaseUi.Behaviors.KeyTranslationBehavior;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerEditQuickKeysUi;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.StylesAndCyclesUi.Cycles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace MITEZA.OfficeToolsManagerUi.QuickKeyGrid
{
    public class QuickKeyGridViewModel : OTMPageViewModel
    {
        #region Constructors

        /// <summary>
        /// Designer constructor
        /// </summary>
        public QuickKeyGridViewModel() : this(new MockOfficeToolsManagerAdapter(), null, null)
        {
        }

        public QuickKeyGridViewModel(IOfficeToolsManagerAdapter adapter, IStylesAndCyclesAdapter scAdapter, PubSubManager navigator) : base(navigator)
        {
            this.Adapter = adapter;
            this.ScAdapter = scAdapter;
            // Adapter must be assigned first because GetQuickKeys reads it. Going through the
            // setter also builds IdToQuickKeyLookup.
            this.QuickKeys = GetQuickKeys();
            this.SortVM = new QuickKeySortViewModel();
            this.SortVM.SetDefaultSortDisplayOnload();

            // Both handlers are removed again in Dispose.
            Adapter.KeyBindingsUpdated += UpdateKeyBindings;
            Adapter.QuickKeyFavoriteStatusChanged += Adapter_QuickKeyFavoriteStatusChanged;

            // The adapter's application type is cast directly to OfficeApplicationId. That value
            // later picks the settings view provider.
            this.ApplicationId = (OfficeApplicationId)Adapter.OfficeApplicationType;
            this.IsQuickKeysEnabled = Adapter.EnableQuickKeys;

            this.FilterVM = CreateFilters(Adapter);
            this.SearchVM = CreateSearchViewModel(Adapter);

            this.SetQuickKeyFavoriteCommand = new RelayCommand<QuickKeyViewModel>(SetQuickKeyFavorite);
            // Editing is allowed only while quick keys are enabled.
            this.EditQuickKeyCommand = new RelayCommand<QuickKeyViewModel>(EditQuickKey, CanEditQuickKey);
            this.LaunchSettingsViewCommand = new RelayCommand<object[]>(LaunchSettingsView);

            this.ClearSearchTermCommand = new RelayCommand<object>(ClearSearchTerm);
            this.ToggleEnableQuickKeysCommand = new RelayCommand<object>(ToggleEnableQuickKeys);

            this.SortQuickKeysCommand = new RelayCommand<string>(SortQuickKeys);
            this.FilterQuickKeysCommand = new RelayCommand<object>(FilterQuickKeys);
            this.SearchQuickKeysCommand = new RelayCommand<object>(SearchQuickKeys);

            // Subscribed once SearchVM exists. From then on every SearchTerm change, including
            // ClearSearchTerm, runs SearchQuickKeysCommand.
            this.SearchVM.PropertyChanged += SearchVM_PropertyChanged;
        }

        /// <summary>
        /// Refreshes the current view model after receiving updated key bindings from Office
        /// </summary>
        private void UpdateKeyBindings()
        {
            // Only KeyCombination is copied onto the existing items; the list is not replaced.
            // This keeps the collection views, their sorts and filters, and IdToQuickKeyLookup
            // attached to the same objects. Existing keys missing from the new data keep their old
            // combination, and commands that appear only in the new data are not added. Add throws
            // if the new data repeats a CommandId.
            List<QuickKeyViewModel> newBindings = GetQuickKeys();
            var lookup = new Dictionary<int, KeyCombinationViewModel>();
            foreach (var viewItem in newBindings)
            {
                lookup.Add(viewItem.CommandId, viewItem.KeyCombination);
            }

            foreach (var quickKey in QuickKeys)
            {
                KeyCombinationViewModel key;
                if (lookup.TryGetValue(quickKey.CommandId, out key))
                {
                    quickKey.KeyCombination = key;
                }
            }
        }

        public override void Dispose()
        {
            // Sorts and filters are cleared on both default views. Because those views outlive
            // this object, a later user of the same collections would otherwise inherit them.
            CurrentlyDisplayedQuickKeys.SortDescriptions.Clear();
            CurrentlyDisplayedSearchResults.SortDescriptions.Clear();

            CurrentlyDisplayedQuickKeys.Filter = null;
            CurrentlyDisplayedSearchResults.Filter = null;

            CurrentlyDisplayedQuickKeys.Refresh();
            CurrentlyDisplayedSearchResults.Refresh();

            Adapter.KeyBindingsUpdated -= UpdateKeyBindings;
            Adapter.QuickKeyFavoriteStatusChanged -= Adapter_QuickKeyFavoriteStatusChanged;

            if (SearchVM != null)
            {
                SearchVM.PropertyChanged -= SearchVM_PropertyChanged;
                SearchVM.Dispose();
            }
        }

        #endregion

        #region properties

        public OfficeApplicationId ApplicationId { get; set; }

        protected IOfficeToolsManagerAdapter Adapter { get; set; }
        private IStylesAndCyclesAdapter ScAdapter { get; set; }

        protected Dictionary<int, QuickKeyViewModel> IdToQuickKeyLookup { get; set; }

        private List<QuickKeyViewModel> _quickKeys;
        public List<QuickKeyViewModel> QuickKeys
        {
            get
            {
                return _quickKeys;
            }
            set
            {
                if (_quickKeys != value)
                {
                    _quickKeys = value;
                    OnPropertyChanged(nameof(QuickKeys));
                    InvalidateCache();
                }
            }
        }

        /// <summary>
        /// GetDefaultView returns the same view for the same list instance, so sorts and filters
        /// stay in place until QuickKeys is replaced with a new list.
        /// </summary>
        protected ICollectionView CurrentlyDisplayedQuickKeys => CollectionViewSource.GetDefaultView(QuickKeys);

        private void InvalidateCache()
        {
            // Rebuilt on every replacement of QuickKeys. A duplicate CommandId makes Add throw
            // inside CreateIdToQuickKeyMap.
            IdToQuickKeyLookup = CreateIdToQuickKeyMap(QuickKeys);
        }

        private List<QuickKeyViewModel> GetQuickKeys()
        {
            List<QuickKeyViewModel> qkViews = JsonUtilities.ParseJson<List<QuickKeyViewModel>>(Adapter.QuickKeys);
            // List.Sort with string CompareTo, which is culture-sensitive. A null Caption on the
            // left-hand item throws.
            qkViews.Sort(AlphabeticalSort);
            return qkViews;
        }

        private int AlphabeticalSort(QuickKeyViewModel x, QuickKeyViewModel y)
        {
            return x.Caption.CompareTo(y.Caption);
        }

        public ICommand SetQuickKeyFavoriteCommand { get; private set; }
        private void SetQuickKeyFavorite(QuickKeyViewModel quickKey)
        {
            // The local IsFavorite is not changed here. It is updated only when the adapter raises
            // QuickKeyFavoriteStatusChanged.
            var notifyObject = JsonUtilities.ToJson(quickKey, true, false);
            Adapter.SetFavorite(notifyObject);
        }

        public ICommand EditQuickKeyCommand { get; set; }
        private void EditQuickKey(QuickKeyViewModel quickKey)
        {
            BaseOfficeWPFHost view = new EditQuickKeyView(quickKey, Adapter, Navigator, null);
            Navigate(view);
        }

        private bool CanEditQuickKey(object notused)
        {
            return IsQuickKeysEnabled;
        }

        public ICommand LaunchSettingsViewCommand { get; private set; }
        private void LaunchSettingsView(object[] settingsData)
        {
            // Expects at least two elements. The first is only read, and the second must be a
            // QuickKeyViewModel, because quickKey is used without a null check.
            _ = settingsData[0];
            QuickKeyViewModel quickKey = settingsData[1] as QuickKeyViewModel;
            // Custom cycle keys open the cycle editor through ScAdapter. Other keys get a view
            // from the provider chosen by ApplicationId, and a null provider or view leads to no
            // navigation.
            if (quickKey.IsCustomCycleKey)
            {
                FrameworkElement content = new CustomCycleEditor(quickKey.DynamicObjectId, ScAdapter, ResourceStrings.CustomCycleEditor_EditCycleUITitle);
                if (content != null)
                {
                    Navigate(content);
                }
            }
            else
            {
                SettingsViewProvider qkSettingsProvider = SettingsViewProvider.CreateProvider(ApplicationId);
                if (qkSettingsProvider != null)
                {
                    BaseOfficeWPFHost content = qkSettingsProvider.CreateSettingsView(quickKey, _quickKeys, Adapter, Navigator, null);
                    if (content != null)
                    {
                        Navigate(content);
                    }
                }
            }
        }

        public ICommand ClearSearchTermCommand { get; private set; }
        private void ClearSearchTerm(object notUsed)
        {
            SearchVM.SearchTerm = string.Empty;
        }

        public ICommand ToggleEnableQuickKeysCommand { get; private set; }
        private void ToggleEnableQuickKeys(object notUsed)
        {
            // Writes whatever value IsQuickKeysEnabled holds when the command runs. The command
            // does not flip the flag itself.
            Adapter.EnableQuickKeys = IsQuickKeysEnabled;
        }

        public ICommand SortQuickKeysCommand { get; private set; }
        private void SortQuickKeys(string propertyName)
        {
            // The RecentlyUsed flag is passed along so the sort can treat that category
            // differently.
            bool isRecentlyUsedCategorySelected = FilterVM.FilterMask.HasFlag(QuickKeyCategoryIds.RecentlyUsed);
            SortVM.Sort(propertyName, CurrentlyDisplayedQuickKeys, CurrentlyDisplayedSearchResults, isRecentlyUsedCategorySelected);
        }

        public ICommand FilterQuickKeysCommand { get; private set; }
        private void FilterQuickKeys(object notUsed)
        {
            FilterVM.Filter(CurrentlyDisplayedQuickKeys, CurrentlyDisplayedSearchResults);

            // Sort recently used separately - since its ordered by the date order. Sorting by caption does not work.
            if (FilterVM.FilterMask.HasFlag(QuickKeyCategoryIds.RecentlyUsed))
            {
                // The recently used category keeps its own ordering. The caption-based sort
                // descriptions are not copied in this case.
                SortVM.SortByRecentlyUsed(CurrentlyDisplayedQuickKeys);
            }
            else if (CurrentlyDisplayedQuickKeys.SortDescriptions != CurrentlyDisplayedSearchResults.SortDescriptions)
            {
                bool clearDestination = true;
                // Clears the main view's sorts and then copies the search results' sorts into it.
                // For example, a Caption ascending sort on the results replaces whatever the grid
                // had.
                CopySortDescriptions(CurrentlyDisplayedSearchResults.SortDescriptions, CurrentlyDisplayedQuickKeys.SortDescriptions, clearDestination);
            }
        }

        public ICommand SearchQuickKeysCommand { get; private set; }
        private void SearchQuickKeys(object notUsed)
        {
            // Searches within the main view, using the CommandId lookup to map matches back to
            // items.
            SearchVM.SearchQuickKeysAndUpdateResults(CurrentlyDisplayedQuickKeys, Adapter, IdToQuickKeyLookup);
        }

        #endregion

        #region view bound properties

        /// <summary>
        /// Depends on SearchVM, so it is valid only once the constructor has created it.
        /// </summary>
        protected ICollectionView CurrentlyDisplayedSearchResults => CollectionViewSource.GetDefaultView(SearchVM.SearchResults);

        private bool _isQuickKeysEnabled;
        public bool IsQuickKeysEnabled
        {
            get
            {
                return _isQuickKeysEnabled;
            }
            set
            {
                if (_isQuickKeysEnabled != value)
                {
                    _isQuickKeysEnabled = value;
                    OnPropertyChanged(nameof(IsQuickKeysEnabled));
                }
            }
        }

        public QuickKeySortViewModel SortVM { get; protected set; }

        public FilterViewModel FilterVM { get; protected set; }

        public QuickKeySearchViewModel SearchVM { get; protected set; }

        #endregion

        #region Helpermethods

        private Dictionary<int, QuickKeyViewModel> CreateIdToQuickKeyMap(List<QuickKeyViewModel> allQuickKeys)
        {
            Dictionary<int, QuickKeyViewModel> newMap = new Dictionary<int, QuickKeyViewModel>();
            foreach (QuickKeyViewModel item in allQuickKeys)
            {
                // Dictionary.Add throws ArgumentException on a repeated CommandId.
                newMap.Add(item.CommandId, item);
            }

            return newMap;
        }

        private FilterViewModel CreateFilters(IOfficeToolsManagerAdapter adapter)
        {
            FilterViewModel filterVM = new FilterViewModel(adapter);

            // Send all possible filter categories to filter view model
            List<QuickKeyCategoryIds> allFilterCategories;
            var jsonVals = adapter.FilterCategories;
            // The adapter supplies the available filter categories as JSON.
            allFilterCategories = JsonUtilities.ParseJson<List<QuickKeyCategoryIds>>(jsonVals);

            filterVM.AllFilterCategories = allFilterCategories;

            return filterVM;
        }

        private void Adapter_QuickKeyFavoriteStatusChanged(object sender, EventArgs e)
        {
            // Arguments that are not JsonEventArgs are ignored.
            if (e is JsonEventArgs data)
            {
                var updatedQuickKey = JsonUtilities.ParseJson<QuickKeyViewModel>(data.Json);
                UpdateFavoriteStatus(updatedQuickKey, IdToQuickKeyLookup);
            }
        }

        private void UpdateFavoriteStatus(QuickKeyViewModel mockChangedQuickKey, Dictionary<int, QuickKeyViewModel> cachedQuickKeys)
        {
            // Only IsFavorite is copied onto the cached item. The indexer throws
            // KeyNotFoundException if the CommandId is not in the lookup.
            cachedQuickKeys[mockChangedQuickKey.CommandId].IsFavorite = mockChangedQuickKey.IsFavorite;
        }

        private void CopySortDescriptions(SortDescriptionCollection source, SortDescriptionCollection destination, bool clearDestination)
        {
            if (clearDestination)
            {
                destination.Clear();
            }

            foreach (SortDescription sd in source)
            {
                destination.Add(sd);
            }
        }

        private void SearchVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other SearchVM property changes do not trigger a search.
            if (e.PropertyName == nameof(QuickKeySearchViewModel.SearchTerm))
            {
                SearchQuickKeysCommand.Execute(null);
            }
        }

        private QuickKeySearchViewModel CreateSearchViewModel(IOfficeToolsManagerAdapter adapter)
        {
            return new QuickKeySearchViewModel(TextOverrideBehavior.Letter, adapter.InvalidKeys);
        }

        #endregion
    }
}
