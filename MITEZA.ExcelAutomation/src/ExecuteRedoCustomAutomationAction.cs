/*
 * Replays the most recent custom redo step from the undo stack manager against Excel and pushes it
 * back as an undo step, with Excel events off during the replay. For single-step entries that
 * carry an address, the target workbook and sheet are activated first, and the redo is skipped if
 * either activation fails. A failure on a protected active sheet clears that sheet's undo and redo
 * history instead of surfacing; any other failure is rethrown.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using MITEZA.Localization;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using MITEZA.ExcelWrappers;
using MITEZA.ExcelUndoCustom;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action for the "Custom Excel Redo" 
    /// </summary>
    public class ExecuteRedoCustomAutomationAction : OfficeAutomationAction
    {
        Application _app;

        public static string _redoControlName = "Redo";
        private string _redoKey = "^Y";

        /// <summary>
        /// automation for the "Redo"
        /// </summary>
        /// <param name="automationContext">automation context</param>
        public ExecuteRedoCustomAutomationAction(ExcelAutomationContext automationContext, string activityType, string category)
          : base(activityType, category, true, true, true, true, true, OfficeAutomationActionType.Shortcut)
        {
            _app = automationContext.ExcelApplication;
        }

        /// <summary>
        /// override for execution of the "Redo" 
        /// </summary>
        protected override void AutomationTask()
        {
            // Events stay off while the step is replayed so Excel event handlers do not react to
            // the replayed changes. They are turned back on before the rethrow and at the end.
            _app.EnableEvents = false;

            BaseUndoObject redoStep = UndoStackManager.Instance.GetLatestRedo() as BaseUndoObject;

            // When there is no redo step, or it is not a BaseUndoObject, local performance logging
            // is turned off and nothing else happens.
            if (redoStep != null)
            {
                additionalPerformanceLoggingContext = redoStep.FriendlyUndoName;
                _shouldLogActionPerformanceLocally = redoStep.ShouldLogPerformanceLocally;

                bool success = true;
                if (!redoStep.IsMultiStepUndo && redoStep.FullAddress != null)
                {
                    //activate workbook and sheet
                    bool activated = redoStep.ActivateWorkbook(_app);
                    // Both activation calls run before their results are combined, so the sheet is
                    // activated even when workbook activation fails.
                    bool sheetActivated = redoStep.ActivateSheet(_app);
                    success = activated && sheetActivated;
                }

                try
                {
                    if (success)
                    {
                        redoStep.ExecuteRedo(_app);
                        // Putting the step back on the undo stack lets the same change be undone
                        // again.
                        UndoStackManager.Instance.AddUndoStep(redoStep);
                    }
                }
                catch (Exception)
                {
                    Worksheet ws = (Worksheet)_app.GetActiveSheet();
                    /// Clears the Undo and the Redo stack in case the active worksheet
                    /// is protected. Makes the Undo/Redo binary if the worksheet is being protected
                    /// after undo/redo steps have been performed before that.
                    if (ws != null && ws.IsProtected)
                    {
                        UndoStackManager.Instance.ClearUndoAndRedoStacks(ws.Name);
                        // In this protected-sheet case the logging context is blanked and the
                        // exception is not rethrown.
                        additionalPerformanceLoggingContext = string.Empty;
                    }
                    else
                    {
                        // Events are restored here because the rethrow skips the final line.
                        _app.EnableEvents = true;
                        throw;
                    }
                }
            }
            else
            {
                _shouldLogActionPerformanceLocally = false;
            }
            _app.EnableEvents = true;
        }

        /// <summary>
        /// Returns true if the named sheet is already active or was found, selected and activated;
        /// returns false when no sheet has that name.
        /// </summary>
        private bool CheckSheetName(string sheetName)
        {
            bool sheetActivated = false;
            using (Worksheet activeSheet = _app.GetActiveWorksheet())
            {
                if (activeSheet.Name != sheetName)
                {
                    using (Worksheets sheets = _app.Worksheets)
                    {
                        Worksheet ws;
                        if (sheets.TryGetSheetByName(sheetName, out ws))
                        {
                            using (ws)
                            {
                                ws.Select(true);
                                ws.Activate();
                                sheetActivated = true;
                            }
                        }
                    }
                }
                else
                {
                    sheetActivated = true;
                }
            }

            return sheetActivated;
        }

        /// <summary>
        /// Same pattern for workbooks: returns true if the named workbook is already active or was
        /// found and activated, false otherwise.
        /// </summary>
        private bool CheckWorkbookName(string wbkName)
        {
            bool workbookActivated = false;
            using (Workbook activeWorkbook = _app.GetActiveWorkbook(false))
            {
                if (activeWorkbook.Name != wbkName)
                {
                    using (Workbooks workbooks = _app.Workbooks)
                    {
                        Workbook wb;
                        if (workbooks.TryGetWorkbook(wbkName, out wb))
                        {
                            wb.Activate();
                            workbookActivated = true;
                        }
                    }
                }
                else
                {
                    workbookActivated = true;
                }
            }

            return workbookActivated;
        }
  
    }
}
