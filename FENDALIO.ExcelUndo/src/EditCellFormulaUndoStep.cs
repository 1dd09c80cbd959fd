/*
 * Stores a cell address and the formula that cell had, and writes that formula back on undo. Only
 * the two strings are kept; no worksheet is persisted.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Localization;
using FENDALIO.Logging;
using System;

namespace FENDALIO.ExcelUndo
{
    public class EditCellFormulaUndoStep : UndoStep
    {
        private string _address;
        private string _oldFormula;

        private EditCellFormulaUndoStep(string address, string oldFormula)
        {
            _address = address;
            _oldFormula = oldFormula;
        }

        public static UndoStep Create(string address, string oldFormula)
        {
            // Whitespace-only addresses are rejected as well as null or empty ones. oldFormula is
            // not checked and is stored as given.
            if (string.IsNullOrWhiteSpace(address))
            {
                throw new ArgumentNullException("address", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }
            try
            {
                return new EditCellFormulaUndoStep(address, oldFormula);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of EditCellFormulaUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            // The address is resolved through the application rather than persistedWorksheet, and
            // the formula is written to that range's single cell.
            using (var range = application.GetRange(_address))
            using (var singleCell = range.SingleCell)
                singleCell.Formula = _oldFormula;
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // Returns null, so no copy of this step is made for another worksheet.
            return null;
        }
    }
}
