/*
 * Opens a trace of the active cell's precedents, either in the basic trace window or in the
 * advanced task pane, depending on the trace mode setting. PreAutomationTasks throws for edit
 * mode, no active workbook, a final or structure-protected workbook, a protected active worksheet,
 * a missing active cell, or an active cell without a formula. AutomationTask then chooses the
 * path. The advanced path creates or reuses the shared trace pane and broadcasts a
 * launch-and-refresh request for precedents to it.
 */
using System;
using LanbeLio.Excel.Trace;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.Trace;


namespace MITEZA.TraceApi
{
    public class LaunchTracePrecedentsAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {

        /// <summary>
        /// Holds the context's Excel application, which the basic path passes to the trace window.
        /// </summary>
        private Application _app = null;

        public LaunchTracePrecedentsAutomationAction(ExcelAutomationContext context)
            : base(context, TraceGuidHelper.LaunchTracePrecedentsTaskPaneTag, "PRODUCTIVITY")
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
                    // Precedents are checked only as the presence of a formula; unlike the
                    // dependents action, no test for actual references is made before launching.
                    if (!cell.HasFormula)
                        throw new NoSelectionException(ResourceStrings.Excel_ShortCutKeys_TracePrecedents_NoRefs);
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
                ShowBasicTracePrecedents();
            }
            else
            {
                ShowAdvancedTracePrecedents();
            }
        }

        private void ShowBasicTracePrecedents()
        {
            try
            {
                var provider = new MitezaTracePrecedentsDataProvider(App.GetActiveCell(), TraceType.Precedents);
                TraceForm.ShowWindowWithProvider(_app, TraceType.Precedents, provider);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ShowAdvancedTracePrecedents()
        {
            
            // An existing pane is retargeted by broadcast before it is made visible, so a
            // broadcast that throws leaves the pane's visibility unchanged.
            if (TaskPaneManager.Instance.TryGetExistingTaskPane(TraceGuidHelper.LaunchTracePrecedentsTaskPaneTag, out var taskPane))
            {
                TraceEventManager.NotifyScopedBroadcast(
                    App.Handle.ToString(),
                    EventHubEventNames.TraceUiManualLaunchAndRefreshTrace,
                    this,
                    new PubSub.Message(TraceUi.TraceType.Precedents));

                if (!taskPane.Visible)
                {
                    taskPane.Visible = true;
                }

                TraceEventManager.TracePrecedentsHandle = taskPane.Control.Handle;
            }
            else
            {
                // With no pane yet, the view is created, looked up by the shared tag and shown
                // before the broadcast.
                TraceUi.TraceView.InitializeTraceView(TraceUi.TraceType.Precedents, App.Handle.ToString());
                if (TaskPaneManager.Instance.TryGetExistingTaskPane(TraceGuidHelper.LaunchTracePrecedentsTaskPaneTag, out taskPane))
                {
                    taskPane.Visible = true;
                }

                try
                {
                    TraceEventManager.NotifyScopedBroadcast(
                        App.Handle.ToString(),
                        EventHubEventNames.TraceUiManualLaunchAndRefreshTrace,
                        this,
                        new PubSub.Message(TraceUi.TraceType.Precedents));
                }
                catch(NoSelectionException)
                {
                    // A NoSelectionException from the broadcast hides the pane that was just shown
                    // and then propagates, so a failed trace does not leave a new pane open; the
                    // handle and focus flag are not set in that case.
                    taskPane.Visible = false;
                    throw;
                }
                TraceEventManager.TracePrecedentsHandle = taskPane.Control.Handle;
            }
            // Set after either advanced branch completes, alongside the stored precedents handle.
            TraceEventManager.ShouldFixPrecedentsFocus = true;
        }
    }
}
