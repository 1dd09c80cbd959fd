/*
 * Represents one key combination offered on the edit page, as a search result or a recommendation.
 * From the owning editor's state it works out whether to show an assign button, whether to mark
 * itself as the current or the just-assigned combination, or whether it is unavailable. EditVM
 * must be set after the editor's QuickKeyVM, since its setter subscribes to both.
 */
using System.ComponentModel;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.Localization;

namespace MITEZA.OfficeToolsManagerEditQuickKeysUi
{
   public class KeyCombinationCandidateViewModel : QuickKeyViewModel
   {
      private EditQuickKeyViewModel _editVM;

      /// <summary>
      /// Subscriptions are added on every set and not removed here, so the candidate stays attached
      /// to each editor it was given.
      /// </summary>
      public EditQuickKeyViewModel EditVM
      {
         get { return _editVM; }
         set
         {
            _editVM = value;
            _editVM.PropertyChanged += UpdateButtonState;
            _editVM.QuickKeyVM.PropertyChanged += UpdateButtonState;
         }
      }

      /// <summary>
      /// Only AssignmentOccured and KeyCombination change the comparisons below, so only they
      /// re-raise the four button properties.
      /// </summary>
      private void UpdateButtonState(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "AssignmentOccured" || e.PropertyName == "KeyCombination")
         {
            OnPropertyChanged("ShowButton");
            OnPropertyChanged("IsSameKeyCombinationAsOrigin");
            OnPropertyChanged("IsJustAssigned");
            OnPropertyChanged("ShowUnavailable");
         }
      }

      public bool IsSameKeyCombinationAsOrigin
      {
         get { return !EditVM.AssignmentOccured && EditVM.QuickKeyVM.KeyCombination.KeyMask == KeyCombination.KeyMask; }
      }

      public bool IsJustAssigned
      {
         get { return EditVM.AssignmentOccured && EditVM.QuickKeyVM.KeyCombination.KeyMask == KeyCombination.KeyMask; }
      }

      /// <summary>
      /// Hidden after an assignment, for protected combinations, and for the combination the
      /// command already has.
      /// </summary>
      public bool ShowButton
      {
         get { return !EditVM.AssignmentOccured && !IsNativeProtected && EditVM.QuickKeyVM.KeyCombination.KeyMask != KeyCombination.KeyMask; }
      }

      public bool ShowUnavailable
      {
         get { return !EditVM.AssignmentOccured && IsNativeProtected; }
      }

      /// <summary>
      /// A negative CommandId marks a combination that no command holds.
      /// </summary>
      public bool IsAssigned
      {
         get { return CommandId >= 0; }
      }

      public string CurrentAssignment
      {
         get
         {
            if (!IsAssigned)
            {
               return ResourceStrings.OTM_EditQuickKey_Available;
            }
            return Caption;
         }
      }

      public string AssignButtonText
      {
         get
         {
            if (!IsAssigned)
            {
               return ResourceStrings.OTM_EditQuickKey_AssignButtonLabel;
            }
            return ResourceStrings.OTM_EditQuickKey_ReassignButtonLabel;
         }
      }
   }
}
