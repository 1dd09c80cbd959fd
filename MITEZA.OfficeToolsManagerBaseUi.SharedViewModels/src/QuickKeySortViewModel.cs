/*
 * Tracks the sort column and direction for quick key lists and applies them to WPF collection
 * views as sort descriptions. Sort toggles the direction when the same column is chosen again and
 * starts ascending for a new one. It applies the same order to the main view and the search
 * results view, then records the choice. The recently-used mode sorts the main view by usage index
 * only.
 */
using MITEZA.OfficeUi;
using System.ComponentModel;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class QuickKeySortViewModel : BaseViewModel
    {
        private bool _sortAscending;
        private string _lastSortedByProperty;

        public QuickKeySortViewModel()
        {
            this.SortAscending = true;
            this.LastSortedByProperty = null;
        }
        public bool SortAscending
        {
            get { return _sortAscending; }
            set
            {
                if (_sortAscending != value)
                {
                    _sortAscending = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// These paths are resolved against the items in the views, so they must match property
        /// names on those items.
        /// </summary>
        public string CommandNameSortPropertyPath
        {
            get { return "Caption"; }
        }
        public string KeyCombinationSortPropertyPath
        {
            get { return "KeyCombination.FormattedKeyMask"; }
        }
        public string CategorySortPropertyPath
        {
            get { return "CategoryCaption"; }
        }
        public string RecentlyUsedPropertyPath
        {
            get { return "RecentlyUsedIndex"; }
        }

        public string LastSortedByProperty
        {
            get { return _lastSortedByProperty; }
            set
            {
                if (_lastSortedByProperty != value)
                {
                    _lastSortedByProperty = value;
                    OnPropertyChanged();
                }
            }
        }

        public void SetDefaultSortDisplayOnload()
        {
            SortAscending = true;
            LastSortedByProperty = CommandNameSortPropertyPath;
        }

        public void Sort(string propertyName, ICollectionView quickKeyView, ICollectionView searchResultsView, bool isRecentlyUsed)
        {
            // Example: after sorting Caption ascending, choosing Caption again gives descending,
            // while choosing CategoryCaption gives ascending.
            var direction = (propertyName == LastSortedByProperty ?
                InverseSortDirection(SortAscending) :
                ListSortDirection.Ascending);

            SortDataView(quickKeyView, propertyName, direction, isRecentlyUsed);
            // The search results view never uses the recently-used order. The chosen column is
            // still recorded when the main view was sorted by recent use.
            SortDataView(searchResultsView, propertyName, direction, false);

            SortAscending = (direction == ListSortDirection.Ascending);
            LastSortedByProperty = propertyName;
        }

        public void SortByRecentlyUsed(ICollectionView dataView)
        {
            // Leaves SortAscending and LastSortedByProperty untouched, so the next Sort still
            // toggles against the previously recorded column.
            SortDataView(dataView, null, ListSortDirection.Ascending, true);
        }

        private void SortDataView(ICollectionView dataView, string propertyName, ListSortDirection direction, bool isRecentlyUsed)
        {
            // A null view is skipped, and existing descriptions are cleared first so successive
            // sorts do not stack.
            if (dataView != null)
            {
                dataView.SortDescriptions.Clear();
                if (!isRecentlyUsed)
                {
                    //Special case for command name
                    if (propertyName == CommandNameSortPropertyPath)
                    {
                        dataView.SortDescriptions.Add(new SortDescription(propertyName, direction));
                    }
                    else //all other columns
                    {
                        // The caption serves as an ascending tie-breaker, so keys in one category
                        // list A to Z by caption whichever way the category runs.
                        dataView.SortDescriptions.Add(new SortDescription(propertyName, direction));
                        dataView.SortDescriptions.Add(new SortDescription(CommandNameSortPropertyPath, ListSortDirection.Ascending));
                    }
                }
                else//recently used
                {
                    dataView.SortDescriptions.Add(new SortDescription(RecentlyUsedPropertyPath, ListSortDirection.Ascending));
                }
            }
        }

        /// <summary>
        /// Returns the opposite of the direction the flag describes.
        /// </summary>
        private ListSortDirection InverseSortDirection(bool sortAscending)
        {
            ListSortDirection result = ListSortDirection.Descending;
            if (!sortAscending)
            {
                result = ListSortDirection.Ascending;
            }
            return result;
        }
    }
}
