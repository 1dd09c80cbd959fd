/*
 * QuickKeySearch filters QuickKey lists by text or by a pressed key, finds the binding for a given
 * key mask, and proposes unbound modifier combinations. Search takes one of three paths. An
 * invalid key that is not excluded gives an empty result. A one-character term or a special key
 * matches on the combination's main key. Anything else is a case-insensitive substring search over
 * caption, category caption and description. SearchAvailableCombinations turns each candidate key
 * into five modifier patterns, skips patterns already bound or reserved, and can stop at a result
 * limit. The modifier and invalid key sets come from the constructor, with null replaced by an
 * empty set.
 */
using FENDALIO.Settings;
using FENDALIO.PlatformInvoke;
using MITEZA.Settings;
using QuickKeySettings = MITEZA.Settings.QuickKeySettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MITEZA.OfficeToolsManagerApi
{
    internal class QuickKeySearch
    {
        /// <summary>
        /// Compared against the generated KeyMask strings, so "CA-Delete" is what the CA pattern
        /// produces for Keys.Delete.
        /// </summary>
        private static List<string> ReservedWindowsKeys = new List<string>() { "CA-Delete" };
        /// <summary>
        /// Pressing one of these sends Search to key matching even when the search text is longer
        /// than one character.
        /// </summary>
        private static HashSet<Keys> SpecialKeys = new HashSet<Keys>() { Keys.F1, Keys.F2, Keys.F3, Keys.F4, Keys.F5, Keys.F6, Keys.F7, Keys.F8, Keys.F9, Keys.F10, Keys.F11, Keys.F12, 
                                                                                            Keys.Back, Keys.Insert, Keys.Delete,
                                                                                            Keys.Home, Keys.End, Keys.Prior, Keys.Next,
                                                                                            Keys.Left, Keys.Right, Keys.Up, Keys.Down };
        HashSet<Keys> _modifierKeys;
        HashSet<Keys> _invalidKeys;

        public QuickKeySearch(HashSet<Keys> modifierKeys, HashSet<Keys> invalidKeys)
        {
            _modifierKeys = modifierKeys != null ? modifierKeys : new HashSet<Keys>();
            _invalidKeys = invalidKeys != null ? invalidKeys : new HashSet<Keys>();
        }
        //candidates keys to search over
        //search term -> whatever key value the user has entered in the search box
        //virtual key pressed by user 
        //excluded keys not allowed for search
        public List<QuickKey> Search(List<QuickKey> quickKeysToSearch, string searchTerm, Keys virtualKey = Keys.None, HashSet<Keys> excludedKeys = null)
        {
            List<QuickKey> searchResultsQuickKeys;
            
            // An excluded key lifts the invalid-key block and lets the search continue down the
            // other branches.
            if (IsInvalidKey(virtualKey) && !IsExcludedKey(excludedKeys, virtualKey))
            {
                searchResultsQuickKeys = new List<QuickKey>();
            }
            else if (searchTerm.Length == 1 || IsSpecialKey(virtualKey) && !IsExcludedKey(excludedKeys, virtualKey))
            {
                // For a one-character term the key comes from GetTrueSearchKey; for a special key
                // it is the pressed key itself.
                Keys trueSearchKey = GetTrueSearchKey(searchTerm, virtualKey);
                searchResultsQuickKeys = SearchKeyCombination(quickKeysToSearch, trueSearchKey);
            }
            else
            {
                // Calls the private two-argument overload, because C# prefers the candidate that
                // needs no default arguments, so this does not recurse into the public method.
                searchResultsQuickKeys = Search(quickKeysToSearch, searchTerm);
            }

            return searchResultsQuickKeys;
        }

        private Keys GetTrueSearchKey(string searchTerm, Keys virtualKey)
        {
            Keys trueSearchKey = virtualKey;

            if (searchTerm.Length == 1)
            {
                // After Back or Delete the pressed key is the deletion key, not the text left in
                // the box, so the remaining character is converted with the current layout
                // instead; otherwise typing "k" uses the pressed key directly.
                if (virtualKey == Keys.Back || virtualKey == Keys.Delete)
                {
                    // This allows the search to be independent from the applied keyboard layout
                    trueSearchKey = User32.ConvertCharToLocalizedVirtualKey(searchTerm[0]);
                }
            }
            return trueSearchKey;
        }

        private bool IsReservedKey(string ResKey)
        {
            return ReservedWindowsKeys.Contains(ResKey);
        }
        private bool IsSpecialKey(Keys virtualKey)
        {
            return virtualKey != Keys.None && SpecialKeys.Contains(virtualKey);
        }

        private bool IsExcludedKey(HashSet<Keys> excludedKeys, Keys virtualKey)
        {
            bool isExcluded = false;
            if (excludedKeys != null && excludedKeys.Contains(virtualKey))
            {
                isExcluded = true;
            }

            return isExcluded;
        }

        private bool IsInvalidKey(Keys virtualKey)
        {
           return _invalidKeys != null && _invalidKeys.Contains(virtualKey);
        }

        private bool IsModifierKey(Keys virtualKey)
        {
            return _modifierKeys != null && _modifierKeys.Contains(virtualKey);
        }

        /// <summary>
        /// Matching is case-insensitive through ToLower on both sides; Caption, CategoryCaption and
        /// Description must be non-null or ToLower throws.
        /// </summary>
        private List<QuickKey> Search(List<QuickKey> quickKeysToSearch, string searchTerm)
        {
            List<QuickKey> quickKeysToDisplay = new List<QuickKey>();

            string lowerSearchTerm = searchTerm.ToLower();
            foreach (QuickKey qk in quickKeysToSearch)
            {
                string name = qk.Caption.ToLower();
                string category = qk.CategoryCaption.ToLower();
                string description = qk.Description.ToLower();
                if (name.Contains(lowerSearchTerm) || category.Contains(lowerSearchTerm) || description.Contains(lowerSearchTerm))
                {
                    quickKeysToDisplay.Add(qk);
                }
            }

            return quickKeysToDisplay;
        }

        /// <summary>
        /// Only the main key is compared, not the modifiers: pressing K returns every bound
        /// combination on K, such as C-K and CS-K. Combinations without an assignment are skipped.
        /// </summary>
        public List<QuickKey> SearchKeyCombination(List<QuickKey> quickKeysToSearch, Keys virtualKey)
        {
            List<QuickKey> quickKeysToDisplay = new List<QuickKey>();

            foreach (QuickKey qk in quickKeysToSearch)
            {
                if (qk.KeyCombination.HasAssignment && qk.KeyCombination.Key == virtualKey)
                {
                    quickKeysToDisplay.Add(qk);
                }
            }

            return quickKeysToDisplay;
        }

        /// <summary>
        /// Returns the first binding whose combination equals the parsed mask; when none matches,
        /// it returns a placeholder with CommandId -1, the same unbound marker
        /// SearchAvailableCombinations uses.
        /// </summary>
        public QuickKey GetCurrentAssignment(List<QuickKey> quickkeysToSearch, string keyMask)
        {
            QuickKeySettings.KeyCombination currentKeyCombination = new QuickKeySettings.KeyCombination(keyMask);
            foreach (QuickKey qk in quickkeysToSearch)
            {
                if (currentKeyCombination.Equals(qk.KeyCombination))
                {
                    return qk;
                }
            }
            return new QuickKey() { KeyCombination = currentKeyCombination, CommandId = -1 };
        }

        /// <summary>
        /// Characters become virtual keys for the current keyboard layout; assigned combinations
        /// are left out, and maxResults caps the list.
        /// </summary>
        public List<QuickKey> GetRecommendedKeysCombinations(List<QuickKey> quickKeysToFilterAgainst, IEnumerable<char> candidateCharacters, int maxResults)
        {
            HashSet<Keys> candidateKeys = GetCandidateVirtualKeys(candidateCharacters);
            return SearchAvailableCombinations(quickKeysToFilterAgainst, candidateKeys, false, maxResults);
        }

        /// <summary>
        /// Note that RemoveAll changes the caller's list. Duplicate masks left after filtering keep
        /// the first binding.
        /// </summary>
        public List<QuickKey> SearchAvailableCombinations(List<QuickKey> quickKeysToFilterAgainst, HashSet<Keys> candidateKeys, bool includeAssigned, int maxResults = -1)
        {
            // Remove keydefs without key combinations and without a candidate key
            quickKeysToFilterAgainst.RemoveAll(key => !key.KeyCombination.HasAssignment || !candidateKeys.Contains(key.KeyCombination.Key));

            // Build a dictionary for easy identification of keydefs matching a KeyMask (for efficiency)
            Dictionary<string, QuickKey> assignedKeyDefsDictionary = quickKeysToFilterAgainst.GroupBy(key => key.KeyCombination.KeyMask).ToDictionary(group => group.Key, group => group.First());

            // Generate combinations, removing reserved ones or ones assigned at keydefs dictionary
            List<QuickKey> availableKeyDefs = new List<QuickKey>();

            // HashSet enumeration order is not specified, so when maxResults cuts the list short,
            // which keys contribute depends on that order.
            foreach (Keys candidateKey in candidateKeys)
            {
                // Modifier and invalid keys cannot be the main key of a combination, so they
                // produce no patterns.
                if (IsInvalidKey(candidateKey) || IsModifierKey(candidateKey))
                {
                    continue;
                }

                List<QuickKeySettings.KeyCombination> candidateCombinations = new List<QuickKeySettings.KeyCombination>();

                // Patterns are tried in the order C, CS, CA, CAS, AS; candidate K yields "C-K",
                // "CS-K", "CA-K", "CAS-K", "AS-K", using the Keys enum name.
                candidateCombinations.Add(new QuickKeySettings.KeyCombination(string.Format("C-{0}", candidateKey)));
                candidateCombinations.Add(new QuickKeySettings.KeyCombination(string.Format("CS-{0}", candidateKey)));
                candidateCombinations.Add(new QuickKeySettings.KeyCombination(string.Format("CA-{0}", candidateKey)));
                candidateCombinations.Add(new QuickKeySettings.KeyCombination(string.Format("CAS-{0}", candidateKey)));
                candidateCombinations.Add(new QuickKeySettings.KeyCombination(string.Format("AS-{0}", candidateKey)));

                foreach (var kc in candidateCombinations)
                {
                    QuickKey keyDef;

                    // The dictionary holds only the bindings on candidate keys, keyed by their
                    // mask, so one lookup tells whether the pattern is already taken.
                    if (assignedKeyDefsDictionary.TryGetValue(kc.KeyMask, out keyDef))
                    {
                        if (!includeAssigned)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // If not asigned, creates a new keydef without name or other properties
                        keyDef = new QuickKey() { KeyCombination = kc, CommandId = -1 };
                    }

                    // Add to available list or remove if it is reserved
                    if (IsReservedKey(kc.KeyMask))
                    {
                        // A reserved mask is never added; for a new placeholder nothing in the
                        // list matches, so Remove changes nothing.
                        availableKeyDefs.Remove(keyDef);
                    }
                    else
                    {
                        availableKeyDefs.Add(keyDef);
                    }

                    // maxResults of 0 or less means no limit; the check runs after every add, so a
                    // limit of 10 returns exactly 10 entries once reached.
                    if (maxResults > 0 && availableKeyDefs.Count >= maxResults)
                    {
                        return availableKeyDefs;
                    }
                }
            }

            return availableKeyDefs;
        }

        private HashSet<Keys> GetCandidateVirtualKeys(IEnumerable<char> candidateCharacters)
        {
            HashSet<Keys> candidateKeys = new HashSet<Keys>();
            // Repeated characters are dropped first, and characters the layout cannot type
            // (Keys.None) are skipped; different characters on the same key collapse in the set.
            candidateCharacters = candidateCharacters.Distinct();

            foreach (char c in candidateCharacters)
            {
                var localizedVk = User32.ConvertCharToLocalizedVirtualKey(c);

                if (localizedVk != Keys.None)
                {
                    candidateKeys.Add(localizedVk);
                }
            }

            return candidateKeys;
        }
    }
}
