/*
 * Applies a stored scenario to the active Excel workbook as an undoable automation action.
 * PreAutomationTasks rejects the request when there is no active workbook, the workbook cannot be
 * copied, is marked final or has a protected structure, or the active sheet is protected, and then
 * asks the scenario to validate itself. AutomationTask applies the scenario, registers the
 * returned undo step and reselects the sheet that was active beforehand. Any failure during apply
 * is reported as ScenarioApplyFailedException.
 */
using FENDALIO.Exceptions;
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.ComWrappers;
using MITEZA.Scenarios;
using FENDALIO.ExcelUndo;
using System;

namespace MITEZA.ScenariosApi
{
    public class ApplyScenarioAutomationAction : ExcelAutomationAction
    {
        #region Prviate Var
        
       /// <summary>
       /// Taken from the automation context at construction and used by both the checks and the
       /// apply step.
       /// </summary>
       Application _application;
        ScenarioData _scenarioData;
        #endregion Private Var

        #region Constructors

        public ApplyScenarioAutomationAction(ExcelAutomationContext excelAutomationContext, ScenarioData scenarioData)
            : base(excelAutomationContext, "ApplyScenario", "PRODUCTIVITY")
        {
            _application = excelAutomationContext.ExcelApplication;
            _scenarioData = scenarioData;
        }

        #endregion Constructors

        #region Helper Methods

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // Checked before GetActiveWorkbook so that the later calls always have a workbook to
            // wrap.
            if (!_application.HasActiveWorkbook())
            {
                throw new ActiveWorkbookDoesNotExistException();
            }

            using (Workbook activeWorkbook = _application.GetActiveWorkbook(false))
            {
                // A workbook that is not copyable cancels the action rather than raising a state
                // error.
                if (!DatasheetHelper.IsWorkbookCopyable(activeWorkbook, true))
                {
                    throw new AutomationActionCanceledException();
                }

                if (activeWorkbook.Final)
                {
                    throw new ExcelMarkedAsFinalStateException();
                }

                if (activeWorkbook.IsStructureProtected)
                {
                    throw new ProtectedWorkbookException();
                }
                Worksheet activeWorksheet;
                // With no active worksheet the protection check is skipped and validation still
                // runs.
                if (activeWorkbook.TryGetActiveWorksheet(out activeWorksheet))
                {
                    using (activeWorksheet)
                    {
                        if (activeWorksheet.IsProtected)
                        {
                            throw new ProtectedWorksheetException();
                        }
                    }
                }

                // Runs only after every workbook and sheet check has passed, while the workbook
                // wrapper is still open.
                _scenarioData.ApplyValidation(_application);
            }
        }

        protected override void AutomationTask()
        {
            try
            {
                // Captured before Apply so the sheet that was active beforehand can be reselected
                // afterwards; it stays null when there is none.
                Worksheet ws;
                // Get active worksheet if exists 
                _application.TryGetActiveWorkSheet(out ws);

                using (Workbook workbook = _application.GetActiveWorkbook(false))
                {
                    UndoStepAggregate undoStep = _scenarioData.Apply(_application, workbook);
                    // Registering the aggregate step lets the whole apply be undone as one "Apply
                    // Scenario" entry.
                    UndoService.RegisterUndoStep(_application, undoStep, "Apply Scenario", true);
                }

                // Select applied sheet 
                if (ws != null)
                {
                    // The wrapper is disposed right after the reselect because nothing else holds
                    // it.
                    ws.Select(true);
                    ws.Dispose();
                }
            }
            catch(Exception)
            {
                // Every exception from apply, undo registration or reselect is replaced by this
                // one, and the original exception is not passed on.
                throw new ScenarioApplyFailedException();
            }
        }

        /// <summary>
        /// Clean up resources
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }
        #endregion Helper Methods
    }

    /// <summary>
    /// Carries the fixed message "Applying Scenario failed." for any apply error.
    /// </summary>
    public class ScenarioApplyFailedException : FENDALIOException
    {
        /// <summary>
        /// The exception that is thrown when Applying Scenario Failed.
        /// </summary>
        public ScenarioApplyFailedException()
            : base("Applying Scenario failed.")
        {
        }
    }
}
