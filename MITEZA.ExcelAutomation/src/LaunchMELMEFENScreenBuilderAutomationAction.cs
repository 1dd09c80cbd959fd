/*
 * Opens the screen builder page for the screen referenced by the active cell's formula, for valid
 * users only. PreAutomationTasks rejects the run with a specific exception when Excel is in edit
 * mode, no workbook or cell is active, the workbook is final or structure-protected, or the active
 * sheet is protected. AutomationTask then reads the cell formula and parses it as a screen
 * formula. It opens the browser page when the formula carries a positive screen id; errors are
 * logged and swallowed.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using LanbeLio.OfficeFormulas.FormulaBuilder;
using LanbeLio.OfficeFormulas.Screening;
using FENDALIO.Exceptions;
using FENDALIO.Settings;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    ///  Automation action for the "Launch MELMEFEN Screen Builder" activity - "LaunchMELMEFENScreenBuilderOnRightClick"
    /// </summary>
    public class LaunchMELMEFENScreenBuilderAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {
        #region Constructors...
        /// <summary>
        /// Creates a new MELMEFEN Screen Builder automation object
        /// </summary>
        /// <param name="context">Excel automation context</param>
        public LaunchMELMEFENScreenBuilderAutomationAction(ExcelAutomationContext context)
            : base(context, "LaunchMELMEFENScreenBuilderOnRightClick", "CIQSCREENBUILDER")
        {
        }
        #endregion
         
        #region Overridden methods...
        /// <summary>
        /// Users who are not valid MELMEFEN users are refused before any base checks run.
        /// </summary>
        protected override bool CanExecute()
        {
            if (!CoreSettings.Instance.IsValidMELMEFENUser)
            {
                return false;
            }
            return base.CanExecute();
        }

        protected override void PreAutomationTasks()
        {
            // Base checks run first. The checks below go in order, so the workbook-level ones run
            // only once an active workbook and cell are known to exist.
            base.PreAutomationTasks();

            if (App.IsExcelEditMode)
            {
                throw new ExcelInEditModeException();
            }

            if (!App.HasActiveWorkbook())
            {
                throw new ActiveWorkbookDoesNotExistException();
            }

            if (!App.HasActiveCell())
            {
                throw new NoActiveCellException();
            }

            using (Workbook wb = App.GetActiveWorkbook(false))
            {
                if (wb.Final)
                {
                    throw new ExcelMarkedAsFinalStateException();
                }

                if (wb.IsStructureProtected)
                {
                    throw new ProtectedWorkbookException();
                }

                Worksheet worksheet;
                // If no active worksheet is found, the sheet protection check is skipped.
                if (wb.TryGetActiveWorksheet(out worksheet))
                {
                    using (worksheet)
                    {
                        if (worksheet.IsProtected)
                        {
                            throw new ProtectedWorksheetException();
                        }
                    }
                }
            }
        }

        protected override void AutomationTask()
        {
            // Repeats the user check from CanExecute; for an invalid user the task does nothing.
            if (CoreSettings.Instance.IsValidMELMEFENUser)
            {
                try
                {
                    // An empty or missing formula ends the action silently.
                    string currentFormula = GetFormulaFromSelectionAsString();

                    // check if the formula is a valid screen id formula
                    if (!string.IsNullOrEmpty(currentFormula))
                    {
                        ScreenFormula screenFormula = new ScreenFormula(currentFormula);
                        // Only a positive screen id opens a page. For example, ScreenId 42 builds
                        // the query "&screenId=42"; zero or a negative id does nothing.
                        if (screenFormula.ScreenId > 0)
                        {
                            var browser = new Browser();
                            browser.OpenPage(Browser.linkItemId.ScreenBuilder, $"&screenId={screenFormula.ScreenId}");
                        }   
                    }
                }
                catch (Exception ex)
                {
                    // Parse or browser errors are logged and not rethrown, so the action ends
                    // normally.
                    FENDALIO.Logging.Logger.Default.Error("Error in LaunchMELMEFENScreenBuilderAutomationAction: " + ex.Message);
                }
            }
        }        

        /// <summary>
        /// Gets the formula from the active cell as a string.
        /// </summary>
        /// <returns>The formula as a string</returns>
        public string GetFormulaFromSelectionAsString()
        {
            // Returns null when there is no selection, the selection is not a range, the range
            // formula is null, or reading it throws. The selection and range are disposed in every
            // case.
            try
            {
                Selection selection;
                if (App.TryGetSelection(out selection))
                {
                    using (selection)
                    {
                        Range range;
                        if (selection.TryGetRange(out range))
                        {
                            using (range)
                            {
                                if (range.Formula != null)
                                {
                                    return range.Formula.ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error("Error getting formula from selection: " + ex.Message);
            }
            return null;
        }
        #endregion
    }
}
