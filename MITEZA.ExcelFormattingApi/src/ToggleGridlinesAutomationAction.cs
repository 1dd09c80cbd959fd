/*
 * Flips gridline display on the active Excel window as an undoable automation action.
 * PreAutomationTasks checks for an open workbook, the user's acceptance of the no-undo warning, an
 * active window and that no cell is being edited. It then snapshots the active sheet's gridline
 * state into an undo step, widened to any grouped sheets. AutomationTask inverts the window's
 * setting, and PostAutomationTasks registers the snapshot, so the three must run in that order.
 * CleanUp releases the captured sheet and window wrappers.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities.Helper;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class ToggleGridlinesAutomationAction : OfficeAutomationAction
    {
        #region Private Fields
        private ExcelAutomationContext _automationContext;
        private UndoStep _undoStep;
        private Window _window;
        private Worksheet _activeSheet;

        #endregion Private Fields

        #region Public Constructors

        public ToggleGridlinesAutomationAction(ExcelAutomationContext context) : base("ToggleGridlines", "NAVIGATION_VIEW", true, true, true, true, true, FENDALIO.Interfaces.OfficeAutomationActionType.Excel)
        {
            _automationContext = context;
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Keep undo code out of every action level method.
            if (!_automationContext.ExcelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                // Declining the warning cancels before any window or sheet is captured, so nothing
                // has changed yet.
                throw new FENDALIO.Exceptions.AutomationActionCanceledException();
            }

            if (!_automationContext.ExcelApplication.TryGetActiveWindow(out _window))
            {
                throw new NoActiveWindowException();
            }

            if (_automationContext.ExcelApplication.IsExcelEditMode)
            {
                // Raising an exception to ensure the correct, friendly exception message is thrown.
                string caption = _window.Caption;

                throw new ExcelInEditModeException();
            }

            _activeSheet = _window.ActiveSheet;
            // The snapshot is taken before AutomationTask flips the setting, so undo brings back
            // the gridline state from before the toggle.
            _undoStep = GridLineStateUndoStep.Create(_activeSheet);

            // The expanded step replaces the single-sheet one, so undo also covers the other
            // sheets grouped with the active sheet.
            _undoStep = UndoStep.ExpandAcrossCurrentGroupedSheets(_undoStep, _activeSheet);
        }

        protected override void AutomationTask()
        {
            // Relies on _window from PreAutomationTasks; a second toggle returns the original
            // value.
            _window.DisplayGridlines = !_window.DisplayGridlines;
        }

        protected override void PostAutomationTasks()
        {
            base.PostAutomationTasks();

            // Registers the snapshot from PreAutomationTasks under the localized undo label.
            UndoService.RegisterUndoStep(_automationContext.ExcelApplication, _undoStep, ResourceStrings.Excel_Undo_ToggleGridlines, true);
        }

        public override void CleanUp()
        {
            base.CleanUp();

            if (_activeSheet != null)
            {
                _activeSheet.Dispose();
            }

            if (_window != null)
            {
                _window.Dispose();
            }

            if (_activeSheet != null)
            {
                _window.Dispose();
            }
        }

        #endregion Protected Methods
    }
}
