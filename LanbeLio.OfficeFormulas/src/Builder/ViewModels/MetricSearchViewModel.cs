using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using LanbeLio.OfficeFormulas.Builder.Events;
using LanbeLio.OfficeFormulas.MetricLookup;
using FENDALIO.UsageTracking;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	/// <summary>
	/// This view model backs a metric search, providing auto complete suggestions and a full search dialog.
	/// It's the simplified or "flattened" representation of a metric search that can be easily
	/// used by WPF for data binding.
	/// </summary>
	public class MetricSearchViewModel : NotificationObject, IMetricSearchViewModel
	{
		private DelegateCommand _searchCommand;
		private DelegateCommand<Action> _updateAutoCompleteSuggestionsCommand;
		private DelegateCommand _doSelectAutoCompleteItemCommand;
		private string _searchText;
		private MetricSearchItem _selectedAutoCompleteItem;
		private List<MetricSearchItem> _autoCompleteSuggestions;
		private string _searchTextForPopulatedAutoCompleteSuggestions;
		private Dictionary<string, List<MetricSearchItem>> _autoCompleteSuggestionsCache;
		/// <summary>
		/// Id of the newest background task whose result may be shown; -1 means none, and a
		/// continuation whose id differs is treated as stale and ignored.
		/// </summary>
		private int _mostRecentAutoCompleteSearchId = -1;

		private IMetricSearchService _searchService;
		/// <summary>
		/// Initializes a new instance of the <see cref="MetricSearchViewModel"/> class.
		/// </summary>
		public MetricSearchViewModel()
		{
			_searchService = ServiceLocator.Current.GetInstance<IMetricSearchService>();
			_autoCompleteSuggestionsCache = new Dictionary<string, List<MetricSearchItem>>();
		}

		/// <summary>
		/// Gets or sets the search text.
		/// </summary>
		public string SearchText
		{
			get { return _searchText; }
			set
			{
				if (_searchText != value)
				{
					_searchText = value;
					RaisePropertyChanged(() => SearchText);

					// Clearing the text empties the cache as well as the shown list, so later
					// searches hit the service again.
					if (string.IsNullOrEmpty(_searchText))
					{
						ClearAutocompleteSuggestions();
					}

					// The command is only created on first access of DoSearchCommand, so there may
					// be nothing to notify yet.
					if (_searchCommand != null)
					{
						_searchCommand.RaiseCanExecuteChanged();
					}
				}
			}
		}

		/// <summary>
		/// Gets the auto complete suggestions.
		/// </summary>
		public List<MetricSearchItem> AutoCompleteSuggestions
		{
			get { return _autoCompleteSuggestions; }
		}

		/// <summary>
		/// Gets or sets the selected auto complete item.
		/// </summary>
		public MetricSearchItem SelectedAutoCompleteItem
		{
			get { return _selectedAutoCompleteItem; }
			set
			{
				if (_selectedAutoCompleteItem != value)
				{
					_selectedAutoCompleteItem = value;
					RaisePropertyChanged(() => SelectedAutoCompleteItem);
				}
			}
		}

		/// <summary>
		/// Gets the do search command.
		/// </summary>
		public ICommand DoSearchCommand
		{
			get
			{
				if (_searchCommand == null)
				{
					_searchCommand = new DelegateCommand(() => DoSearch(),
														 () => !string.IsNullOrWhiteSpace(SearchText));
				}

				return _searchCommand;
			}
		}

		public ICommand UpdateAutoCompleteSuggestionsCommand
		{
			get
			{
				if (_updateAutoCompleteSuggestionsCommand == null)
				{
					_updateAutoCompleteSuggestionsCommand = new DelegateCommand<Action>(
						a => UpdateAutoCompleteSuggestions(a),
						a => !string.IsNullOrWhiteSpace(SearchText));
				}

				return _updateAutoCompleteSuggestionsCommand;
			}
		}

		public ICommand DoSelectAutoCompleteItemCommand
		{
			get
			{
				if (_doSelectAutoCompleteItemCommand == null)
				{
					_doSelectAutoCompleteItemCommand = new DelegateCommand(() =>
																			   {
																				   ServiceLocator.Current.GetInstance
																					   <IEventAggregator>().GetEvent
																					   <SelectSearchMetricItemEvent>().
																					   Publish(SelectedAutoCompleteItem);
																				   ClearAutocompleteSuggestions();
																			   },
																		   () => SelectedAutoCompleteItem != null);
				}

				return _doSelectAutoCompleteItemCommand;
			}
		}
		/// <summary>
		/// Does the search.
		/// </summary>
		private void DoSearch()
		{
			var metricLookupPopup = new MetricLookupView(SearchText);
			if (metricLookupPopup.ShowOfficeDialog(0, -175) != DialogResult.Cancel)
			{
				ServiceLocator.Current.GetInstance<IEventAggregator>().
					GetEvent<SelectSearchMetricItemEvent>().
					Publish(metricLookupPopup.SelectedResult);
			}
		}

		/// <summary>
		/// Populates the auto complete suggestions.
		/// </summary>
		/// <param name="onSuggestionsRetrieved">Indicates that work should start to retrieve the auto complete suggestions.</param>
		private void UpdateAutoCompleteSuggestions(Action onSuggestionsRetrieved)
		{
			var originalSearchString = SearchText;
			// Resetting to -1 makes the continuations of any search still running fail the id
			// check, so their results are never shown.
			_mostRecentAutoCompleteSearchId = -1;

			// If suggestions for the search text are already populated then just return/do nothing.
			if (originalSearchString == _searchTextForPopulatedAutoCompleteSuggestions)
			{
				return;
			}

			List<MetricSearchItem> suggestions = null;

			// A cached null means a request for this text is still running; since its result is no
			// longer shown, a new request is started below.
			if (_autoCompleteSuggestionsCache.TryGetValue(originalSearchString, out suggestions) && suggestions != null)
			{
				// This *is thread safe* because it only looks at stuff already in-memory (no backend calls)
				if (suggestions != null)
				{
					// Only the first item is checked; the list is taken to be populated either
					// completely or not at all.
					if (suggestions.Any() && !suggestions.First().IsParentPopulated)
					{
						var prepopChildrenTask = Task.Factory.StartNew(() => _searchService.PrePopulateParents(suggestions));

						_mostRecentAutoCompleteSearchId = prepopChildrenTask.Id;
						prepopChildrenTask.LogErrors().ContinueWith(t =>
															   {
																   if (_mostRecentAutoCompleteSearchId == t.Id)
																   {
																	   SetAutocompleteSuggestions(originalSearchString, suggestions);
																	   onSuggestionsRetrieved();
																   }
															   }, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
					}
					else
					{
						SetAutocompleteSuggestions(originalSearchString, suggestions);
						onSuggestionsRetrieved();
					}
				}

				return;
			}

			suggestions = null;
			// The null placeholder marks a request for this text as still running.
			_autoCompleteSuggestionsCache[originalSearchString] = null; // Mark the cache as pending for this string

			// This *is not thread safe* because it does backend calls - so run it on another thread
			var task = Task.Factory.StartNew(() =>
			{
				// The service is asked for up to 15 results, which are then ordered by SortOrder.
				suggestions = _searchService.GetSearchResultsLiteral(originalSearchString, 15, true, true)
											.OrderBy(msi => msi.SortOrder)
											.ToList();
			});

			_mostRecentAutoCompleteSearchId = task.Id;

			// FromCurrentSynchronizationContext throws when no context is set, so a default one is
			// installed to let the continuations below be scheduled.
			if (SynchronizationContext.Current == null)
			{
				// Set the current sync context, easier than QueueAsynct with a continuation.
				SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
			}

			task.LogErrors().ContinueWith(t =>
											 {
												 // The results aren't nullable, so all searches with no results produce an empty list.
												 // Because of that, we can treat a null list as an error and make sure to handle downstream appropriately.
												 // Only natural outcome of that (so we know it's not an error) is to cache it.
												 if (suggestions == null)
												 {
													 // When the service call fails the result stays null;
													 // caching an empty list instead keeps a later lookup
													 // from treating the entry as still pending.
													 suggestions = new List<MetricSearchItem>();
												 }

												 _autoCompleteSuggestionsCache[originalSearchString] = suggestions;

												 if (t.Id == _mostRecentAutoCompleteSearchId)
												 {
													 // A result equal, by reference and item by item, to
													 // the list on screen is not shown again, and the
													 // callback is not invoked.
													 if (AutoCompleteSuggestions == null || !IsEqual(suggestions, AutoCompleteSuggestions))
													 {
														 var prepopChildrenTask = Task.Factory.StartNew(() => _searchService.PrePopulateParents(suggestions));

														 // The parent prepopulation takes over as the newest
														 // task, so a newer keystroke arriving meanwhile
														 // makes this result stale too.
														 _mostRecentAutoCompleteSearchId = prepopChildrenTask.Id;
														 prepopChildrenTask.LogErrors().ContinueWith(t2 =>
																									{
																										if (
																											_mostRecentAutoCompleteSearchId ==
																											t2.Id)
																										{
																											SetAutocompleteSuggestions(
																												originalSearchString,
																												suggestions);
																											onSuggestionsRetrieved();
																										}
																									}, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

													 }
												 }
												 // else Stale search.  Throw this away.
											 }, CancellationToken.None, TaskContinuationOptions.NotOnFaulted, TaskScheduler.FromCurrentSynchronizationContext()).LogErrors();
		}

		/// <summary>
		/// Sets the autocomplete suggestions.  Broken out into its own function so we can mark the search text as the textboxes current data (helps
		/// avoid obo races).
		/// </summary>
		/// <param name="searchedText">The text being searched from.</param>
		/// <param name="suggestions">The suggestions.</param>
		private void SetAutocompleteSuggestions(string searchedText, List<MetricSearchItem> suggestions)
		{
			// The stored search text lets a repeat call with the same text return at once without
			// any work.
			_searchTextForPopulatedAutoCompleteSuggestions = searchedText;
			_autoCompleteSuggestions = suggestions;
			RaisePropertyChanged(() => AutoCompleteSuggestions);
		}

		/// <summary>
		/// Clears the autocomplete suggestions.
		/// </summary>
		private void ClearAutocompleteSuggestions()
		{
			_autoCompleteSuggestionsCache.Clear();
			SetAutocompleteSuggestions(string.Empty, null);
		}

		/// <summary>
		/// Determines whether the lists are equal.
		/// </summary>
		/// <param name="x">The first list.</param>
		/// <param name="y">The second list.</param>
		/// <returns></returns>
		private bool IsEqual(List<MetricSearchItem> x, List<MetricSearchItem> y)
		{
			// Items are compared by reference in order, so lists with the same metrics in a
			// different order count as different.
			if (x.Count != y.Count)
			{
				return false;
			}

			for (int i = 0; i < x.Count; i++)
			{
				if (x[i] != y[i])
				{
					return false;
				}
			}

			return true;
		}
	}
}
