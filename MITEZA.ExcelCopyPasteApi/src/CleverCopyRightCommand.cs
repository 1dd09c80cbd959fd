using FENDALIO.ComWrappers;
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelUndo;
using FENDALIO.OfficeWrappers;
using FENDALIO.UsageTracking;
using MITEZA.Localization;
using System;

namespace MITEZA.ExcelCopyPasteApi
{
    /// <summary>
    /// Command class for CleverCopyRight
    /// </summary>
    public class CleverCopyRightCommand : CleverCopyCommandBase
    {
        // Excel ranges and their value arrays count rows and columns from 1.
        private const int ROW_1 = 1;
        private const int COL_1 = 1;

        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Automation context</param>
        public CleverCopyRightCommand(ExcelAutomationContext context) : base(context)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking("CleverCopyRight", "COPY_PASTE", true);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Title to use for this command
        /// </summary>
        protected override string CommandTitle { get { return "Clever Copy Right"; } }

        /// <summary>
        /// Size of the Selection Range
        /// </summary>
        protected override int SelectionSize { get { return OriginalRange.ColumnCount; } }

        /// <summary>
        /// Warning to display if the top left cell is empty
        /// </summary>
        protected override string EmptyTopLeftCellWarning { get { return String.Format(ResourceStrings.Excel_ShortcutKeys_EmptyTopLeftCellWarning, "column"); } }

        #endregion properties

        #region methods

        /// <summary>
        /// Gets the Start Cell of a given selection
        /// </summary>
        /// <param name="selection">selection range</param>
        /// <returns>Start cell range</returns>
        protected override Range GetStartCell(Range selection)
        {
            using (Worksheet worksheet = selection.Worksheet)
            {
                // The search area starts in row 1 of the selection's first column.
                return worksheet.GetCellRange(1, selection.Column);
            }
        }

        /// <summary>
        /// Gets the End cell of a given selection
        /// </summary>
        /// <param name="selection">selection range</param>
        /// <returns>End cell range</returns>
        protected override Range GetEndCell(Range selection)
        {
            using (Worksheet worksheet = selection.Worksheet)
            {
                // The search area ends on the row just above the selection and runs to the sheet's
                // last column, so only data above the selection is compared.
                return worksheet.GetCellRange(selection.Row - 1, worksheet.ColumnCount);
            }
        }

        /// <summary>
        /// Gets the cell formula by index
        /// </summary>
        /// <param name="formulaArray">array of formulas</param>
        /// <param name="i">The index</param>
        /// <returns>Cell Formula</returns>
        protected override object GetCellFormulaByIndex(object[,] formulaArray, int i)
        {
            // Only the first row of the formula array is read, because this command compares
            // horizontally.
            return formulaArray[ROW_1, i];
        }

