/*
 * Decides which quick-key rows the regular grid and search-result views show, from a display
 * filter and a category filter that the UI binds to. Filter hands one predicate to both collection
 * views. For each row, the predicate ORs the two filters into a mask and adds derived flags
 * (favorite, unassigned, non-native, recently used) to the row's Category. It then tests the mask
 * and restores the original category. The recently-used command list is read from the adapter only
 * when Filter is called, so a later change to that list is seen only after another Filter call.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using System.Collections.Generic;
using System.ComponentModel;

namespace MITEZA.OfficeToolsManagerUi.QuickKeyGrid
{
    public class FilterViewModel : BaseViewModel
    {
        private IOfficeToolsManagerAdapter _adapter;


        private QuickKeyCategoryIds _displayFilter;
        private QuickKeyCategoryIds _categoryFilter;
        private List<QuickKeyCategoryIds> _allFilterCategories;

        /// <summary>
        /// Fixed choices for the display filter, set once in the constructor; this property raises
        /// no change notification.
        /// </summary>
        public List<QuickKeyCategoryIds> AllDisplayFilters { get; private set; }


        public FilterViewModel(IOfficeToolsManagerAdapter adapter)
        {
            _adapter = adapter;
            DisplayFilter = QuickKeyCategoryIds.None;
            CategoryFilter = QuickKeyCategoryIds.None;
            AllFilterCategories = new List<QuickKeyCategoryIds>();
            AllDisplayFilters = new List<QuickKeyCategoryIds>
            {
                QuickKeyCategoryIds.None,
                QuickKeyCategoryIds.NonNativeCommands,
                QuickKeyCategoryIds.Recommended,
                QuickKeyCategoryIds.Unassigned
            };
            RecentlyUsedQuickKeys = new List<int>();
        }

        public QuickKeyCategoryIds DisplayFilter
        {
            get
            {
                return _displayFilter;
            }

            set
            {
                // Only a real change raises notifications, and FilterMask is raised with it
                // because it is computed from this value.
                if (_displayFilter != value)
                {
                    _displayFilter = value;
                    OnPropertyChanged("DisplayFilter");
                    OnPropertyChanged("FilterMask");
                }
            }
        }

        public QuickKeyCategoryIds CategoryFilter
        {
            get
            {
                return _categoryFilter;
            }

            set
            {
                if (_categoryFilter != value)
                {
                    _categoryFilter = value;
                    OnPropertyChanged("CategoryFilter");
                    OnPropertyChanged("FilterMask");
                }
            }
        }

        public List<QuickKeyCategoryIds> AllFilterCategories
        {
            get
            {
                return _allFilterCategories;
            }

            set
            {
                if (_allFilterCategories != value)
                {
                    _allFilterCategories = value;
                    OnPropertyChanged("AllFilterCategories");
                }
            }
        }


        /// <summary>
        /// Example: DisplayFilter Unassigned and CategoryFilter Favorites give a mask holding both
        /// bits, so a row must carry both to pass.
        /// </summary>
        public QuickKeyCategoryIds FilterMask => DisplayFilter | CategoryFilter;

        private List<int> RecentlyUsedQuickKeys { get; set; }

        /// <summary>
        /// The predicate reads DisplayFilter and CategoryFilter each time it runs, but uses the
        /// recently-used list captured here.
        /// </summary>
        public void Filter(ICollectionView regularGrid, ICollectionView searchResultGrid)
        {
            this.RecentlyUsedQuickKeys = _adapter.RecentlyUsedQuickKeys;
            regularGrid.Filter = FilterQuickKeys;
            searchResultGrid.Filter = FilterQuickKeys;
        }

        private bool FilterQuickKeys(object quickKeyViewModel)
        {
            bool match = false;
            // Items that are not QuickKeyViewModel are always hidden.
            if (quickKeyViewModel is QuickKeyViewModel quickKey)
            {
                match = MatchesFilterCriteria(quickKey, CategoryFilter, DisplayFilter, RecentlyUsedQuickKeys);
            }

            return match;
        }

        private bool MatchesFilterCriteria(QuickKeyViewModel quickKey, QuickKeyCategoryIds categoryFilter, QuickKeyCategoryIds displayFilter, List<int> recentlyUsedQuickKeys)
        {
            // The derived flags are written onto the row itself, so the category is saved first
            // and written back after the test; otherwise flags added in one pass would stay on the
            // row.
            QuickKeyCategoryIds originalCategory = quickKey.Category;
            QuickKeyCategoryIds filterMask = displayFilter | categoryFilter;
            SetTemporaryCategoryFlags(quickKey, recentlyUsedQuickKeys);
            // HasFlag is true only when every bit of the mask is also set on the category, so
            // combining two filters narrows the result rather than widening it.
            var quickKeyMatchesFilter = quickKey.Category.HasFlag(filterMask);
            quickKey.Category = originalCategory;
            return quickKeyMatchesFilter;
        }

        private void SetTemporaryCategoryFlags(QuickKeyViewModel quickKey, List<int> recentlyUsedQuickKeys)
        {
            if (quickKey.IsFavorite)
            {
                SetFlag(quickKey, QuickKeyCategoryIds.Favorites, true);
            }

            if (!quickKey.KeyCombination.HasAssignment)
            {
                SetFlag(quickKey, QuickKeyCategoryIds.Unassigned, true);
            }

            if (!quickKey.IsNative && !quickKey.IsNativeProtected)
            {
                SetFlag(quickKey, QuickKeyCategoryIds.NonNativeCommands, true);
            }

            // RecentlyUsedIndex is set here and, unlike Category, is not restored afterwards. A
            // command at position 2 of the list gets index 2, and one not found gets
            // DefaultRecentlyUsedIndex. A null list leaves the index as it was.
            if (recentlyUsedQuickKeys != null)
            {
                var index = recentlyUsedQuickKeys.IndexOf(quickKey.CommandId);
                if (index >= 0)
                {
                    SetFlag(quickKey, QuickKeyCategoryIds.RecentlyUsed, true);
                }
                quickKey.RecentlyUsedIndex = (index < 0) ? QuickKeyViewModel.DefaultRecentlyUsedIndex : index;
            }
        }

        /// <summary>
        /// Sets the given bits with OR or clears them with AND-NOT, leaving the other bits of
        /// Category as they were.
        /// </summary>
        private void SetFlag(QuickKeyViewModel quickKey, QuickKeyCategoryIds flag, bool setBit)
        {
            if (setBit)
            {
                quickKey.Category |= flag;
            }
            else
            {
                quickKey.Category &= ~flag;
            }
        }
    }
}
