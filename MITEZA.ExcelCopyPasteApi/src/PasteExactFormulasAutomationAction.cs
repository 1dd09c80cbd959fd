/*
 * Copies the formula text of copied Excel cells unchanged, together with number formats, into the
 * cells starting at the active cell, either as copied or transposed. PreAutomationTasks reads and
 * trims the copied range, fixes the top-left target cell, rejects an unsaved source workbook or a
 * protected target and builds the non-contiguous helper. AutomationTask releases the shared mutex
 * while the options dialog is open, snapshots the target area for undo when undo is on, writes the
 * formulas and registers the undo step. CleanUp disposes the ranges and workbook carried in fields
 * between the phases.
 */
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using MITEZA.Localization;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.UsageTracking;
using System;
using MITEZA.ExcelCopyPasteUi;
using System.Windows.Controls;
using System.Windows.Forms;
using FENDALIO.Utilities.Helper;
using FENDALIO.ExcelUndo;
using MITEZA.ExcelCopyPaste;

namespace MITEZA.ExcelCopyPasteApi
{
    public class PasteExactFormulasAutomationAction : FENDALIO.OfficeAutomation.OfficeAutomationAction
    {
        #region Fields

        /// <summary>
        /// Excel application from the context, used for clipboard reads, the active range,
        /// Intersect and undo registration.
        /// </summary>
        private readonly FENDALIO.ExcelWrappers.Application _application;
        private Workbook _sourceWorkbook;
        /// <summary>
        /// Top-left cell of the active range; every write is an offset from it.
        /// </summary>
        private Range _pasteTarget;
        /// <summary>
        /// Copied range after trimming; it sets the paste size and supplies each source formula.
        /// </summary>
        private Range _sourceCells;
        /// <summary>
        /// When it reports IsNonContiguous this helper does the paste in place of the loops here
        /// and is cleaned up afterwards.
        /// </summary>
        private PasteExactFormulasNC _pasteExactFormulasNC;
        private string _keyCombination = string.Empty;
        /// <summary>
        /// Controls both taking and registering the undo snapshot.
        /// </summary>
        private bool _undoEnabled;

        #endregion Fields

        #region Constructors
        public PasteExactFormulasAutomationAction(ExcelAutomationContext context) :
            base("PasteExactFormulas", "COPY_PASTE",
                true, true, true, true, true, OfficeAutomationActionType.ExcelAction)
        {
            _application = context.ExcelApplication;
        }
        #endregion

        /// <summary>
        /// PreAutomation Task for Paste Exact Formulas
        /// </summary>
        protected override void PreAutomationTasks()
        {
            // The base tasks run before the clipboard and target checks.
            base.PreAutomationTasks();

            // A null clipboard range, or an ArgumentNullException while reading it, means nothing
            // has been copied.
            if (!CanExecute())
            {
                throw new AutomationActionException(ResourceStrings.Excel_PasteExactFormulas_Copy_Not_Issued);
            }

            _sourceCells = ExcelClipboardHelper.Default.GetRange(_application);

            // A whole-row or whole-column copy is cut to its part inside the used range, so the
            // loops visit only used cells.
            _sourceCells = ReplaceWholeRowOrColumn(_sourceCells);

            using (Range activeRange = _application.GetActiveRange())
            {
                // If the active range has the same address text as the copied range, no separate
                // target was chosen.
                if (activeRange.Address.ToString() == _sourceCells.Address.ToString())
                {
                    //Active cell and pasted cell are same 
                    throw new AutomationActionException(ResourceStrings.Excel_PasteExactFormulas_Target_Not_Chosen);
                }

                // Only the top-left cell of the active range is kept as the paste anchor.
                _pasteTarget = activeRange.GetCell(1, 1);
            }

            using (Worksheet sheet = _sourceCells.Worksheet)
            {
                _sourceWorkbook = sheet.Workbook;
            }

            // An empty Path is rejected before any cell is written.
            if (string.IsNullOrEmpty(_sourceWorkbook.Path))
            {
                throw new AutomationActionException(ResourceStrings.Excel_PasteExactFormulas_Workbook_Not_Saved);
            }

            using (Worksheet targetSheet = _pasteTarget.Worksheet)
            using (Workbook targetWorkbook = targetSheet.Workbook)
            {

                // Protection is checked before writing, so a protected target never receives a
                // partial paste.
                if (targetSheet.IsProtected)
                {
                    throw new AutomationActionException(ResourceStrings.Excel_PasteExactFormulas_Sheet_Is_Protected);
                }
                if (targetWorkbook.ProtectStructure || targetWorkbook.AreWindowsProtected)
                {
                    throw new AutomationActionException(ResourceStrings.Excel_PasteExactFormulas_Book_Is_Protected);
                }
            }

            // Created only after every check has passed.
            _pasteExactFormulasNC = new PasteExactFormulasNC(_application, _pasteTarget, _sourceWorkbook, _sourceCells);
        }

