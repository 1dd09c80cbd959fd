using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using FENDALIO.Exceptions;
using FENDALIO.Settings;
using LanbeLio.OfficeFormulas.FormulaBuilder;
using LanbeLio.OfficeFormulas;
using FENDALIO.Logging;

namespace MITEZA.ExcelAutomation
{
    /// <summary>
    /// Automation action for the "Launch MELMEFEN Formula Builder" activity - "LaunchMELMEFENFormulaBuilder"
    /// </summary>
    public class LaunchFormulaBuilderAutomationAction : OfficeWelrinixExcelAddinAutomationAction
    {
        /// <summary>
        /// Indicates whether the action is launched from right click (with pre-selected formula)
        /// </summary>
        private readonly bool _isLaunchedFromRightClick;
        
        /// <summary>
        /// Creates a new MELMEFEN Formula Builder automation object
        /// </summary>
        /// <param name="context">Excel automation context</param>
        /// <param name="isLaunchedFromRightClick">true if the action is launched from right click (with pre-selected formula)</param>
        public LaunchFormulaBuilderAutomationAction(ExcelAutomationContext context, bool isLaunchedFromRightClick = false)
            : base(context, "LaunchMELMEFENFormulaBuilder", "CIQFORMULABUILDER")
        {
            // Decides whether AutomationTask opens an empty form or one prefilled from the active
            // cell.
            _isLaunchedFromRightClick = isLaunchedFromRightClick;
        }
        
        protected override bool CanExecute()
        {
            if (!CoreSettings.Instance.IsValidMELMEFENUser)
            {
                return false;
            }
            return base.CanExecute();
        }

        /// <summary>
        /// Overridden to add validation for Excel conditions
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Edit mode, missing workbook and missing cell are checked before the workbook is
            // opened.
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

            // Safe to fetch without a null check because HasActiveWorkbook was checked just above.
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

                // Initialize FormulaBuilder if not already initialized
                if (!InitializationManager.Default.IsRefDataInitialized)
                {
                    // Runs inside PreAutomationTasks, so a failure to initialize stops the action
                    // before the form is shown.
                    InitializationManager.Default.EnsureInitialized();
                }
            }
        }

        /// <summary>
        /// Executes the automation task
        /// </summary>
        protected override void AutomationTask()
        {
            // Checked again because the user status may change between CanExecute and the run.
            if (CoreSettings.Instance.IsValidMELMEFENUser)
            {
                try
                {
                    if (_isLaunchedFromRightClick)
                    {
                        // Launch form with pre-selected formula from active cell
                        string currentFormula = GetFormulaFromSelectionAsString();
                        // From a right-click, nothing opens if the cell text is empty or does not
                        // parse as a formula.
                        if (!string.IsNullOrEmpty(currentFormula) && Formula.TryParse(currentFormula, out IFormula parsedFormula))
                        {
                            FormulaBuilderManager.Default.ShowForm(parsedFormula);
                        }
                    }
                    else
                    {
                        // Launch empty form
                        FormulaBuilderManager.Default.ShowForm();
                    }
                }
                catch (Exception ex)
                {
                    FENDALIO.Logging.Logger.Default.Error("Error launching Formula Builder: " + ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Gets the formula from the active cell as a string.
        /// </summary>
        /// <returns>The formula as a string</returns>
        public string GetFormulaFromSelectionAsString()
        {
            // Returns null when there is no selection, no range, no formula, or on error.
            try
            {
                FENDALIO.ExcelWrappers.Selection selection;
                if (App.TryGetSelection(out selection))
                {
                    using (selection)
                    {
                        FENDALIO.ExcelWrappers.Range range;
                        if (selection.TryGetRange(out range))
                        {
                            using (range)
                            {
                                if (range.Formula != null)
                                {
                                    return range.Formula?.ToString();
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
    }
}
