/*
 * Writes into the cells starting at the active cell a formula that refers back to each copied
 * Excel cell, laid out either as copied or transposed. PreAutomationTasks reads the copied range
 * from the clipboard and trims a whole-row or whole-column copy to the used range. It then takes
 * the target's top-left cell, rejects an unsaved source workbook or a protected target, and builds
 * the non-contiguous helper, throwing AutomationActionException on any failure before a cell is
 * written. AutomationTask shows the options dialog, snapshots the target area for undo when undo
 * is on, writes the formulas and registers the undo step. CleanUp disposes the ranges and the
 * workbook that the fields carry between these phases.
 */
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelUndo;
using FENDALIO.OfficeAutomation;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.UsageTracking;
using System;
using MITEZA.Localization;
using System.Windows.Controls;
using MITEZA.ExcelCopyPasteUi;
using System.Windows.Forms;
using MITEZA.ExcelCopyPaste;
using FENDALIO.Utilities.Helper;

namespace MITEZA.ExcelCopyPasteApi
{
    public class PasteCellReferencesAutomationAction : OfficeAutomationAction
    {
        #region Fields        

        /// <summary>
        /// Excel application from the context, used for clipboard reads, the active range,
        /// Intersect and undo registration.
        /// </summary>
        private readonly FENDALIO.ExcelWrappers.Application _application;
        /// <summary>
        /// Workbook that owns the copied cells; its Path must be non-empty and its Name goes into
        /// every reference formula.
        /// </summary>
        private Workbook _sourceWorkbook;
        /// <summary>
        /// Top-left cell of the active range; every write is an offset from it, so the size of the
        /// user's selection does not limit the paste.
        /// </summary>
        private Range _pasteTarget;
        /// <summary>
        /// Copied range after trimming; it sets the row and column counts of the paste and supplies
        /// each source address.
        /// </summary>
        private Range _sourceCells;
        /// <summary>
        /// Built from the same application, target, workbook and source; when it reports
        /// IsNonContiguous it does the paste in place of the loops here and is cleaned up
        /// afterwards.
        /// </summary>
        private PasteCellReferencesNC _pasteCellReferencesNC;
        /// <summary>
        /// Set in AutomationTask from the registry setting; it controls both taking the undo
        /// snapshot and registering it.
        /// </summary>
        private bool _undoEnabled;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">ExcelAutomationContext instance</param>
        public PasteCellReferencesAutomationAction(ExcelAutomationContext context) :
            base("PasteCellReferences", "COPY_PASTE",
                true, true, true, true, true, OfficeAutomationActionType.ExcelAction)
        {
            _application = context.ExcelApplication;
        }

        #endregion Constructors

