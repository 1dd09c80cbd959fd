/*
 * Drives the page that assigns, unassigns, restores and undoes a command's key combination through
 * the adapter, which exchanges data as JSON strings parsed by JsonUtilities. Initialize wires
 * everything once: it sets the adapter and the edited quick key, creates the search model,
 * subscribes to adapter and search changes, then loads recommendations. Assigning records the
 * previous combination for Undo and the command that held the chosen one. The AssignmentOccured
 * and UnassignedQuickKey setters raise the notifications that the footers and each candidate's
 * buttons depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.Behaviors;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using Message = MITEZA.PubSub.Message;
using System.ComponentModel;
using System.Windows.Forms;

namespace MITEZA.OfficeToolsManagerEditQuickKeysUi
{
   public class EditQuickKeyViewModel : OTMPageViewModel, IDisposable
   {
      private KeyCombinationViewModel _previousKeyCombination;
      private KeyCombinationCandidateViewModel _unassignedQK;
      private QuickKeyViewModel _quickKeyVm;
      private List<KeyCombinationCandidateViewModel> _recommendedKeys;
      private List<KeyCombinationCandidateViewModel> _searchResults;
      private bool _assignmentOccured;

      /// <summary>
      /// Design-time constructor backed by a mock adapter and quick key, with no navigator or close
      /// callback.
      /// </summary>
      public EditQuickKeyViewModel() : this(
         MockOfficeToolsManagerAdapter.GetMockQuickKey(), new MockOfficeToolsManagerAdapter(), null, null) { }

      public EditQuickKeyViewModel(QuickKeyViewModel baseViewModel,
                                   IOfficeToolsManagerAdapter adapter,
                                   PubSubManager navigator,
                                   CloseDelegate onClose) : base(navigator, onClose)
      {
         Initialize(baseViewModel, adapter);
      }

      /// <summary>
      /// Order matters here. Adapter must be set before QuickKeyVM, because that setter queries it
      /// for the default binding. GetRecommendedKeys runs last, because it reads QuickKeyVM.Caption
      /// and each candidate's EditVM setter subscribes to QuickKeyVM.
      /// </summary>
      protected void Initialize(QuickKeyViewModel baseViewModel,
                           IOfficeToolsManagerAdapter adapter)
      {
         Adapter = adapter;
         QuickKeyVM = baseViewModel;
         SearchVM = new QuickKeySearchViewModel(KeyTranslationBehavior.TextOverrideBehavior.NoOverride, adapter.InvalidKeys);
         //monitor for KB assignment updates
         Adapter.KeyBindingsUpdated += RefreshKeyBindingAssignment;
         SearchVM.PropertyChanged += SearchVM_PropertyChanged;
         AssignCommand = new RelayCommand<KeyCombinationCandidateViewModel>(AssignQuickKey);
         CloseCommand = new RelayCommand<object>(Close);
         PreviousCommand = new RelayCommand<object>(Previous);
         ReassignUnassignedCommand = new RelayCommand<object>(ReassignUnassigned);
         UndoCommand = new RelayCommand<object>(Undo);
         UnassignCommand = new RelayCommand<object>(Unassign, CanUnAssign);
         AssignDefaultCommand = new RelayCommand<object>(AssignDefault, CanAssignDefault);
         ClearSearchTermCommand = new RelayCommand<object>(ClearSearch, CanClearSearch);
         GetRecommendedKeys();
      }
      
      /// <summary>
      /// Reparses the full quick key list and copies this command's combination only when its mask
      /// differs, so an unchanged mask raises no change. Any exception, including a failed parse,
      /// is logged and swallowed, and the shown combination stays as it was.
      /// </summary>
      private void RefreshKeyBindingAssignment()
      {
         try
         {
            List<QuickKeyViewModel> list = JsonUtilities.ParseJson<List<QuickKeyViewModel>>(Adapter.QuickKeys);
            if (list != null && list.Count > 0)
            {
               QuickKeyViewModel keyAssignment = list.FirstOrDefault(key => key.CommandId == QuickKeyVM.CommandId);
               if (keyAssignment != null)
               {
                  if (QuickKeyVM.KeyCombination.KeyMask != keyAssignment.KeyCombination.KeyMask)
                  {
                     QuickKeyVM.KeyCombination = keyAssignment.KeyCombination;
                  }
               }
            }
         }
         catch (Exception e)
         {
            Logger.Default.Error(e, "Unable to Refresh Key Bindings");
         }
      }

      private void RedoKeyCombinationSearch()
      {
         SearchQuickKeys();
         GetRecommendedKeys();
      }

      #region Command - Clear Search
      public ICommand ClearSearchTermCommand { get; private set; }

      /// <summary>
      /// If the search model reports the change to Keys.None, SearchQuickKeys replaces the results
      /// with an empty list.
      /// </summary>
      private void ClearSearch(object param)
      {
         this.SearchVM.SearchTerm = string.Empty;
         this.SearchVM.LastSearchedKey = Keys.None;
      }

      /// <summary>
      /// Returns false while SearchVM is null, which it becomes after Dispose.
      /// </summary>
      private bool CanClearSearch(object param)
      {
         bool retVal = false;
         if(this.SearchVM != null)
         {
            retVal = !string.IsNullOrEmpty(SearchVM.SearchTerm);
         }

         return retVal;
      }
      #endregion

      #region Command -  Previous
      public ICommand PreviousCommand { get; private set; }

      private void Previous(object dummy)
      {
         base.Close();
      }
      #endregion

      #region Command - Close
      public ICommand CloseCommand { get; private set; }

      private void Close(object dummy)
      {
         Close(DialogResult.OK, null);
         PubSubManager.NotifyBroadcast("General:InitializeStyleManager", this, new Message("Initialize Style Manger"));
      }

      /// <summary>
      /// Close callback handed to the page opened by ReassignUnassigned. Whatever result that page
      /// closes with, this page then closes too, always with OK.
      /// </summary>
      private void CloseAfter(DialogResult result, object closeArgument)
      {
         Close(DialogResult.OK, null);
      }

      #endregion

      #region Command - Reassign Unassigned QuickKey
      public ICommand ReassignUnassignedCommand { get; private set; }

      /// <summary>
      /// Opens a nested editor for the command that lost its combination to the last assignment,
      /// sharing this page's navigator. When that editor closes, CloseAfter closes this one. Does
      /// nothing until an assignment has produced UnassignedQuickKey.
      /// </summary>
      private void ReassignUnassigned(object dummy)
      {
         if (UnassignedQuickKey != null)
         {
            var newEditPage = new EditQuickKeyView(UnassignedQuickKey,
                                                   Adapter,
                                                   this.Navigator,
                                                   CloseAfter);
                
            Navigate(newEditPage);
         }
                
      }
      #endregion

      #region Command - Assign
      public ICommand AssignCommand { get; private set; }

      /// <summary>
      /// The adapter answers with JSON describing whoever held the chosen mask before. A CommandId
      /// of 0 or more marks a displaced command; a negative one marks a free combination. Setting
      /// both properties refreshes the prompt, the footers and every candidate's buttons.
      /// </summary>
      private void AssignQuickKey(KeyCombinationCandidateViewModel chosenCandidate)
      {
         //save previous key for the undo button
         _previousKeyCombination = QuickKeyVM.KeyCombination;

         var result = Adapter.AssignQuickKey(QuickKeyVM.CommandId, chosenCandidate.KeyCombination.KeyMask);

         UnassignedQuickKey = JsonUtilities.ParseJson<KeyCombinationCandidateViewModel>(result);
         AssignmentOccured = true;
      }
      #endregion

      #region Command - Undo
      public ICommand UndoCommand { get; private set; }

      /// <summary>
      /// Expects AssignQuickKey or Unassign to have stored _previousKeyCombination. If another
      /// command was displaced, both commands are reassigned in one call. The displaced command
      /// gets the mask QuickKeyVM now holds, as refreshed when the adapter reports new bindings,
      /// and this command gets its saved mask back. Example: command 10 moved from mask A to mask
      /// B, taking B from command 20, so the map is {20: B, 10: A}.
      /// </summary>
      private void Undo(object param)
      {
         //run reassignment logic in reverse
         if (UnassignedQuickKey != null && UnassignedQuickKey.IsAssigned)
         {
            //perform reassignment
            Dictionary<int, string> idToKeyMap = new Dictionary<int, string>()
            {
               {UnassignedQuickKey.CommandId, QuickKeyVM.KeyCombination.KeyMask},
               {QuickKeyVM.CommandId, _previousKeyCombination.KeyMask},
            };

            Adapter.MultiAssignQuickKey(idToKeyMap);
         }
         else
         {
            Adapter.AssignQuickKey(QuickKeyVM.CommandId, _previousKeyCombination.KeyMask);
         }

         AssignmentOccured = false;
      }
      #endregion

      #region Command - Assign Default
      public ICommand AssignDefaultCommand { get; private set; }

      /// <summary>
      /// Goes through AssignQuickKey, so restoring the default also saves the previous combination
      /// for Undo and reports any command displaced from the default mask.
      /// </summary>
      private void AssignDefault(object param)
      {
         AssignQuickKey(DefaultBinding);
      }

      /// <summary>
      /// DefaultBinding is fetched only for static command ids, so for dynamic quick keys it stays
      /// null and this returns false. It is also false when the current mask already equals the
      /// default.
      /// </summary>
      private bool CanAssignDefault(object param)
      {
         return (QuickKeyVM != null) &&
                (DefaultBinding != null) &&
                (QuickKeyVM.KeyCombination.KeyMask != DefaultBinding.KeyCombination.KeyMask);
      }

      public bool CanSetToDefaultCombination
      {
         get
         {
            return (QuickKeyVM != null) &&
                   (DefaultBinding != null) &&
                   (QuickKeyVM.KeyCombination.KeyMask != DefaultBinding.KeyCombination.KeyMask);
         }
      }
      #endregion

      #region Command - Unassign Key Combination
      public ICommand UnassignCommand { get; private set; }

      /// <summary>
      /// Saves the current combination for Undo; UnassignedQuickKey is not changed here.
      /// </summary>
      private void Unassign(object param)
      {
         _previousKeyCombination = QuickKeyVM.KeyCombination;
         Adapter.UnAssignQuickKey(QuickKeyVM.CommandId);
         AssignmentOccured = true;
      }

      private bool CanUnAssign(object param)
      {
         return (QuickKeyVM.KeyCombination.HasAssignment);
      }
      #endregion

      public IOfficeToolsManagerAdapter Adapter { get; private set; }
      public KeyCombinationCandidateViewModel DefaultBinding { get; private set; }

      /// <summary>
      /// Each set raises every property derived from the displaced key, so the prompt and the
      /// footer buttons refresh with it.
      /// </summary>
      public KeyCombinationCandidateViewModel UnassignedQuickKey
      {
         get { return _unassignedQK; }
         set
         {
            _unassignedQK = value;
            OnPropertyChanged("UnassignedQuickKey");
            OnPropertyChanged("AssignedToTakenCombination");
            OnPropertyChanged("AssignedToEmptyCombination");
            OnPropertyChanged("ReassignmentWarningPrompt");
            OnPropertyChanged("ShowStandardFooterButtons");
            OnPropertyChanged("ShowCreationFooterButtons");
         }
      }  

      /// <summary>
      /// Names the displaced command by Caption, falling back to CommandName only when Caption is
      /// null. Returns an empty string when nothing was displaced.
      /// </summary>
      public string ReassignmentWarningPrompt
      {
         get
         {
            if (UnassignedQuickKey != null)
            {
               return string.Format(ResourceStrings.OTM_EditQuickKey_ReassignmentWarning, UnassignedQuickKey.Caption ?? UnassignedQuickKey.CommandName);
            }
            return "";
         }
      }

      /// <summary>
      /// Private, and set only by Initialize. DefaultBinding is refreshed only for static ids. The
      /// handler subscribed at the end keeps CanSetToDefaultCombination and CombinationFontColor
      /// current when KeyCombination changes.
      /// </summary>
      public QuickKeyViewModel QuickKeyVM
      {
         get { return _quickKeyVm; }
         private set
         {
            _quickKeyVm = value;
            OnPropertyChanged("QuickKeyVM");        

            if (_quickKeyVm != null)
            {
               // get the default binding for this quickkey (only if static)
               if (DynamicCommanIdHelper.IsStaticId(_quickKeyVm.CommandId))
               {
                  var result = Adapter.GetDefaultKeyBinding(_quickKeyVm.CommandId);
                  DefaultBinding = JsonUtilities.ParseJson<KeyCombinationCandidateViewModel>(result);
               }

               OnPropertyChanged("CanSetToDefaultCombination");
               _quickKeyVm.PropertyChanged += MonitorKeyCombinationChanges;
            }
         }
      }

      public QuickKeySearchViewModel SearchVM { get; private set; }

      private void MonitorKeyCombinationChanges(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "KeyCombination")
         {
            OnPropertyChanged("CanSetToDefaultCombination");
            OnPropertyChanged("CombinationFontColor");
         }
      }

      /// <summary>
      /// Keys.None yields an empty list rather than null, so HasSearchResults is false. Otherwise
      /// the key's integer code goes to the adapter, and each result gets EditVM so that its
      /// buttons follow this page.
      /// </summary>
      private void SearchQuickKeys()
      {
         if (this.SearchVM.LastSearchedKey != Keys.None)
         {
            List<KeyCombinationCandidateViewModel> keys = JsonUtilities.ParseJson<List<KeyCombinationCandidateViewModel>>(Adapter.SearchKeyCombination((int)this.SearchVM.LastSearchedKey));
            foreach (KeyCombinationCandidateViewModel key in keys)
            {
               key.EditVM = this;
            }

            SearchResults = keys;
         }
         else
         {
            SearchResults = new List<KeyCombinationCandidateViewModel>();
         }
      }

      /// <summary>
      /// Asks the adapter for 5 combinations for the chosen term, and wires each candidate to this
      /// page before publishing the list.
      /// </summary>
      private void GetRecommendedKeys()
      {
         var searchTerm = GetRecommendedQuickKeysSearchTerm();
         List<KeyCombinationCandidateViewModel> candidateRecommendations = JsonUtilities.ParseJson<List<KeyCombinationCandidateViewModel>>(Adapter.GetRecommendedKeyCombinations(searchTerm, 5));
         foreach (KeyCombinationCandidateViewModel candidate in candidateRecommendations)
         {
            candidate.EditVM = this;
         }

         RecommendedKeyCombinations = candidateRecommendations;
      }

      /// <summary>
      /// Detaches from the adapter so that KeyBindingsUpdated no longer reaches this page. Disposes
      /// the search model and leaves SearchVM null, which CanClearSearch checks.
      /// </summary>
      public override void Dispose()
      {
         Adapter.KeyBindingsUpdated -= RefreshKeyBindingAssignment;
         if (SearchVM != null)
         {
            SearchVM.PropertyChanged -= SearchVM_PropertyChanged;
            SearchVM.Dispose();
            SearchVM = null;
         }
      }

      /// <summary>
      /// Notifies only when a different list instance is assigned; changes inside the same list
      /// raise nothing.
      /// </summary>
      public List<KeyCombinationCandidateViewModel> RecommendedKeyCombinations
      {
         get { return _recommendedKeys; }
         private set
         {
            if (_recommendedKeys != value)
            {
               _recommendedKeys = value;
               OnPropertyChanged("RecommendedKeyCombinations");
            }
         }
      }

      public List<KeyCombinationCandidateViewModel> SearchResults
      {
         get { return _searchResults; }
         set
         {
            if (_searchResults != value)
            {
               _searchResults = value;
               OnPropertyChanged("SearchResults");
               OnPropertyChanged("HasSearchResults");
            }
         }
      }

      public bool HasSearchResults
      {
         get
         {
            bool retVal = false;
            if (this.SearchResults != null)
            {
               retVal = this.SearchResults.Count > 0;
            }
            return retVal;
         }
      }

      /// <summary>
      /// Raises every flag that depends on it. KeyCombinationCandidateViewModel listens for this
      /// name to refresh its buttons.
      /// </summary>
      public bool AssignmentOccured
      {
         get { return _assignmentOccured; }
         set
         {
            _assignmentOccured = value;
            OnPropertyChanged("AssignmentOccured");
            OnPropertyChanged("AssignedToTakenCombination");
            OnPropertyChanged("AssignedToEmptyCombination");
            OnPropertyChanged("ShowStandardFooterButtons");
            OnPropertyChanged("ShowCreationFooterButtons");
         }
      }

      /// <summary>
      /// While AssignmentOccured is true, exactly one of this and AssignedToEmptyCombination holds,
      /// decided by whether the displaced entry's CommandId is 0 or more. Both are false before an
      /// assignment and after Undo.
      /// </summary>
      public bool AssignedToTakenCombination
      {
         get { return AssignmentOccured && (UnassignedQuickKey != null && UnassignedQuickKey.IsAssigned); }
      }

      public bool AssignedToEmptyCombination
      {
         get { return AssignmentOccured && (UnassignedQuickKey == null || !UnassignedQuickKey.IsAssigned); }
      }

      /// <summary>
      /// Builds a new brush on each read: black while the command has a combination, red once it
      /// has none.
      /// </summary>
      public Brush CombinationFontColor
      {
         get
         {
            return new SolidColorBrush(QuickKeyVM.KeyCombination.HasAssignment ? Colors.Black : Colors.Red);
         }
      }

      public bool IsQuickKeyStatic
      {
         get { return QuickKeyVM.IsStatic; }
      }

      public virtual bool IsCycleCreationMode { get { return false; } }

      /// <summary>
      /// Both footers are hidden after an assignment that displaced another command. Otherwise
      /// IsCycleCreationMode picks which one shows.
      /// </summary>
      public virtual bool ShowStandardFooterButtons
      {
         get
         {
            return !AssignedToTakenCombination && !IsCycleCreationMode;
         }
      }

      public virtual bool ShowCreationFooterButtons
      {
         get { return !AssignedToTakenCombination && IsCycleCreationMode; }
      }

      private void SearchVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if(e.PropertyName == "LastSearchedKey")
         {
            SearchQuickKeys();
         }
      }

      /// <summary>
      /// Uses the caption unless it is null, empty or holds a character above code 255. Example: a
      /// caption containing an arrow (code 8594) falls back to DynamicObjectId for custom cycle
      /// keys, and to CommandName for other keys.
      /// </summary>
      private string GetRecommendedQuickKeysSearchTerm()
      {
         var searchTerm = QuickKeyVM.Caption;

         if (string.IsNullOrEmpty(searchTerm) || ContainsUnicode(searchTerm))
         {
            // Custom cycle quickkeys are only used in the format context.
            // We need to use the dynamic object id to search for it instead
            if (QuickKeyVM.IsCustomCycleKey)
            {
               searchTerm = QuickKeyVM.DynamicObjectId;
            }
            else
            {
               searchTerm = QuickKeyVM.CommandName;
            }
         }

         return searchTerm;
      }

      private bool ContainsUnicode(string searchTerm)
      {
         bool retVal = false;

         foreach(char symbol in searchTerm)
         {
            if (IsUnicode(symbol))
            {
               retVal = true;
               break;
            }
         }

         return retVal;
      }

      private bool IsUnicode(char symbol)
      {
         return symbol > 255;
      }
   }
}
