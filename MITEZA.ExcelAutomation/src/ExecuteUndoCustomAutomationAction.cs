using System;
using FENDALIO.Logging;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelWrappers;
using MITEZA.ExcelUndoCustom;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action for the "Undo" 
    /// </summary>
    public class ExecuteUndoCustomAutomationAction : OfficeAutomationAction
    {
        Application _app;

        public static string _undoControlName = "Undo";
        private string _undoKey = "^Z";

        /// <summary>
        /// automation for the "Undo"
        /// </summary>
        /// <param name="automationContext">automation context</param>
        public ExecuteUndoCustomAutomationAction(ExcelAutomationContext automationContext, string activityType, string category)
          : base(activityType, category, true, true, true, true, true, OfficeAutomationActionType.Shortcut)
        {
            _app = automationContext.ExcelApplication;
        }

        /// <summary>
        /// override for execution of the "Undo" 
        /// </summary>
        protected override void AutomationTask()
        {
            // Events are turned off during undo; every exit path must turn them back on.
            _app.EnableEvents = false;
            BaseUndoObject bUndo = UndoStackManager.Instance.GetLatestUndo() as BaseUndoObject;

            if (bUndo != null)
            {
                additionalPerformanceLoggingContext = bUndo.FriendlyUndoName;
                _shouldLogActionPerformanceLocally = bUndo.ShouldLogPerformanceLocally;

                bool success = true;
                // Multi-step entries or entries without an address run without activating a
                // workbook or sheet first.
                if (!bUndo.IsMultiStepUndo && bUndo.FullAddress != null)
                {
                    //activate workbook and sheet
                    bool activated = bUndo.ActivateWorkbook(_app);
                    bool sheetActivated = bUndo.ActivateSheet(_app);
                    success = activated && sheetActivated;
                }

                try
                {
                    if (success)
                    {
                        bUndo.ExecuteUndo(_app);
                        // Moving the undone step onto the redo stack keeps the two stacks in step.
                        UndoStackManager.Instance.AddRedoStep(bUndo);
                    }
                }
                catch (Exception)
                {
                    // Undo history for a protected sheet is cleared and the error is swallowed;
                    // any other error is rethrown.
                    Worksheet ws = (Worksheet)_app.GetActiveSheet();
                    /// Clears the Undo and the Redo stack in case the active worksheet
                    /// is protected. Makes the Undo/Redo binary if the worksheet is being protected
                    /// after undo/redo steps have been performed before that.
                    if (ws != null && ws.IsProtected)
                    {
                        UndoStackManager.Instance.ClearUndoAndRedoStacks(ws.Name);
                    }
                    else
                    {
                        // Turned back on before rethrowing, since the line at the end would be
                        // skipped.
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
    }
}
