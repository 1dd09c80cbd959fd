/*
 * View model for the data item lookup dialog. It resolves an IMetricSearchService from the service
 * locator and runs a literal search on the search text. It exposes the results sorted by SortOrder
 * along with the chosen item, and asks the owning dialog to close through RequestClose with OK or
 * Cancel. Each search runs on a background task and publishes back on the synchronization context
 * captured when the search started. Search is enabled only for non-blank text with no search
 * running, and OK only when an item is selected.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FENDALIO.UsageTracking;
using LanbeLio.OfficeFormula.UI.Windows;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LanbeLio.OfficeFormulas.MetricLookup
{
    public class MetricLookupViewModel : NotificationObject, IDialogCloser
    {
        public event Action<DialogResult> RequestClose;
        private DelegateCommand _doSearchCommand;
        private DelegateCommand _okCommand;
        private DelegateCommand _cancelCommand;
        private string _searchText;
        private List<MetricSearchItem> _searchResults;
        private MetricSearchItem _selectedResult;
        private bool _isSearching;
        private IMetricSearchService _searchService;

        public MetricLookupViewModel()
            : this(null)
        {
        }

        public MetricLookupViewModel(string searchText)
        {
            // If the service is still initializing, IsNotInitialized is announced again on the
            // constructor's synchronization context when initialization ends. If it has already
            // completed, no continuation is attached.
            _searchService = ServiceLocator.Current.GetInstance<IMetricSearchService>();
            if (!_searchService.InitializationTask.IsCompleted)
            {
                _searchService.InitializationTask.ContinueWith(t =>
                {
                    RaisePropertyChanged(() => IsNotInitialized);
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            if (!string.IsNullOrEmpty(searchText))
            {
                SearchText = searchText;
                // A non-empty initial text starts a search immediately, during construction.
                DoSearchCommand.Execute(null);
            }
        }

        public bool IsNotInitialized
        {
            get { return !_searchService.InitializationTask.IsCompleted; }
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                if (_searchText != value)
                {
                    _searchText = value;
                    RaisePropertyChanged(() => SearchText);
                    // The command is created lazily, so the null check avoids creating it here.
                    // Once it exists it must re-query CanExecute, because its predicate reads
                    // SearchText.
                    if (_doSearchCommand != null)
                        _doSearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsSearching
        {
            get { return _isSearching; }
            set
            {
                // This setter raises a change on every assignment, even when the value is
                // unchanged.
                _isSearching = value;
                RaisePropertyChanged(() => IsSearching);
            }
        }

        public ICommand DoSearchCommand
        {
            get
            {
                if (_doSearchCommand == null)
                {
                    _doSearchCommand = new DelegateCommand(() =>
                    {
                        OnDoSearch();
                    },
                    () => !IsSearching && !string.IsNullOrWhiteSpace(SearchText));
                }
                return _doSearchCommand;
            }
        }

        public ICommand OkCommand
        {
            get
            {

                if (_okCommand == null)
                {
                    _okCommand = new DelegateCommand(() =>
                    {
                        RequestClose(DialogResult.OK);
                    },
                    () => SelectedResult != null);
                }
                return _okCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new DelegateCommand(() =>
                    {
                        // The selection is cleared before closing, so SelectedResult reads null
                        // after a cancelled dialog.
                        SelectedResult = null;
                        RequestClose(DialogResult.Cancel);
                    });
                }
                return _cancelCommand;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public List<MetricSearchItem> SearchResults
        {
            get
            {
                return _searchResults;
            }
            private set
            {
                if (_searchResults != value)
                {
                    _searchResults = value;
                    RaisePropertyChanged(() => SearchResults);
                }
            }
        }

        public MetricSearchItem SelectedResult
        {
            get
            {
                return _selectedResult;
            }
            set
            {
                if (_selectedResult != value)
                {
                    _selectedResult = value;
                    RaisePropertyChanged(() => SelectedResult);
                    if (_okCommand != null)
                        _okCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private void OnDoSearch()
        {
            // The flag is set on the calling thread before the task is queued.
            IsSearching = true;
            List<MetricSearchItem> results = null;
            Task.Factory.StartNew(
                () =>
                {
                    // SearchText is read when the task runs, not when the command fired, so an
                    // edit made in between is what gets searched.
                    var tempSearchText = SearchText;
                    results = _searchService.GetSearchResultsLiteral(tempSearchText, 500, true, true);
                    _searchService.PrePopulateParents(results);
                }).LogErrors()
                .ContinueWith(t =>
                {
                    // Runs on the UI thread; results are only taken if the search did not fault
                    // and are ordered by SortOrder. IsSearching is cleared in either case.
                    if (!t.IsFaulted)
                        SearchResults = results.OrderBy(msi => msi.SortOrder).ToList();
                    IsSearching = false;
                },
                default(System.Threading.CancellationToken),
                TaskContinuationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext()).LogErrors();            
        }
    }
}
