/*
 * Clever copy down: the comparison range is a column to the left of the selection, starting at the
 * selection's first row, and the selection is filled down until its height matches the qualified
 * part of that column. The candidate search scans columns from the one next to the selection
 * leftward. The stop-position search then walks down that column, checking whether each cell's
 * emptiness agrees with the data in the matching selection row, taken cyclically. Filling uses
 * AutoFill, or FillDown when rows are hidden, after an undo step is registered for the
 * destination.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelCopyPasteApi
{
    public class CleverCopyDownCommand : CleverCopyCommandBase
    {
        public CleverCopyDownCommand(ExcelAutomationContext context) : base(context)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking("CleverCopyDown", "COPY_PASTE", isMicrosoftApplicationFeature: true);
        }

        protected override string CommandTitle => ResourceStrings.QuickKeys_CleverCopyDown;

        /// <summary>
        /// Rows are the fill direction, so spacers and stop positions are counted in rows.
        /// </summary>
        protected override int SelectionSize => OriginalRange.RowCount;

        protected override string EmptyTopLeftCellWarning => string.Format(ResourceStrings.Excel_ShortcutKeys_EmptyTopLeftCellWarning, "row");

        /// <summary>
        /// Column 1 of the selection's first row is the top-left corner of the comparison area.
        /// </summary>
        protected override Range GetStartCell(Range selection)
        {
            using (var activeSheet = selection.Worksheet)
            {
                var startCell = activeSheet.GetCellRange(selection.Row, 1);

                return startCell;
            }
        }

        /// <summary>
        /// The last sheet row in the column just left of the selection is the bottom-right corner,
        /// so the area covers every column to the left, from the selection's row to the bottom of
        /// the sheet.
        /// </summary>
        protected override Range GetEndCell(Range selection)
        {
            using (var activeSheet = selection.Worksheet)
            {
                var endCell = activeSheet.GetCellRange(activeSheet.RowCount, selection.Column - 1);

                return endCell;
            }
        }

        /// <summary>
        /// Reads row i of the first column; the formula arrays here are indexed from 1.
        /// </summary>
        protected override object GetCellFormulaByIndex(object[,] formulaArray, int i)
        {
            return formulaArray[i, 1];
        }

        /// <summary>
        /// Scans columns from the highest index, which is the one next to the selection, leftward.
        /// The first column whose top cell has a formula and that has another non-empty cell
        /// further down becomes the candidate, spanning all rows of the intersection. Example:
        /// selection D5:D7 with C5 empty and B5 and B9 filled picks column B from row 5. A
        /// selection in column 1 yields null unless bypassValidation is set.
        /// </summary>
        protected override Range GetCandidateComparisonRangeImpl(Range selection, object[,] formulas, Range intersection, bool bypassValidation = false)
        {
            if (selection.Column > 1 || bypassValidation)
            {
                for (int i = formulas.GetUpperBound(1); i >= formulas.GetLowerBound(1); i--)
                {
                    var cellFormula = formulas[1, i];

                    if (!IsFormulaEmpty(cellFormula))
                    {
                        if (CheckItemForContinuousData(i, formulas))
                        {
                            using (var activeSheet = selection.Worksheet)
                            using (var startCell = intersection.GetCell(formulas.GetLowerBound(0), i))
                            using (var endCell = intersection.GetCell(formulas.GetUpperBound(0), i))
                            {
                                var candidateComparisonRange = activeSheet.GetRange(startCell, endCell);

                                return candidateComparisonRange;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes stopPosition cells down from the candidate's top cell. A candidate starting at B5
        /// with stop position 6 gives B5:B10.
        /// </summary>
        protected override Range GetQualifiedComparisonRangeImpl(Range selection, Range candidateComparisonRange, int stopPosition)
        {
            using (var activeSheet = selection.Worksheet)
            using (var topLeftcell = candidateComparisonRange.GetCell(1, 1))
            using (var bottomLeftCell = candidateComparisonRange.GetCell(stopPosition, 1))
            {
                var qualifiedComparisonRange = activeSheet.GetRange($"{topLeftcell.Address.CellPart(false)}:{bottomLeftCell.Address.CellPart(false)}");

                return qualifiedComparisonRange;
            }
        }

        /// <summary>
        /// Starts at the first row after one selection-height block and moves one block at a time.
        /// Each step requires that the spacer rows just above are empty, that the row itself has a
        /// formula, and that the block matches the selection pattern. Example: selection of 3 rows,
        /// 2 spacers, column [a, -, -, b, -, -, -]: row 4 passes and row 7 is empty, so the loop
        /// stops and the stop position is 6.
        /// </summary>
        protected override bool TryGetStopPositionWithSpacers(Range selection, object[,] ccrFormulas, int numberOfSpacers, out int stopPosition)
        {
            stopPosition = selection.RowCount + 1;

            while (stopPosition <= ccrFormulas.GetUpperBound(0))
            {
                if (IsDataPresentInColumnSpacers(ccrFormulas, numberOfSpacers, stopPosition))
                {
                    return false;
                }
                var formula = ccrFormulas[stopPosition, 1];

                if (IsFormulaEmpty(formula) || !ValidateStopPosition(stopPosition, ccrFormulas))
                {
                    break;
                }
                stopPosition += selection.RowCount;
            }

            // Steps back from the first failing row to the last row of the last accepted block.
            stopPosition--;

            if (stopPosition > (ccrFormulas.GetUpperBound(0) + numberOfSpacers))
            {
                return false;
            }

            // Every row up to the stop position must still match the selection's pattern, taken
            // cyclically.
            for (int i = ccrFormulas.GetLowerBound(0); i <= ccrFormulas.GetUpperBound(0) && i <= stopPosition; i++)
            {
                var ccrFormula = ccrFormulas[i, 1];

                if (!ValidateDataPatterns(ccrFormula, i))
                {
                    return false;
                }
            }

            // When filling would run past the sheet's last row, one block is dropped.
            if (selection.Row + stopPosition - 1 > selection.Worksheet.RowCount)
            {
                stopPosition = stopPosition - selection.RowCount;
            }

            return true;
        }

        /// <summary>
        /// Moves down while each cell matches the cyclic selection pattern, then rounds down to a
        /// whole number of selection heights. Example: 3-row selection and 8 matching cells: the
        /// loop ends at 9, 9 &gt; 3, the stop position becomes 8, the remainder is 2, and the
        /// result is 6.
        /// </summary>
        protected override bool TryGetStopPosition(Range selection, object[,] ccrFormulas, out int stopPosition)
        {
            stopPosition = 1;

            while (stopPosition <= ccrFormulas.GetUpperBound(0))
            {
                var ccrFormula = ccrFormulas[stopPosition, 1];

                if (!ValidateDataPatterns(ccrFormula, stopPosition))
                {
                    break;
                }
                stopPosition++;
            }

            // Fewer matching cells than the selection's height leaves nothing to fill.
            if (stopPosition <= selection.RowCount)
            {
                return false;
            }

            stopPosition--;
            var remainder = stopPosition % selection.RowCount;

            if (remainder > 0 && remainder <= selection.RowCount)
            {
                stopPosition -= remainder;
            }

            return true;
        }

        /// <summary>
        /// Counts the leading non-empty cells in column 1. [a, b, empty] breaks at i = 3 and
        /// returns 2; a fully filled column returns its upper bound.
        /// </summary>
        protected override int GetCountOfNonEmptyFormulas(object[,] ccrFormulas)
        {
            int i = 1;

            for (; i <= ccrFormulas.GetUpperBound(0); i++)
            {
                var cellFormula = ccrFormulas[i, 1];

                if (IsFormulaEmpty(cellFormula))
                {
                    break;
                }
            }

            return i - 1;
        }

        /// <summary>
        /// The target height comes from the qualified range. A selection that is already that tall
        /// is left unchanged.
        /// </summary>
        protected override void DoAutoFillSelectionByComparisonRange(Range selection, Range qualifiedComparisonRange)
        {
            var countOfNonEmptyFormulas = qualifiedComparisonRange.RowCount;

            if (selection.RowCount == countOfNonEmptyFormulas)
            {
                return;
            }
            using (var selectionStartCell = selection.GetCell(1, 1))
            using (var selectionEndCell = selection.GetCell(1, selection.ColumnCount))
            {
                // Growing: the start cell is resized to the target height and the selection's
                // width, any merged cells there are unmerged, and the resized range becomes the
                // fill destination with the whole selection as its source.
                if (selection.RowCount < countOfNonEmptyFormulas)
                {
                    selectionStartCell.Resize(countOfNonEmptyFormulas, selection.ColumnCount);

                    if (selectionStartCell.HasMergedCells())
                    {
                        selectionStartCell.UnMerge();
                    }

                    if (SingleStepUndoEnabled())
                    {
                        RegisterCommandUndoOnSuccess(RangeUndoStep.Create(selectionStartCell), ResourceStrings.Excel_Undo_CleverCopyDown, true);
                    }

                    using (var activeSheet = selection.Worksheet)
                    {
                        // On a filtered sheet with hidden rows in the destination, FillDown is
                        // used in place of AutoFill.
                        if (activeSheet.IsFilterMode && selectionStartCell.HasHiddenRows)
                        {
                            selectionStartCell.FillDown();
                        }
                        else
                        {
                            selection.AutoFill(selectionStartCell, ExcelAutoFillType.Default);
                        }
                        _automationContext.ExcelApplication.GoTo(selectionStartCell);

                        return;
                    }
                }

                // Shrinking or reshaping: the selection's first row is the source, and the
                // destination is again the target height from the start cell.
                using (var activeSheet = selection.Worksheet)
                using (var excelRange = activeSheet.GetRange($"{selectionStartCell.Address.CellPart(false)}:{selectionEndCell.Address.CellPart(false)}"))
                {
                    selectionStartCell.Resize(countOfNonEmptyFormulas, selection.ColumnCount);

                    if (selectionStartCell.HasMergedCells())
                    {
                        selectionStartCell.UnMerge();
                    }

                    if (SingleStepUndoEnabled())
                    {
                        RegisterCommandUndoOnSuccess(RangeUndoStep.Create(selectionStartCell), ResourceStrings.Excel_Undo_CleverCopyDown, true);
                    }

                    if (!selectionStartCell.HasHiddenRows)
                    {
                        excelRange.AutoFill(selectionStartCell, ExcelAutoFillType.Default);
                    }
                    else
                    {
                        selectionStartCell.FillDown();
                    }
                }
                _automationContext.ExcelApplication.GoTo(selectionStartCell);
            }
        }

        /// <summary>
        /// Row 1 of the column was already checked by the caller, so the scan starts one row lower
        /// and succeeds at the first non-empty cell.
        /// </summary>
        protected override bool CheckItemForContinuousData(int i, object[,] formulas)
        {
            for (int j = formulas.GetLowerBound(0) + 1; j <= formulas.GetUpperBound(0); j++)
            {
                var cellFormula = formulas[j, i];

                if (!IsFormulaEmpty(cellFormula))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the numberOfSpacerRows cells directly above startFrom. Example: startFrom 4 with
        /// 2 spacers checks rows 3 and 2.
        /// </summary>
        protected override bool IsDataPresentInColumnSpacers(object[,] ccrFormulas, int numberOfSpacerRows, int startFrom)
        {
            if (numberOfSpacerRows > 0)
            {
                for (int i = 1; i <= numberOfSpacerRows; i++)
                {
                    var ccrFormula = ccrFormulas[startFrom - i, 1];

                    if (!IsFormulaEmpty(ccrFormula))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the selection-height rows that start at stopPosition. Rows inside the
        /// comparison column must match the pattern. Past its end, the selection row's first cell
        /// must be empty. Example: 3-row selection, stop position 4 and upper bound 5: rows 4 and 5
        /// are pattern-checked, and the third step needs selection row 3 to be empty.
        /// </summary>
        protected override bool ValidateStopPosition(int stopPosition, object[,] ccrFormulas)
        {
            int i = 1;
            int j = stopPosition;

            while (i <= SelectionFormulas.GetUpperBound(0))
            {
                if (j <= ccrFormulas.GetUpperBound(0))
                {
                    var formula = ccrFormulas[j, 1];

                    if (!ValidateDataPatterns(formula, j))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!IsFormulaEmpty(SelectionFormulas[i, 1]))
                    {
                        return false;
                    }
                }

                i++;
                j++;
            }

            return true;
        }

        /// <summary>
        /// Maps the index onto a selection row cyclically: with 3 rows, index 4 maps to 1, and
        /// index 6 gives 0, which becomes 3.
        /// </summary>
        protected override bool ValidateDataPatterns(object ccrFormula, int currentIndex)
        {
            if (SelectionFormulas != null)
            {
                var selectionFormulaIndex = currentIndex % SelectionFormulas.GetUpperBound(0);

                if (selectionFormulaIndex == 0)
                {
                    selectionFormulaIndex = SelectionFormulas.GetUpperBound(0);
                }

                // The XOR is true only when the two disagree: an empty comparison cell beside a
                // selection row with data, or a filled comparison cell beside an empty row.
                if (IsFormulaEmpty(ccrFormula) ^ !HasData(SelectionFormulas, selectionFormulaIndex))
                {
                    return false;
                }
            }
            else
            {
                // With no selection array, every comparison cell must be non-empty.
                if (IsFormulaEmpty(ccrFormula))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when any column of the given selection row has a non-empty formula.
        /// </summary>
        protected override bool HasData(object[,] selectionFormulas, int currentIndex)
        {
            for (int i = selectionFormulas.GetLowerBound(1); i <= selectionFormulas.GetUpperBound(1); i++)
            {
                var selectionFormula = selectionFormulas[currentIndex, i];

                if (!IsFormulaEmpty(selectionFormula))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