        /// <summary>
        /// Returns the same object unless the copy is a whole row or column; in that case the copy
        /// is intersected with the used range, copied again to the clipboard and the original
        /// wrapper is disposed, because the caller replaces its field with the result.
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
                    source = _application.Intersect(usedRange, sourceCells);
                    if (source == null)
                    {
                        // A null intersection means the copied rows or columns hold nothing in the
                        // used range.
                        throw new AutomationActionException(ResourceStrings.Excel_PasteExactFormulas_Copy_Not_Issued);
                    }
                    source.Copy();
                    sourceCells.Dispose();
                }
            }
            return source;
        }

        /// <summary>
        /// SubMethod to check if a command can execute
        /// </summary>
        /// <returns>CanExecute flag</returns>
        protected override bool CanExecute()
        {
            try
            {
                // The tested range is released at once; PreAutomationTasks reads the clipboard
                // again afterwards.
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

        protected override void AutomationTask()
        {
            PasteExactFormulasOptionView view = new PasteExactFormulasOptionView();

            //Release the Mutex lock before show the Dialog
            _mutex?.ReleaseMutex();
            // Holding the mutex while the modal dialog waits for the user would block any other
            // waiter for as long as the dialog stays open.
            DialogResult result = view.ShowOfficeDialog();
            //Wait till 10 seconds for an exclusive lock on the Mutex object to be acquired by this instance for writing output          
            _mutex?.WaitOne(10000);
            if (result == DialogResult.Cancel)
            {
                // Cancel ends the command by throwing a cancellation exception before any undo
                // snapshot or write.
                throw new AutomationActionCanceledException("");
            }

            UndoStep undoStep = null;

            // Undo is on only when the registry setting that disables quick-key undo equals
            // Disabled.
            _undoEnabled = RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Disabled;
            GetSourceArrayDims(_sourceCells, out int rows, out int columns);

            bool pasteNormal = false;

            // Without a Grid whose DataContext is the options view model, an InvalidCastException
            // is thrown before any write.
            if (view.Content is Grid grid)
            {
                if (grid.DataContext is PasteExactFormulasOptionViewModel viewModel)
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
            
            // In the normal layout the snapshot covers rows by columns from the target; a 3-row by
            // 2-column copy pasted at B2 gives B2:C4.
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
                PasteFormulasNormal(_sourceCells, rows, columns);
            }
            else
            {
                // Transposed output swaps the counts, so the same copy at B2 is snapshotted as
                // B2:D3.
                if (_undoEnabled)
                {
                    using (Worksheet targetSheet = _pasteTarget.Worksheet)

                    using (Range undoTarget = targetSheet.GetRange(_pasteTarget.Row, _pasteTarget.Column,
                        _pasteTarget.Row + columns - 1, _pasteTarget.Column + rows - 1))
                    {
                        undoStep = RangeUndoStep.Create(undoTarget);
                    }
                }
                PasteFormulasTranspose(_sourceCells, rows, columns);
            }
                      
            // The non-contiguous helper's cleanup runs only after its paste has finished.
            if (_pasteExactFormulasNC.IsNonContiguous)
            {
                _pasteExactFormulasNC.CleanNCUseCase();
            }

            // The snapshot taken before the paste is registered under the paste-exact-formulas
            // undo label and then disposed.
            if (undoStep != null && _undoEnabled)
            {
                UndoService.RegisterUndoStep(_application, undoStep, ResourceStrings.Excel_Undo_PasteExactFormulas, true);
                undoStep.Dispose();
            }
        }

        /// <summary>
        /// SubMethod to clean up the objects after PostAutomationTasks
        /// </summary>
        public override void CleanUp()
        {
            // Releases the wrappers held since PreAutomationTasks and runs the base cleanup last.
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
        /// SubMethod to paste with formulas in normal way
        /// </summary>
        /// <param name="sourceCells">Selection</param>
        /// <param name="rows">no of rows</param>
        /// <param name="columns">no of columns</param>
        private void PasteFormulasNormal(Range sourceCells, int rows, int columns)
        {
            // A non-contiguous copy is written entirely by the helper; the loop below handles a
            // single block.
            if (_pasteExactFormulasNC.IsNonContiguous)
            {
                _pasteExactFormulasNC.PasteFormulasNormalNC();
            }
            else
            {
                using (Worksheet sourceWorksheet = sourceCells.Worksheet)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < columns; j++)
                        {
                            using (Range sourceCell = sourceCells.GetCellAtOffset(i, j))
                            using (Range targetCell = _pasteTarget.GetCellAtOffset(i, j))
                            using (Range sourceCellFormula = sourceWorksheet.GetRange(sourceCell.Address.ToString()))
                            {
                                // The formula text is assigned unchanged, so a relative reference
                                // such as =A1 still reads =A1 in the target instead of shifting
                                // the way an ordinary paste would.
                                targetCell.Formula = sourceCellFormula.Formula;
                                targetCell.NumberFormat = sourceCellFormula.NumberFormat;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SubMethod to paste with formulas in transpose manner
        /// </summary>
        /// <param name="sourceCells">Selection</param>
        /// <param name="rows">no of rows</param>
        /// <param name="columns">no of columns</param>
        private void PasteFormulasTranspose(Range sourceCells, int rows, int columns)
        {
            // Same steps as the normal paste, except that each source offset (i, j) is written at
            // target offset (j, i).
            if (_pasteExactFormulasNC.IsNonContiguous)
            {
                _pasteExactFormulasNC.PasteFormulasTransposeNC();
            }
            else
            {
                using (Worksheet sourceWorksheet = sourceCells.Worksheet)
                {
                    for (int i = 0; i < rows; i++)
                    {
                        for (int j = 0; j < columns; j++)
                        {
                            using (Range sourceCell = sourceCells.GetCellAtOffset(i, j))
                            using (Range targetCell = _pasteTarget.GetCellAtOffset(j, i))
                            using (Range sourceCellFormula = sourceWorksheet.GetRange(sourceCell.Address.ToString()))
                            {
                                // The formula text is assigned unchanged here as well; only the
                                // cell's position is transposed, not the references inside the
                                // formula.
                                targetCell.Formula = sourceCellFormula.Formula;
                                targetCell.NumberFormat = sourceCellFormula.NumberFormat;
                            }
                        }
                    }
                }
            }
        }
    }
}
