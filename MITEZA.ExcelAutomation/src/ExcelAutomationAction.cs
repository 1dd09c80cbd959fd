/*
 * Base class for Excel quick-key actions, built on the generic Office automation action. It stores
 * the Excel context, decides before each run whether the action may use multi-step undo, and
 * refuses to run on a workbook marked as final. SingleStepUndoEnabled and its style-count helper
 * decide whether a single undo step can be recorded. They use the Excel undo option and the number
 * of custom styles in the active workbook, and show a one-time toast per workbook when there are
 * too many.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelUndo;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Linking;
using FENDALIO.Automation;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using ExcelState = FENDALIO.ExcelWrappers.ExcelState;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// This is the base class from which different Excel automation action classes inherit
    /// </summary>
    public class ExcelAutomationAction : OfficeAutomationAction
    {
        #region Variables...
        #region Protected...
        /// <summary>
        /// The Excel automation context
        /// </summary>
        protected ExcelAutomationContext _automationContext;

        /// <summary>
        /// Set on each PreAutomationTasks call. It is true only when multi-step undo is on, quick
        /// keys are enabled and the action's activity type appears in _MultipleUndoSupportedList.
        /// </summary>
        protected bool _MultipleUndoSupported;

        /// <summary>
        /// Read once when the action is constructed, so this instance does not see later changes to
        /// the option. Multi-step undo is on when the option is Hide.
        /// </summary>
        protected bool _EnabledMultiStepUndo = RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Hide;

        /// <summary>
        /// Activity type ids are compared with _activityTypeId by exact, case-sensitive match.
        /// </summary>
        protected List<string> _MultipleUndoSupportedList = new List<string>()
        {
          "ApplyFontColor",
          "ApplyFillColor",
          "NativeExcelCopy",
          "NativeExcelCut",
          "PercentCycle",
          "CurrencyCycle",
          "DateCycle",
          "MultipleCycle",
          "YearCycle",
          "BlueBlackCycle",
          "FontColorCycle",
          "NumberCycle",
          "FontNameCycle",
          "IncreaseZoom",
          "DecreaseZoom"
        };
        #endregion
        #endregion

        #region Constructors...
        /// <summary>
        /// Creates new Excel Automation Action
        /// </summary>
        /// <param name="automationContext">Excel automation context</param>
        /// <param name="activityType">activity type of action</param>
        /// <param name="category">category of action</param>
        public ExcelAutomationAction(ExcelAutomationContext automationContext, string activityType, string category)
          : base(activityType, category, true, true, true, false, true, OfficeAutomationActionType.Shortcut)
        {
            _automationContext = automationContext;
        }

        /// <summary>
        /// Creates new Excel Automation Action
        /// </summary>
        /// <param name="automationContext">Excel automation context</param>
        /// <param name="activityType">activity type of action</param>
        /// <param name="category">category of action</param>
        /// <param name="runReadinessTest">true to run all common readiness test, false otherwise</param>
        public ExcelAutomationAction(ExcelAutomationContext automationContext, string activityType, string category, bool runReadinessTest)
          : base(activityType, category, true, true, runReadinessTest, false, true, OfficeAutomationActionType.Shortcut)
        {
            _automationContext = automationContext;
        }
        #endregion

        #region Overridden methods...
        /// <summary>
        /// Performs all actions that need to take place before the execution of the action
        /// </summary>
        protected override void PreAutomationTasks()
        {
            // Computed before the base tasks run. For example, "IncreaseZoom" with the option at
            // Hide and quick keys on gives true, while an activity type not in the list gives
            // false.
            _MultipleUndoSupported = (_EnabledMultiStepUndo && CoreSettings.Instance.EnableFENDALIOQuickKeys && _MultipleUndoSupportedList.Contains(_activityTypeId));

            base.PreAutomationTasks();
            Workbook wb = null;
            // When no active workbook is found, the final-state check is skipped and the action
            // proceeds.
            if (_automationContext.ExcelApplication.TryGetActiveWorkbook(out wb, false))
            {
                using (wb)
                {
                    // A final workbook aborts the action with ExcelMarkedAsFinalStateException,
                    // after the base tasks have already run.
                    if (wb.Final)
                    {
                        throw new ExcelMarkedAsFinalStateException();
                    }
                }
            }
        }

        protected virtual bool SingleStepUndoEnabled()
        {
            Workbook wb = null;
            bool singleStepUndoSupported = false;

            // Only the Show value of the undo option allows single-step undo; no workbook is
            // inspected otherwise.
            if (RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel != RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Show)
            {
                singleStepUndoSupported = false;
            }

            else if (_automationContext.ExcelApplication.TryGetActiveWorkbook(out wb))
            {
                using (wb)
                {
                    // A workbook whose name is already in the notified list returns false at once,
                    // without its styles being counted again.
                    if (!CoreSettings.Instance.TooManyCustomStylesNotifiedWorkbooks.Contains(wb.Name))
                    {
                        // When the workbook has too many styles, its name is recorded so the toast
                        // appears once per workbook name. Otherwise single-step undo is allowed.
                        if (WorkbookExceedsMaxCustomStylesForUndo(wb))
                        {
                            ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_TooManyCustomStyles_Notification, ToastNotificationType.Information);
                            CoreSettings.Instance.TooManyCustomStylesNotifiedWorkbooks.Add(wb.Name);
                        }
                        else
                        {
                            singleStepUndoSupported = true;
                        }
                    }
                }
            }

            return singleStepUndoSupported;
        }

        /// <summary>
        /// Checks whether the workbook holds more custom styles than allowed for undo
        /// </summary>
        /// <param name="workbook"> the workbook </param>
        /// <returns>true if the number of custom styles exceeds the maximum</returns>
        private bool WorkbookExceedsMaxCustomStylesForUndo(Workbook workbook)
        {
            // Becomes true as soon as the custom-style count passes NotifyMaxUnusedCustomStyles.
            bool workbookStyleExceedsMaxStyles = false;
            int countOfNotBuiltInStyles = 0;
            int maxUnsuedCustomStyle = CoreSettings.Instance.NotifyMaxUnusedCustomStyles;

            using (Styles wbStyles = workbook.Styles)
            {
                // The custom count can never exceed the total, so a workbook with a total at or
                // below the limit skips enumeration. For example, a limit of 50 with 40 styles
                // returns false without touching any Style.
                if (wbStyles.Count > maxUnsuedCustomStyle)
                {
                    foreach (Style style in wbStyles)
                    {
                        using (style)
                        {
                            if (!style.BuiltIn)
                            {
                                ++countOfNotBuiltInStyles;

                                // Stops at the first custom style beyond the limit: with a limit
                                // of 50, the 51st custom style sets the result and ends the loop.
                                if (countOfNotBuiltInStyles > maxUnsuedCustomStyle)
                                {
                                    workbookStyleExceedsMaxStyles = true;
                                    break;
                                }
                            }

                        }
                    }
                }

            }
            return workbookStyleExceedsMaxStyles;
        }
        #endregion
    }
}