        /// <summary>
        /// PreAutomation Task for Paste Cell References
        /// </summary>
        protected override void PreAutomationTasks()
        {
            // The base tasks run first, so the checks below only start once they have completed.
            base.PreAutomationTasks();

            // CanExecute treats a null clipboard range, or an ArgumentNullException while reading
            // it, as nothing having been copied.
            if (!CanExecute())
            {
                throw new AutomationActionException(ResourceStrings.Excel_PasteCellReferences_Copy_Not_Issued);
            }

            // The clipboard is read again here because the range read in CanExecute was disposed
            // there; this one is kept until CleanUp.
            _sourceCells = ExcelClipboardHelper.Default.GetRange(_application);

            // A whole-row or whole-column copy is replaced by its part inside the used range, so
            // the loops below visit only cells of the used range.
            _sourceCells = ReplaceWholeRowOrColumn(_sourceCells);

            using (Range activeRange = _application.GetActiveRange())
            {
                // If the active range has the same address text as the copied range, the user has
                // not moved to a target, so nothing is pasted.
                if (activeRange.Address.ToString() == _sourceCells.Address.ToString())
                {
                    //Active cell and pasted cell are same 
                    throw new AutomationActionException(ResourceStrings.Excel_PasteCellReferences_Target_Not_Chosen);
                }

                // Only the top-left cell of the active range is kept as the paste anchor.
                _pasteTarget = activeRange.GetCell(1, 1);
            }

            // The worksheet wrapper is released at once, but the workbook is kept in a field until
            // CleanUp.
            using (Worksheet sheet = _sourceCells.Worksheet)
            {
                _sourceWorkbook = sheet.Workbook;
            }

            // An empty Path is rejected before any cell is written.
            if (string.IsNullOrEmpty(_sourceWorkbook.Path))
            {
                throw new AutomationActionException(ResourceStrings.Excel_PasteCellReferences_Workbook_Not_Saved);
            }

            // Protection is checked before any write, so a protected sheet, workbook structure or
            // window layout stops the command with no partial paste.
            using (Worksheet targetSheet = _pasteTarget.Worksheet)
            using (Workbook targetWorkbook = targetSheet.Workbook)
            {
                if (targetSheet.IsProtected)
                {
                    throw new AutomationActionException(ResourceStrings.Excel_PasteCellReferences_Sheet_Is_Protected);
                }
                if (targetWorkbook.ProtectStructure || targetWorkbook.AreWindowsProtected)
                {
                    throw new AutomationActionException(ResourceStrings.Excel_PasteCellReferences_Book_Is_Protected);
                }
            }

            // Created only after every check has passed, so the helper always receives a validated
            // target and source.
            _pasteCellReferencesNC = new PasteCellReferencesNC(_application, _pasteTarget, _sourceWorkbook, _sourceCells);
        }

        /// <summary>
        /// Returns the same object when the copy is not a whole row or column. Otherwise it
        /// intersects the copy with the used range; for example, column B of a sheet whose used
        /// range is A1:D20 becomes B1:B20.
        /// </summary>
        private Range ReplaceWholeRowOrColumn(Range sourceCells)
        {
            Range source = null;
            if (!sourceCells.IsEntireRow && !sourceCells.IsEntireColumn)
            {
                source = sourceCells;
            }
            else
            {
                using (Worksheet ws = sourceCells.Worksheet)
                using (Range usedRange = ws.UsedRange)
                {
                    // Intersect gives null when the copied rows or columns lie wholly outside the
                    // used range, and that case is reported as if nothing had been copied.
                    source = _application.Intersect(usedRange, sourceCells);
                    if (source == null)
                    {
                        throw new AutomationActionException(ResourceStrings.Excel_PasteCellReferences_Copy_Not_Issued);
                    }
                    // The trimmed range is copied again so that the clipboard holds it rather than
                    // the whole rows or columns.
                    source.Copy();
                    // The caller overwrites its field with the returned range, so the original
                    // whole-row or whole-column wrapper is disposed here.
                    sourceCells.Dispose();
                }
            }
            return source;
        }

        /// <summary>
        /// SubMethod to check if a command can execute
        /// </summary>
        /// <returns></returns>
        protected override bool CanExecute()
        {
            // Reads the clipboard range only to test it; the using block releases it at once.
            try
            {
                using (Range testExcelClipBoard = ExcelClipboardHelper.Default.GetRange(_application))
                {
                    return (testExcelClipBoard != null);
                }
            }
            catch (ArgumentNullException)
            {
                return false;
            }
        }

