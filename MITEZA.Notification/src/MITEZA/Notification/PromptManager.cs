using FENDALIO.Notification;
using FENDALIO.Settings;
using MITEZA.Localization;

namespace MITEZA.Notification
{
    public class PromptManager
    {
        /// <summary>
        /// Returns true to go ahead. When the warning is disabled it proceeds without asking.
        /// </summary>
        public virtual bool WarnAboutNoUndo()
        {
            if (CoreSettings.Instance.IsUndoWarningDisabled)
            {
                return true;
            }
            var answer = DoNotShowAgainPrompt.Show(ResourceStrings.PromptManager_LoseAbilityToUndo, ResourceStrings.PromptManager_DisableFromAppearingAgain);
            if (answer == DoNotShowAgainResult.DoNotShowAgain)
            {
                CoreSettings.Instance.IsUndoWarningDisabled = true;
                return true; // user still wants to continue with the sync process, even without undo
            }
            // Results are compared as exact values. "Do not show again" alone means proceed.
            // Combined with No, it stores the opt-out and cancels. Any other combination cancels.
            if (answer == (DoNotShowAgainResult.No | DoNotShowAgainResult.DoNotShowAgain))
            {
                CoreSettings.Instance.IsUndoWarningDisabled = true;
                return false; // user cancelled the sync process
            }
            if (answer == DoNotShowAgainResult.Yes)
            {
                return true; // user still wants to continue with the sync process, even without undo
            }
            if (answer == DoNotShowAgainResult.No)
            {
                return false; // user cancelled the sync process
            }
            return false;
        }
        /// <summary>
        /// Any result other than Yes, including a dismissed prompt, counts as No.
        /// </summary>
        public virtual bool WarnAboutLargeSelectionSize()
        {
            var answer = YesNoPrompt.Show(ResourceStrings.Excel_ShortCutKeys_LargeSelectionWarning);
            switch (answer)
            {
                case YesNoPromptResult.Yes:
                    return true;
                case YesNoPromptResult.No:
                    return false;
                default:
                    return false;
            }
        }
    }
}
