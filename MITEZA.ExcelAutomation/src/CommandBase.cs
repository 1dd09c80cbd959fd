/*
 * Base class for quick-key commands that share one Excel automation context. It keeps that context
 * and the localized warning texts, and it offers check and prompt helpers that derived Invoke
 * implementations call before doing their work. It also carries per-command state: the undo step
 * and its text, a dirty flag, and a usage-tracking token whose duration timing can be started
 * later. SingleStepUndoEnabled combines an Excel undo option with the active workbook's
 * custom-style count to decide whether a one-step undo may be recorded.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using FENDALIO.UsageTracking;
using FENDALIO.Settings;
using MITEZA.Localization;
using FENDALIO.Utilities.Helper;
using System;

namespace MITEZA.ExcelAutomation
{
    public abstract class CommandBase
    {
        protected ExcelAutomationContext _automationContext { get; private set; }

        protected string ProtectedSheetWarning = ResourceStrings.Excel_ShortCutKeys_RunCommandOnProtectedSheetWarning;

        protected string EditModeWarning = ResourceStrings.Excel_ShortcutKeys_EditModeWarning;

        protected string EmptyRangeWarning = ResourceStrings.Excel_ShortCutKeys_RunQuickKeyOnNonRangeObjectsWarning;

        protected CommandBase(ExcelAutomationContext automationContext)
        {
            _automationContext = automationContext;
        }

        protected abstract void WarnAboutNoActiveWorkbook();

        protected virtual bool CanExecute(bool onlyCheckIfCanExecute = false)
        {
             // Returns true whenever the readiness tests return normally; the result depends on
             // nothing else here.
             OfficeReadinessTests.RunAllReadinessTests();

             return true;
        }

        protected virtual bool SupportsSheetRenaming
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Checks whether the active workbook window is minimized
        /// </summary>
        /// <returns>true, if the active window is minimized</returns>
        protected bool CheckIfWorkbookMinimized()
        {
            Window curWindow;

            // Having no active window counts as not minimized.
            if (_automationContext.ExcelApplication.TryGetActiveWindow(out curWindow) == false)
            {
                return false;
            }
            using (curWindow)
            {
                // Both enum values are cast to int because the wrapper's WindowState and the
                // interop XlWindowState are different types.
                return (int)curWindow.WindowState == (int)Microsoft.Office.Interop.Excel.XlWindowState.xlMinimized;
            }
        }

        protected void WarnAboutEmptyRange()
        {
            ToastNotificationManager.Instance.Show(EmptyRangeWarning, ToastNotificationType.Warning);
        }

        protected bool WarnAboutLargeSelectionSize()
        {
            YesNoPromptResult answer = YesNoPrompt.Show(ResourceStrings.QuickKeys_LargeSelectionSize);
            return answer == YesNoPromptResult.Yes;
        }

        protected bool ExcelEditModeVerified()
        {
            // True only when an application is present and it is not in cell edit mode; a null
            // application gives false.
            if (_automationContext.ExcelApplication != null && !_automationContext.ExcelApplication.IsExcelEditModeEx)
            {
                return true;
            }

            return false;
        }

        protected string CommandUndoText { get; set; }
        protected UndoStep CommandUndoStep { get; set; }

        protected bool? IsDirty { get; set; }

        protected UsageTrackingToken CommandUsageTrackingToken {get; set;}

        /// <summary>
        /// If true, action will not log duration in CommandBase, but rather call StartTrackDuration to be set externally
        /// </summary>
        protected bool DelayTrackDuration { get; set; }

        protected void StartTrackDuration()
        {
            // Does nothing until a tracking token has been set.
            if (CommandUsageTrackingToken != null)
            {
                CommandUsageTrackingToken.StartTrackDuration();
            }
        }

        protected virtual bool SingleStepUndoEnabled()
        {
            bool singleStepUndoSupported = false;
            Workbook wb = null;

            // Single-step undo is considered only when the undo option is set to Show; every other
            // value returns false at once.
            if (RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel != RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Show)
            {
                return false;
            }
            
            // Without an active workbook the method falls through and returns false.
            if (_automationContext.ExcelApplication.TryGetActiveWorkbook(out wb) && wb != null)
            {
                using (wb)
                {
                    int unBuiltInStyleCount = 0;

                    // Get all Unbulitin workbook styles
                    using (Styles wbStyles = wb.Styles)
                    {
                        // Each Style is disposed as soon as it has been checked.
                        foreach (Style style in wbStyles)
                        {
                            using (style)
                            {
                                if (!style.BuiltIn)
                                {
                                    ++unBuiltInStyleCount;
                                }
                            }
                        }
                    }

                    // Example: with NotifyMaxUnusedCustomStyles at 50, a workbook with 50 custom
                    // styles allows undo and one with 51 does not.
                    if (unBuiltInStyleCount <= CoreSettings.Instance.NotifyMaxUnusedCustomStyles)
                    {
                        singleStepUndoSupported = true;
                        return singleStepUndoSupported;
                    }

                    // The toast appears once per workbook name kept in this settings list. Later
                    // calls for the same name still count the styles and return false, but without
                    // a notice.
                    if (!CoreSettings.Instance.TooManyCustomStylesNotifiedWorkbooks.Contains(wb.Name))
                    {
                        ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_TooManyCustomStyles_Notification, ToastNotificationType.Information);
                        CoreSettings.Instance.TooManyCustomStylesNotifiedWorkbooks.Add(wb.Name);
                    }
                }
            }
            return singleStepUndoSupported;
        }

        /// <summary>
        /// Only stores the step and its text; nothing here pushes them onto an undo stack.
        /// </summary>
        protected void RegisterCommandUndoOnSuccess(UndoStep undoStep, string undoText)
        {
            CommandUndoStep = undoStep;
            CommandUndoText = undoText;
        }

        public abstract void Invoke();
    }
}
