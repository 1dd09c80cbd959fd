/*
 * Searches the displayed quick keys by term and pressed key and keeps an observable result list
 * for binding. The search itself is delegated: the displayed items and the excluded keys are
 * serialized to JSON and passed with the term and the last key code to the adapter. The JSON it
 * returns is parsed and mapped back by command id onto the existing view model instances, which
 * then replace the result collection. HasSearchResults is re-raised on every collection change
 * through a handler attached in the constructor and detached in Dispose.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.OfficeUi;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using MITEZA.OfficeToolsManagerBaseUi.Behaviors;
using static MITEZA.OfficeToolsManagerBaseUi.Behaviors.KeyTranslationBehavior;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class QuickKeySearchViewModel : BaseViewModel, IDisposable
    {
        private string _searchTerm;
        private Keys _lastSearchedKey;
        private bool _isSpecialKey;
        private bool _isInvalidKey;

        public QuickKeySearchViewModel(TextOverrideBehavior textOverride, HashSet<Keys> invalidKeys = null) : base()
        {
            this.SearchResults = new ObservableCollection<QuickKeyViewModel>();
            // Delete, Backspace and Space start out excluded from every search; subclasses can
            // replace the set through the protected setter.
            this.ExcludedKeysFromSearch = new HashSet<Keys>
            {
                Keys.Delete,
                Keys.Back,
                Keys.Space
            };
            // A null set becomes empty. Nothing in this class reads InvalidKeys, TextOverride,
            // IsSpecialKey or IsInvalidKey; they are held for binding and for callers.
            this.InvalidKeys = (invalidKeys == null) ? new HashSet<Keys>() : invalidKeys;
            this.TextOverride = textOverride;
            this.SearchResults.CollectionChanged += SearchResults_CollectionChanged;
        }

        public ObservableCollection<QuickKeyViewModel> SearchResults { get; private set; }
        public bool HasSearchResults
        {
            get
            {
                bool hasAnySearchResults = false;
                if (this.SearchResults != null)
                {
                    hasAnySearchResults = this.SearchResults.Count > 0;
                }
                return hasAnySearchResults;
            }
        }

        public string SearchTerm 
        {
            get { return _searchTerm; }
            set 
            {
                if (_searchTerm != value)
                {
                    _searchTerm = value;
                    OnPropertyChanged();
                    // HasSearchTerm is computed from the term, so it is raised with it; an empty
                    // string counts as no term.
                    OnPropertyChanged("HasSearchTerm");
                }
            }
        }
        public bool HasSearchTerm
        {
            get
            {
                bool hasSearchTerm = false;
                if (this.SearchTerm != null)
                {
                    hasSearchTerm = this.SearchTerm.Length > 0;
                }
                return hasSearchTerm;
            }
        }
        public Keys LastSearchedKey 
        {
            get { return _lastSearchedKey; } 
            set
            {
                if (_lastSearchedKey != value)
                {
                    _lastSearchedKey = value;
                    OnPropertyChanged();
                }
            }
        }

        public HashSet<Keys> ExcludedKeysFromSearch { get; protected set; }
        public bool IsSpecialKey
        {
            get { return _isSpecialKey; }
            set
            {
                if (_isSpecialKey != value)
                {
                    _isSpecialKey = value;
                    OnPropertyChanged();
                }
            }
        }

        public HashSet<Keys> InvalidKeys { get; protected set; }
        public TextOverrideBehavior TextOverride { get; protected set; }
        public bool IsInvalidKey 
        {
            get { return _isInvalidKey; }
            set
            {
                if(_isInvalidKey != value)
                {
                    _isInvalidKey = value;
                    OnPropertyChanged();
                }
            }
        }

        public void SearchQuickKeysAndUpdateResults
            (ICollectionView currentlyDisplayedQuickKeys,
            IOfficeToolsManagerAdapter adapter,
            Dictionary<int, QuickKeyViewModel> idToQuickKeyLookup)
        {
            // A null term skips the search and leaves the old results in place, while an empty
            // string still runs a search.
            if(this.SearchTerm != null)
            {
                var searchResults = SearchQuickKeys(currentlyDisplayedQuickKeys, adapter, idToQuickKeyLookup);
                UpdateSearchResultsCollection(searchResults);
            }
        }

        private List<QuickKeyViewModel> SearchQuickKeys
            (ICollectionView currentlyDisplayedQuickKeys,
            IOfficeToolsManagerAdapter adapter,
            Dictionary<int, QuickKeyViewModel> idToQuickKeyLookup)
        {
            List<QuickKeyViewModel> allMatchingQuickKeys;

            // The adapter receives JSON text rather than objects, and the key is sent as its
            // integer code, e.g. Keys.A as 65.
            var currentlyDisplayedQuickKeysAsJson = JsonUtilities.ToJson(currentlyDisplayedQuickKeys, indent: true, camelCasingNames: false);
            // The parsed results are fresh, partly filled view models and are used only for their
            // command ids.
            allMatchingQuickKeys = JsonUtilities.ParseJson<List<QuickKeyViewModel>>(
                adapter.SearchQuickKeys(
                    currentlyDisplayedQuickKeysAsJson,
                    this.SearchTerm,
                    (int)this.LastSearchedKey,
                    JsonUtilities.ToJson(this.ExcludedKeysFromSearch, indent: true, camelCasingNames: false)));

            return GetQuickKeysWithMatchingIds(allMatchingQuickKeys, idToQuickKeyLookup);
        }

        private List<QuickKeyViewModel> GetQuickKeysWithMatchingIds(
            List<QuickKeyViewModel> allMatchingQuickKeys,
            Dictionary<int, QuickKeyViewModel> idToQuickKeyLookup)
        {
            // Keeps the adapter's result order. A returned id missing from the lookup throws
            // KeyNotFoundException, and a null parsed list throws on enumeration.
            var searchResults = new List<QuickKeyViewModel>();
            foreach (var matchingKey in allMatchingQuickKeys)
            {
                //This matchingKey will already have a CommandName, CommandId, Key and ModifierKeys, but the
                //remaining properties will still be blank. So we need to take the CommandId and find the QuickKeyVM in
                //our currently-displayed quickkeys which matches.
                QuickKeyViewModel currentlyDisplayedQuickKeyThatMatches = idToQuickKeyLookup[matchingKey.CommandId];
                searchResults.Add(currentlyDisplayedQuickKeyThatMatches);
            }
            return searchResults;
        }

        private void UpdateSearchResultsCollection(List<QuickKeyViewModel> allResults)
        {
            // Clear raises one reset and each Add raises its own change, so HasSearchResults is
            // re-raised once per step.
            this.SearchResults.Clear();

            foreach (var currentlyDisplayedQuickKeyThatMatches in allResults)
            {
                this.SearchResults.Add(currentlyDisplayedQuickKeyThatMatches);
            }
        }

        private void SearchResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("HasSearchResults");
        }

        /// <summary>
        /// Detaches the constructor's handler; the result items themselves are not disposed.
        /// </summary>
        public void Dispose()
        {
            if (this.SearchResults != null)
            {
                this.SearchResults.CollectionChanged -= SearchResults_CollectionChanged;
            }
        }
    }
}
