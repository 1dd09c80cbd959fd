/*
 * Applies the shared paint-brush cycle's captured styles, but only when the format-change list it
 * inherits has entries. With nothing captured it skips the apply step. If the
 * apply-captured-styles command has a key binding with a non-empty key mask, it also shows a
 * warning toast that names that key combination.
 */
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.Notification;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.StylesAndCyclesApi
{
    public class ApplyPaintBrushStylesAutomationAction : PaintBrushCycleAutomationAction
    {
        public ApplyPaintBrushStylesAutomationAction(ExcelAutomationContext context) : base(context, "ApplyCapturedStyles", "FORMATTING")
        {
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            // The inherited apply step runs only after validation passes, so an empty capture list
            // leaves the cells untouched.
            if (validateBeforeApply())
            {
                base.AutomationTask();
            }
        }

        private bool validateBeforeApply()
        {
            var isValidationSuccess = true;

            if (_listFormatChanges.Count <= 0)
            {
                isValidationSuccess = false;
                // With no binding, or with an empty key mask, validation still fails but no toast
                // is shown.
                if (ExcelQuickKeyManager.Instance.KeyBindingsByCommandId.TryGetValue(ExcelCommandIds.ApplyCapturedStyles, out var quickKeyBinding))
                {
                    if (!string.IsNullOrEmpty(quickKeyBinding.KeyMask))
                    {
                        string keystr =  QuickKeyManager.GetParsedAndFormattedKeyCombination(quickKeyBinding.KeyMask, "+", true, false);
                        var message = string.Format(ResourceStrings.PaintBrush_cycle_StyleApply_Warning, keystr);
                        ToastNotificationManager.Instance.Show(message, ToastNotificationType.Warning);
                    }                    
                }
            }

            return isValidationSuccess;
        }
        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
