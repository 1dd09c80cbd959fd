/*
 * Opens a trace of the active cell's dependents, either in the basic trace window or in the
 * advanced task pane, depending on the trace mode setting. PreAutomationTasks runs first and
 * throws a specific exception for each blocking case: edit mode, no active workbook, a final or
 * structure-protected workbook, a protected active worksheet, or an active cell that is missing or
 * has no dependents. AutomationTask then picks a path. The advanced path reuses the same task pane
 * tag as the precedents trace and switches it to dependents by broadcast.
 */
using LanbeLio.Excel.Trace;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.Trace;
using MITEZA.OfficeToolsTaskPane;
using System;


namespace MITEZA.TraceApi
{
    public class LaunchTraceDependentsAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {

        /// <summary>
        /// Holds the context's Excel application, which the basic path passes to the trace window.
        /// </summary>
        private Application _app = null;

        public LaunchTraceDependentsAutomationAction(ExcelAutomationContext context)
            : base(context, TraceGuidHelper.LaunchTraceDependentsTaskPaneTag, "PRODUCTIVITY")
        {
            _app = context.ExcelApplication;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (App.IsExcelEditMode)
                throw new ExcelInEditModeException();

            if (!App.HasActiveWorkbook())
                throw new ActiveWorkbookDoesNotExistException();

            using (var wb = App.GetActiveWorkbook())
            {
                if (wb.Final)
                    throw new ExcelMarkedAsFinalStateException();

                if (wb.IsStructureProtected)
                    throw new ProtectedWorkbookException();

                // When no active worksheet is found, the sheet protection check is skipped rather
                // than failing.
                if (wb.TryGetActiveWorksheet(out var worksheet))
                    using (worksheet)
                    {
                        if (worksheet.IsProtected)
                            throw new ProtectedWorksheetException();
                    }
            }

            Cell cell = null;
            if (App.TryGetActiveCell(out cell))
            {
                using (cell)
                {
                    if (!cell.HasDependents)
                        throw new NoSelectionException(ResourceStrings.Excel_ShortCutKeys_TraceDependents_NoRefs);
                }
            }
            else
                throw new NoSelectionException(ResourceStrings.Excel_ShortCutKeys_NoActiveCell);
        }

        protected override void AutomationTask()
        {
            if (CoreSettings.Instance.TraceToolMode == TraceToolMode.Basic)
            {
                // Local performance logging is turned off for the basic window path only.
                _shouldLogActionPerformanceLocally = false;
                ShowBasicTraceDependents();
            }
            else
            {
                ShowAdvancedTraceDependents();
            }
        }

        private void ShowBasicTraceDependents()
        {
            try
            {
                var provider = new MitezaTracePrecedentsDataProvider(App.GetActiveCell(), TraceType.Dependents);
                TraceForm.ShowWindowWithProvider(_app, TraceType.Dependents, provider);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ShowAdvancedTraceDependents()
        {
            // Both trace directions share the pane tagged for precedents, so an open precedents
            // pane is reused here and retargeted to dependents.
            if (TaskPaneManager.Instance.TryGetExistingTaskPane(TraceGuidHelper.LaunchTracePrecedentsTaskPaneTag, out var taskPane))
            {
                TraceEventManager.NotifyScopedBroadcast(
                    App.Handle.ToString(),
                    EventHubEventNames.TraceUiManualLaunchAndRefreshTrace,
                    this,
                    new PubSub.Message(TraceUi.TraceType.Dependents));

                if (!taskPane.Visible)
                {
                    taskPane.Visible = true;
                }

                // The pane's control handle is recorded as the dependents handle, and
                // ShouldFixDependentsFocus is set after either branch.
                TraceEventManager.TraceDependentsHandle = taskPane.Control.Handle;
            }
            else
            {
                // With no pane yet, the trace view is created first, then looked up under the
                // shared tag and shown before the broadcast, which is the reverse of the order
                // used when the pane already exists.
                TraceUi.TraceView.InitializeTraceView(TraceUi.TraceType.Dependents, App.Handle.ToString());
                if (TaskPaneManager.Instance.TryGetExistingTaskPane(TraceGuidHelper.LaunchTracePrecedentsTaskPaneTag, out taskPane))
                {
                    taskPane.Visible = true;
                }

                TraceEventManager.NotifyScopedBroadcast(
                    App.Handle.ToString(),
                    EventHubEventNames.TraceUiManualLaunchAndRefreshTrace,
                    this,
                    new PubSub.Message(TraceUi.TraceType.Dependents));

                TraceEventManager.TraceDependentsHandle = taskPane.Control.Handle;
            }
            TraceEventManager.ShouldFixDependentsFocus = true;
        }
    }
}