        /// <summary>
        /// This method shows a user prompt and provides user options on paste cell references.        
        /// </summary>
        protected override void AutomationTask()
        {
            // The dialog collects the layout and blank-cell options; Cancel returns without
            // writing anything or registering undo.
            PasteCellReferencesOptionView view = new PasteCellReferencesOptionView();
            DialogResult result = view.ShowOfficeDialog();
            if (result == DialogResult.Cancel)
            {
                return;
            }

            // Wrap, skip-blanks and replacement text are read from static members of the view
            // model type, whereas the normal/transpose choice is read from the dialog's own view
            // model instance below.
            var pasteCellReferencesBlankCellOptions = new PasteCellReferencesBlankCellOptions(PasteCellReferencesOptionViewModel.WrapCells, PasteCellReferencesOptionViewModel.SkipBlanks, PasteCellReferencesOptionViewModel.BlankReplaceText);
            UndoStep undoStep = null;

            // Undo is on only when the registry setting that disables quick-key undo equals
            // Disabled.
            _undoEnabled = RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Disabled;

            // The row and column counts come from the two dimensions of the source's address
            // array.
            GetSourceArrayDims(_sourceCells, out int rows, out int columns);

            bool pasteNormal = false;

            // The dialog's content must be a Grid whose DataContext is the options view model;
            // otherwise an InvalidCastException is thrown after the dialog closes but before any
            // cell is written.
            if (view.Content is Grid grid)
            {
                if (grid.DataContext is PasteCellReferencesOptionViewModel viewModel)
                {
                    pasteNormal = viewModel.PasteNormal;

                }
                else
                {
                    //Not available
                    throw new InvalidCastException();
                }
            }
            else
            {
                //Not available
                throw new InvalidCastException();
            }

            // The undo snapshot covers rows by columns from the target; for a 2-row by 3-column
            // copy pasted at C5 that is C5:E6, and it is taken before the paste overwrites those
            // cells.
            if (pasteNormal)
            {
                if (_undoEnabled)
                {
                    using (Worksheet targetSheet = _pasteTarget.Worksheet)
                    using (Range undoTarget = targetSheet.GetRange(_pasteTarget.Row, _pasteTarget.Column,
                        _pasteTarget.Row + rows - 1, _pasteTarget.Column + columns - 1))
                    {
                        undoStep = RangeUndoStep.Create(undoTarget);
                    }
                }
                // Writes the reference formulas in the copied layout.
                PasteCellReferencesNormal(_sourceCells, rows, columns, pasteCellReferencesBlankCellOptions);
            }
            else
            {
                // Transposed output swaps the counts: the same 2 by 3 copy at C5 fills C5:D7, so
                // the snapshot is taken over that area instead.
                if (_undoEnabled)
                {
                    using (Worksheet targetSheet = _pasteTarget.Worksheet)
                    using (Range undoTarget = targetSheet.GetRange(_pasteTarget.Row, _pasteTarget.Column,
                        _pasteTarget.Row + columns - 1, _pasteTarget.Column + rows - 1))
                    {
                        undoStep = RangeUndoStep.Create(undoTarget);
                    }
                }
                // Writes the reference formulas with rows and columns swapped.
                PasteCellReferencesTranspose(_sourceCells, rows, columns, pasteCellReferencesBlankCellOptions);
            }

            // The non-contiguous helper's cleanup runs after its paste has finished.
            if (_pasteCellReferencesNC.IsNonContiguous)
            {
                _pasteCellReferencesNC.CleanNCUseCase();
            }

            // The snapshot taken before the paste is registered under the paste-cell-references
            // undo label and then disposed.
            if (undoStep != null && _undoEnabled)
            {
                UndoService.RegisterUndoStep(_application, undoStep, ResourceStrings.Excel_Undo_PasteCellReferences, true);
                undoStep.Dispose();
            }
        }

        /// <summary>
        /// SubMethod to clean up the objects after PostAutomationTasks
        /// </summary>
        public override void CleanUp()
        {
            // Releases the wrappers that the fields carried from PreAutomationTasks to
            // AutomationTask, then runs the base cleanup last.
            if (_pasteTarget != null)
            {
                _pasteTarget.Dispose();
                _pasteTarget = null;
            }

            if (_sourceWorkbook != null)
            {
                _sourceWorkbook.Dispose();
            }

            if (_sourceCells != null)
            {
                _sourceCells.Dispose();
                _sourceCells = null;
            }

            base.CleanUp();
        }

        /// <summary>
        /// SubMethod to fetch the Row and Column counts
        /// </summary>
        /// <param name="sourceCells">selection</param>
        /// <param name="rows">number of rows</param>
        /// <param name="columns">number of columns</param>
        private void GetSourceArrayDims(Range sourceCells, out int rows, out int columns)
        {
            // Dimension 0 of the address array gives the rows and dimension 1 the columns.
            Array sourceAddressArray = sourceCells.AddressArray;
            rows = sourceAddressArray.GetLength(0);
            columns = sourceAddressArray.GetLength(1);
        }