        /// <summary>
        /// SubMethod to get the Candidate Comparison range
        /// </summary>
        /// <param name="selection">Selection range</param>
        /// <param name="formulas">Formulas</param>
        /// <param name="intersection">intersection range</param>
        /// <returns>Candidate Comparison Range</returns>
        protected override Range GetCandidateComparisonRangeImpl(Range selection, object[,] formulas, Range intersection, bool bypassValidation = false)
        {
            // A selection in row 1 has nothing above it, so no comparison row is searched for
            // unless validation is bypassed.
            if (selection.Row > 1 || bypassValidation)
            {
                for (int i = formulas.GetUpperBound(0); i >= formulas.GetLowerBound(0); i--)
                {
                    object currentCellFormula = formulas[i, COL_1];
                    if (!IsFormulaEmpty(currentCellFormula) && CheckItemForContinuousData(i, formulas))
                    {
                        using (Worksheet ws = selection.Worksheet)
                        using (Range cell1 = intersection.GetCell(i, formulas.GetLowerBound(1)))
                        using (Range cell2 = intersection.GetCell(i, formulas.GetUpperBound(1)))
                        {
                            // The returned range is one row of the intersection, spanning every
                            // column of the formula array.
                            return ws.GetRange(cell1, cell2);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// SubMethod to get the Qualified comparison range
        /// </summary>
        /// <param name="selection">selection range</param>
        /// <param name="candidateComparisonRange">Candidate comparison range</param>
        /// <param name="stopPosition">The Stop position column</param>
        /// <returns>Qualified Comparison Range</returns>
        protected override Range GetQualifiedComparisonRangeImpl(Range selection, Range candidateComparisonRange, int stopPosition)
        {
            using (Worksheet ws = selection.Worksheet)
            using (Cell firstCell = candidateComparisonRange.GetCell(ROW_1, COL_1))
            using (Cell lastCell = candidateComparisonRange.GetCell(ROW_1, stopPosition))
            {
                // Uses the address without the sheet part, so the range is resolved on the
                // selection's own worksheet.
                return ws.GetRange($"{firstCell.Address.CellPart(false)}:{lastCell.Address.CellPart(false)}");
            }
        }

        /// <summary>
        /// SubMethod to try to get the Stop Position with Spacer cells
        /// </summary>
        /// <param name="selection">selection range</param>
        /// <param name="ccrFormulas">dummy CcrFormulas</param>
        /// <param name="numberOfSpacers">number of spacer cells</param>
        /// <param name="stopPosition">the Stop Position</param>
        /// <returns>Row Major flag</returns>
        protected override bool TryGetStopPositionWithSpacers(Range selection, object[,] ccrFormulas, int numberOfSpacers, out int stopPosition)
        {
            // Candidate stops fall one selection width apart; with a 3-column selection they are
            // checked at 4, 7, 10 and so on.
            stopPosition = selection.ColumnCount + 1;
            while (stopPosition <= ccrFormulas.GetUpperBound(1))
            {
                // A non-empty spacer cell in front of a candidate stop breaks the pattern, so the
                // whole spacer match fails.
                if (IsDataPresentInColumnSpacers(ccrFormulas, numberOfSpacers, stopPosition))
                {
                    return false;
                }
                object currentCellFormula = ccrFormulas[ROW_1, stopPosition];
                if (IsFormulaEmpty(currentCellFormula) || !ValidateStopPosition(stopPosition, ccrFormulas))
                {
                    break;
                }
                stopPosition = stopPosition + selection.ColumnCount;
            }
            // The loop leaves the position one past the last accepted block; subtracting 1 turns
            // it into the last column to fill. For a 3-column selection that stops at 7, the fill
            // ends at column 6.
            stopPosition = stopPosition - 1;
            // A stop further out than the data plus its spacers cannot be matched against the
            // comparison row.
            if (stopPosition > ccrFormulas.GetUpperBound(1) + numberOfSpacers)
            {
                return false;
            }

            // Every comparison cell up to the stop must match the selection's empty-or-filled
            // pattern.
            for (int i = ccrFormulas.GetLowerBound(1); i <= ccrFormulas.GetUpperBound(1) && i <= stopPosition; i++)
            {
                object currentCellFormula = ccrFormulas[ROW_1, i];
                if (!ValidateDataPatterns(currentCellFormula, i))
                {
                    return false;
                }
            }
            // If filling would go past the sheet's last column, one selection width is dropped so
            // the fill stays on the sheet.
            if (selection.Column + stopPosition - 1 > selection.Worksheet.ColumnCount)
            {
                stopPosition = stopPosition - selection.ColumnCount;
            }
            return true;
        }

        /// <summary>
        /// SubMethod to try to get the Stop Position without Spacer cells
        /// </summary>
        /// <param name="selection">selection range</param>
        /// <param name="ccrFormulas">dummy CcrFormulas</param>
        /// <param name="stopPosition">the Stop Position</param>
        /// <returns>row Major flag</returns>
        protected override bool TryGetStopPosition(Range selection, object[,] ccrFormulas, out int stopPosition)
        {
            // The scan starts at the first column and runs while each comparison cell matches the
            // selection's pattern.
            stopPosition = ROW_1; ;
            while (stopPosition <= ccrFormulas.GetUpperBound(1))
            {
                object currentCellFormula = ccrFormulas[ROW_1, stopPosition];
                if (!ValidateDataPatterns(currentCellFormula, stopPosition))
                {
                    break;
                }
                stopPosition = stopPosition + 1;
            }

            // Fails unless the matching run is wider than the selection, since otherwise there is
            // nothing to extend.
            if (stopPosition <= selection.ColumnCount)
            {
                return false;
            }

            stopPosition = stopPosition - 1;
            // The stop is cut back to a whole number of selection widths. With a 3-column
            // selection and 8 matching columns, 8 % 3 = 2, so the stop becomes 6.
            int spare = stopPosition % selection.ColumnCount;
            if ((spare > 0) && (spare <= selection.ColumnCount))
            {
                stopPosition = stopPosition - spare;
            }

            return true;
        }

        /// <summary>
        /// SubMethod to get the count of Non-Empty Ccr formulas
        /// </summary>
        /// <param name="ccrFormulas">dummy CcrFormulas</param>
        /// <returns>count of non-empty ccr formulas</returns>
        protected override int GetCountOfNonEmptyFormulas(object[,] ccrFormulas)
        {
            int i = ROW_1;
            for (; i <= ccrFormulas.GetUpperBound(1); i++)
            {
                object currentCellFormula = ccrFormulas[ROW_1, i];
                if (IsFormulaEmpty(currentCellFormula))
                {
                    break;
                }
            }

            // Returns how many cells lead the first row before the first empty cell; it is 0 when
            // the first cell is empty.
            return i - 1;
        }

        /// <summary>
        /// SubMethod for the Auto Fill selection comparison range
        /// </summary>
        /// <param name="selection">Selection range</param>
        /// <param name="qualifiedComparisonRange">Qualified Comparison Range</param>
        protected override void DoAutoFillSelectionByComparisonRange(Range selection, Range qualifiedComparisonRange)
        {
            int columnCount = qualifiedComparisonRange.ColumnCount;
            // When the comparison range is no wider than the selection, there is nothing to
            // extend.
            if (selection.ColumnCount == columnCount)
            {
                return;
            }

            using (Range startSelectionCell = selection.GetCell(ROW_1, COL_1))
            using (Range endSelectionCell = selection.GetCell(selection.RowCount, COL_1))
            {
                if (selection.ColumnCount < columnCount) // if the comparison range is greater than the current selection then we autofill to the right
                {
                    // The first cell is resized to the full fill area, which becomes both the undo
                    // snapshot and the fill target.
                    startSelectionCell.Resize(selection.RowCount, columnCount);
                    // Merged cells are unmerged before filling.
                    if (startSelectionCell.HasMergedCells())
                    {
                        startSelectionCell.UnMerge();
                    }
                    if (SingleStepUndoEnabled())
                    {
                        // The undo snapshot is taken before the fill, so it holds the cells as
                        // they were.
                        RegisterCommandUndoOnSuccess(RangeUndoStep.Create(startSelectionCell), ResourceStrings.Excel_Undo_CleverCopyRight, true);
                    }
                    using (Worksheet worksheet = selection.Worksheet)
                    {
                        // With a filter active and hidden rows in the target, FillRight is used
                        // instead of AutoFill.
                        if (worksheet.IsFilterMode && startSelectionCell.HasHiddenRows)
                        {
                            startSelectionCell.FillRight();
                        }
                        else
                        {
                            selection.AutoFill(startSelectionCell, FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelAutoFillType.xlFillCopy);
                        }
                    }
                }
                else // else fill Down so that Autofill to the right can be done
                {
                    // Here the fill source is only the selection's first column, reaching from its
                    // top to its bottom row.
                    using (Range qualifiedSelectionRange = selection.Worksheet.GetRange($"{startSelectionCell.Address.CellPart(false)}:{endSelectionCell.Address.CellPart(false)}"))
                    {
                        startSelectionCell.Resize(selection.RowCount, columnCount);
                        if (startSelectionCell.HasMergedCells())
                        {
                            startSelectionCell.UnMerge();
                        }

                        if (SingleStepUndoEnabled())
                        {
                            RegisterCommandUndoOnSuccess(RangeUndoStep.Create(startSelectionCell), ResourceStrings.Excel_Undo_CleverCopyRight, true);
                        }

                        if (!startSelectionCell.HasHiddenRows)
                        {
                            qualifiedSelectionRange.AutoFill(startSelectionCell, FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelAutoFillType.xlFillCopy);
                        }
                        else
                        {
                            startSelectionCell.FillRight();
                        }
                    }
                }

                // The view is moved to the filled area afterwards.
                _automationContext.ExcelApplication.GoTo(startSelectionCell);
            }
        }

        /// <summary>
        /// SubMethod to check for Continuous data after i-th position
        /// </summary>
        /// <param name="i">current position</param>
        /// <param name="formulas">array of formulas</param>
        /// <returns>CheckItemForContinuousData flag</returns>
        protected override bool CheckItemForContinuousData(int i, object[,] formulas)
        {
            // The loop starts one past the first column, so only data to the right of the first
            // cell counts as continuous.
            for (int j = formulas.GetLowerBound(1) + 1; j <= formulas.GetUpperBound(1); j++)
            {
                object currentCellFormula = formulas[i, j];
                if (!IsFormulaEmpty(currentCellFormula))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// SubMethod to check if there is data in the column spacer cells
        /// </summary>
        /// <param name="ccrFormulas">array of ccrFormulas</param>
        /// <param name="numberOfSpacerColumns">number of spacer cells</param>
        /// <param name="startFrom">starting position</param>
        /// <returns>IsDataPresentInColumnSpacers flag</returns>
        protected override bool IsDataPresentInColumnSpacers(object[,] ccrFormulas, int numberOfSpacerColumns, int startFrom)
        {
            if (numberOfSpacerColumns > 0)
            {
                for (int i = ROW_1; i <= numberOfSpacerColumns; i++)
                {
                    // Checks the spacer columns just in front of startFrom. startFrom must be
                    // greater than numberOfSpacerColumns, or the index falls below the array.
                    object currentCellFormula = ccrFormulas[ROW_1, startFrom - i];
                    if (!IsFormulaEmpty(currentCellFormula))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// SubMethod to Validate the Stop Position
        /// </summary>
        /// <param name="stopPosition">Stop Position to validate</param>
        /// <param name="ccrFormulas">array of formulas</param>
        /// <returns>ValidateStopPosition flag</returns>
        protected override bool ValidateStopPosition(int stopPosition, object[,] ccrFormulas)
        {
            int i = ROW_1;
            int currStopPosition = stopPosition;
            int selectionUpperBound = SelectionFormulas.GetUpperBound(1);
            while (i <= selectionUpperBound)
            {
                // Where the comparison row runs out, the match can continue only if the selection
                // cell at that offset is empty too.
                if (currStopPosition <= ccrFormulas.GetUpperBound(1))
                {
                    object currentCellFormula = ccrFormulas[ROW_1, currStopPosition];
                    if (!ValidateDataPatterns(currentCellFormula, currStopPosition))
                    {
                        return false;
                    }
                }
                else if (!IsFormulaEmpty(SelectionFormulas[ROW_1, i]))
                {
                    return false;
                }
                i++;
                currStopPosition++;
            }

            return true;
        }

        /// <summary>
        /// SubMethod to validate the Data patterns
        /// </summary>
        /// <param name="ccrFormula">ccr formula</param>
        /// <param name="currentIndex">current index to verify</param>
        /// <returns>ValidateDataPatterns flag</returns>
        protected override bool ValidateDataPatterns(object ccrFormula, int currentIndex)
        {
            if (SelectionFormulas != null)
            {
                // Maps a comparison column onto a selection column in cycles. With 3 selection
                // columns, column 5 maps to 2 and column 6 maps to 3, since 0 is treated as the
                // last column.
                int selectionCurrentIndex = currentIndex % SelectionFormulas.GetUpperBound(1);
                if (selectionCurrentIndex == 0)
                {
                    selectionCurrentIndex = SelectionFormulas.GetUpperBound(1);
                }
                // A cell matches only when it is empty exactly where the selection column has no
                // data in any row.
                if (IsFormulaEmpty(ccrFormula) == HasData(SelectionFormulas, selectionCurrentIndex))
                {
                    return false;
                }
            }
            else
            {
                // With no selection formulas, any non-empty cell matches.
                if (IsFormulaEmpty(ccrFormula))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// SubMethod to validate Data for given selection formulas
        /// </summary>
        /// <param name="selectionFormulas">selection formulas</param>
        /// <param name="currentIndex">current index</param>
        /// <returns>HasData flag</returns>
        protected override bool HasData(object[,] selectionFormulas, int currentIndex)
        {
            // A column counts as having data if any row of the selection has a non-empty formula
            // in it.
            for (int i = selectionFormulas.GetLowerBound(0); i <= selectionFormulas.GetUpperBound(0); i++)
            {
                object currentCellFormula = selectionFormulas[i, currentIndex];
                if (!IsFormulaEmpty(currentCellFormula))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion methods
    }
}
