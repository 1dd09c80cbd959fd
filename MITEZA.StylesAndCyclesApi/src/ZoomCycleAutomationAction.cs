/*
 * Cycles the active window's zoom through the enabled steps of a zoom cycle, one step per run.
 * Static fields remember the sheet, step index and resulting zoom of the last run. A repeat run on
 * the same sheet at the same zoom advances to the next step, and any other run starts over at the
 * first step. Each step's first format change holds the target: an integer is applied as a zoom
 * percentage, and any other value zooms to the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ExcelWrappers;
using FENDALIO.Utilities;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.Notification;
using FENDALIO.Automation;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Exceptions;
using FENDALIO.OfficeAutomation;

namespace MITEZA.StylesAndCyclesApi
{
    public class ZoomCycleAutomationAction : ExcelAutomationAction
    {
        // Kept across instances, as the range format cycles keep theirs: the action map builds a new
        // action while the cycle settings are not stored yet.
        static int _lastExecutionStateIndex;
        /// <summary>
        /// Sheet key of the last run, taken from the worksheet GUID property rather than the
        /// visible sheet name.
        /// </summary>
        static string _lastExecutiontStateSheetName = string.Empty;
        /// <summary>
        /// Zoom read back from the window after the last run, compared exactly with the current
        /// zoom to tell whether the user has changed it.
        /// </summary>
        static double _lastExecutedZoom;
        ExcelAutomationContext _context;
        protected IEnumerable<FormatCycleStep> _listZoomCycleSettings;
        private Application _app;
        private Window _window;
        private UndoStep _undoStep;
        private string _undoText = ResourceStrings.Excel_Undo_ZoomCycle;

        bool _isUndoEnabled;

        public ZoomCycleAutomationAction(ExcelAutomationContext context, FormatCycle cycle) : base(context, "ZoomCycle", "NAVIGATION_VIEW")
        {
            _context = context;
            _app = context.ExcelApplication;

            // A deferred LINQ query: each Any, Count and ElementAt filters the cycle's steps
            // again, so it reflects their Enabled flags at that moment.
            _listZoomCycleSettings = cycle.FormatCycleSteps.Where(z => z.Enabled);
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (!_context.ExcelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            if (!_app.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            // The window found here is kept in _window and disposed by CleanUp.
            if (!_app.TryGetActiveWindow(out _window))
            {
                throw new NoActiveWindowException();
            }

            if (_app.IsExcelEditMode)
            {
                throw new ExcelInEditModeException();
            }

            // Declining the no-undo warning cancels the action through an exception before
            // AutomationTask runs.
            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }
        }

        protected override void AutomationTask()
        {
            // With no enabled steps, a warning toast is shown and nothing changes; this also keeps
            // GetNextStateIndex from taking a modulo by zero.
            if (!_listZoomCycleSettings.Any())
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.QuickKeys_StylesNotEnabledForThisQuickkey, ToastNotificationType.Orange);
                return;
            }

            using (var activeWindow = _context.ExcelApplication.ActiveWindow)
            {
                using (var currentWs = _context.ExcelApplication.GetActiveWorksheet())
                {
                    var sheetUniqueName = currentWs.MITEZAWorksheetGuid;
                    var stateIndex = GetNextStateIndex(activeWindow, sheetUniqueName);
                    int zoomPercentage;

                    // Each enabled step needs at least one format change, because its first value
                    // decides between a fixed percentage and zooming to the selection.
                    if (int.TryParse(_listZoomCycleSettings.ElementAt(stateIndex).FormatChanges.FormatChanges[0].Value, out zoomPercentage))
                    {
                        ZoomToPercentage(activeWindow, zoomPercentage);
                    }
                    else
                    {
                        ZoomToSelection(activeWindow);
                    }

                    // Reading the zoom back, rather than storing the requested value, lets the
                    // next run match the window's actual zoom after ZoomToSelection.
                    _lastExecutedZoom = activeWindow.Zoom;

                    _lastExecutiontStateSheetName = sheetUniqueName;
                    _lastExecutionStateIndex = stateIndex;

                }
            }
        }

        protected override void TryRegisterUndoStep()
        {
            if (_isUndoEnabled)
            {
                var numberOfStates = _listZoomCycleSettings.Count();
                if (numberOfStates > 0)
                {
                    UndoService.RegisterUndoStep(_app, _undoStep, _undoText, true);
                }
                else
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.QuickKeys_StylesNotEnabledForThisQuickkey, ToastNotificationType.Orange);
                }
            }
        }

        protected override void UndoComplete()
        {
            // Steps the stored index back one with wrap-around, for example from 0 to 2 when three
            // steps are enabled, and records the restored zoom so the next run continues from the
            // undone step.
            if (_lastExecutionStateIndex > 0)
            {
                _lastExecutionStateIndex--;
            }
            else
            {
                _lastExecutionStateIndex = _listZoomCycleSettings.Count() - 1;
            }
            using (var activeWindow = _context.ExcelApplication.ActiveWindow)
            {
                _lastExecutedZoom = activeWindow.Zoom;
            }
        }

        private int GetNextStateIndex(Window activeWindow, string sheetUniqueName)
        {
            var nextStateIndex = 0;
            var zoom = activeWindow.Zoom;

            // Only a repeat on the same sheet at an unchanged zoom advances. The pre-increment
            // updates the stored index before the modulo: with three steps and a stored 2, it
            // becomes 3 and the result is 0, which AutomationTask then writes back.
            if (_lastExecutiontStateSheetName == sheetUniqueName
                && _lastExecutedZoom == zoom)
            {
                nextStateIndex = ++_lastExecutionStateIndex % _listZoomCycleSettings.Count();
            }

            return nextStateIndex;
        }

        private void ZoomToPercentage(Window activeWindow, int zoomPercentage)
        {
            activeWindow.Zoom = zoomPercentage;
        }

        private void ZoomToSelection(Window activeWindow)
        {
            Selection selection;
            // Does nothing when there is no selection; otherwise it selects the range again so
            // ZoomToSelection works on it.
            if (_context.ExcelApplication.TryGetSelection(out selection))
            {
                using (selection)
                {
                    selection.Select();
                    activeWindow.ZoomToSelection();
                }
            }
        }

        public override void CleanUp()
        {
            if (_window != null)
            {
                _window.Dispose();
            }

            base.CleanUp();
        }
    }
}