        /// <summary>
        /// SubMethod to paste with Cell References Normally
        /// </summary>
        /// <param name="sourceCells">Selection</param>
        /// <param name="rows">no of rows</param>
        /// <param name="columns">no of columns</param>
        /// <param name="blankCellOptions">paste keeping the blank cells</param>
        private void PasteCellReferencesNormal(Range sourceCells, int rows, int columns, PasteCellReferencesBlankCellOptions blankCellOptions)
        {
            // A non-contiguous copy is written entirely by the helper; the loop below handles a
            // single block.
            if (_pasteCellReferencesNC.IsNonContiguous)
            {
                _pasteCellReferencesNC.PasteCellReferencesNormalNC(blankCellOptions);
            }
            else
            {
                // The source workbook's name goes in square brackets in every formula, so each
                // reference names that workbook.
                string sourceBook = _sourceWorkbook.Name;
                using (Worksheet sourceWorksheet = sourceCells.Worksheet)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < columns; j++)
                        {
                            // The target cell is not in the using block because
                            // HandlePossibleBlankCell may hand back a different reference, or
                            // null, which is disposed after the block.
                            Range targetCell = _pasteTarget.GetCellAtOffset(i, j);
                            using (Range sourceCell = sourceCells.GetCellAtOffset(i, j))
                            using (Range sourceCellFormula = sourceWorksheet.GetRange(sourceCell.Address.ToString()))
                            {
                                // Builds the formula from ='[workbook name] followed by the source
                                // cell's address text with its first character removed.
                                targetCell.Formula = $"='[{sourceBook}]{sourceCell.Address.ToString().Substring(1)}";
                                // The source's number format is copied so that the referenced
                                // value is displayed as it is in the source.
                                targetCell.NumberFormat = sourceCellFormula.NumberFormat;
                                string textFormula = sourceCellFormula.Formula.ToString();
                                // The source cell's formula text decides whether the blank-cell
                                // options change or replace what was just written.
                                targetCell = blankCellOptions.HandlePossibleBlankCell(targetCell, textFormula);
                            }
                            targetCell?.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SubMethod to paste with Cell References with Transpose
        /// </summary>
        /// <param name="sourceCells">Selection</param>
        /// <param name="rows">no of rows</param>
        /// <param name="columns">no of columns</param>
        /// <param name="blankCellOptions">paste keeping the blank cells</param>
        private void PasteCellReferencesTranspose(Range sourceCells, int rows, int columns, PasteCellReferencesBlankCellOptions blankCellOptions)
        {
            // Same steps as the normal paste, except that each source offset (i, j) is written at
            // target offset (j, i).
            if (_pasteCellReferencesNC.IsNonContiguous)
            {
                _pasteCellReferencesNC.PasteCellReferencesTransposeNC(blankCellOptions);
            }
            else
            {
                string sourceBook = _sourceWorkbook.Name;

                using (Worksheet sourceWorksheet = sourceCells.Worksheet)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < columns; j++)
                        {
                            // Source row 0, column 2 is written to target row 2, column 0, which
                            // turns rows into columns.
                            Range targetCell = _pasteTarget.GetCellAtOffset(j, i);
                            using (Range sourceCell = sourceCells.GetCellAtOffset(i, j))
                            using (Range sourceCellFormula = sourceWorksheet.GetRange(sourceCell.Address.ToString()))
                            {
                                targetCell.Formula = $"='[{sourceBook}]{sourceCell.Address.ToString().Substring(1)}";
                                targetCell.NumberFormat = sourceCellFormula.NumberFormat;
                                string textFormula = sourceCellFormula.Formula.ToString();
                                targetCell = blankCellOptions.HandlePossibleBlankCell(targetCell, textFormula);
                            }
                            targetCell?.Dispose();
                        }
                    }
                }
            }
        }
    }
}
