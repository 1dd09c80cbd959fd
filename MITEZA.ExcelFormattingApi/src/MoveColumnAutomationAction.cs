/*
 * Moves the selected columns one step left or right by cutting their entire columns and inserting
 * them before the neighbouring column block, or after it when moving right. PreAutomationTasks
 * rejects selections that cannot move (entire rows, the whole sheet, several areas, the sheet
 * edge, protection that forbids inserting columns, merge areas crossing the selection) and, when
 * single-step undo is enabled, captures a whole-sheet undo step. AutomationTask then does the cut
 * and insert, and PostAutomationTasks registers the captured step. Execute keeps screen updating
 * off for the whole base run and restores its previous value, and HandleExceptions turns the
 * exceptions raised along the way into toast messages.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Localization;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.ExcelFormattingApi
{
    public class MoveColumnAutomationAction : ExcelAutomationAction
    {
        public enum MoveType
        { 
            LEFT,
            RIGHT
        }

        /// <summary>
        /// _undoStep and _undoText are filled only in PreAutomationTasks when single-step undo is
        /// enabled, and PostAutomationTasks reads them under that same condition.
        /// </summary>
        protected string _undoText;
        protected UndoStep _undoStep;

        private MoveType _direction;

        /// <summary>
        /// The activity name handed to the base depends on the direction, and "CELLS" is passed as
        /// its category.
        /// </summary>
        public MoveColumnAutomationAction(ExcelAutomationContext context, MoveType direction)
            : base(context, direction == MoveType.RIGHT ? "MoveColumnRight" : "MoveColumnLeft", "CELLS")
        {
            _direction = direction;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // A false answer from the prompt ends the action before the selection is even read.
            if (!_automationContext.PromptManager.WarnAboutNoUndo()) // show warning that there will be no undo functionality
            {
                throw new AutomationActionCanceledException();
            }

            using (Selection selection = _automationContext.ExcelApplication.Selection)
            {
                Range range;
                // When the selection cannot be read as a range, the action stops here with
                // InvalidSelectionException, which HandleExceptions shows as an information toast.
                if (!selection.TryGetRange(out range))
                {
                    throw new InvalidSelectionException();
                }
                using (range)
                {
                    // Whole rows, the whole sheet and multi-area selections are refused; a
                    // selection of entire columns passes this check.
                    if (range.IsEntireRow || range.IsEntireWorksheet || IsThisMultipleAreaRange(range))
                    {
                        throw new InvalidSelectionException();
                    }

                    //check for known constraint violations
                    using (Worksheet sheet = range.Worksheet)
                    {
                        using (Protection protection = sheet.Protection)
                        {
                            // Moving left needs a first column of at least 2, so a selection
                            // starting in column A is refused. Moving right, a selection at column
                            // 5 spanning 3 columns gives 5 + 3 = 8, and it is refused when 8 is at
                            // or past sheet.ColumnCount. The bare InvalidOperationException ends
                            // in the last branch of HandleExceptions, the ineligible-selection
                            // toast.
                            if (_direction == MoveType.LEFT && range.Column < 2 ||
                                _direction == MoveType.RIGHT && range.Column + range.ColumnCount >= sheet.ColumnCount)
                            {
                                // this is one column we can not move
                                throw new InvalidOperationException();
                            }
                            // The move inserts columns, so a protected sheet must allow column
                            // insertion.
                            if (sheet.IsProtected && !protection.AllowInsertingColumns)
                            {
                                throw new ProtectedWorksheetException();
                            }
                        }
                    }

                    // This check changes the Excel selection and puts the original one back before
                    // it returns or throws.
                    ValidateRangeIsPartOfMergeArea(selection, range);

                    if (this.SingleStepUndoEnabled())
                    {
                        using (Worksheet sheet = range.Worksheet)
                        {
                            using (Range cells = sheet.Cells())
                            {
                                // The snapshot covers every cell of the sheet and is taken before
                                // anything is cut.
                                _undoStep = MoveColumnUndoStep.Create(cells, 0);
                                _undoText = ResourceStrings.Excel_Undo_MoveRowDown;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the range has more than one area. If reading Areas throws a
        /// COMException, the error is logged and the range is treated as a single area, so this
        /// check never blocks the action on its own.
        /// </summary>
        protected bool IsThisMultipleAreaRange(Range range)
        {
            try
            {
                using (Areas areas = range.Areas)
                {
                    return areas.Count > 1;
                }
            }
            catch (COMException excception)
            {
                Logger.Default.Error(excception);

                // if the areas can not be read, treat the range as a single area
                return false;
            }
        }

        /// <summary>
        /// Selects the entire columns of the original range and reads back what Excel actually
        /// selected. Excel widens a selection to cover whole merged areas, so a wider result means
        /// a merge area crosses the selection's column edge. For example, selecting column C while
        /// C2:D2 is merged yields C:D, 2 columns against 1, and SelectedRangeIsLockedException is
        /// thrown.
        /// </summary>
        private void ValidateRangeIsPartOfMergeArea(Selection selection, Range originalRange)
        {
            using (Range entireColumn = originalRange.EntireColumn)
            {
                entireColumn.Select();

                Range range;
                if (!selection.TryGetRange(out range))
                {
                    throw new InvalidSelectionException();
                }

                using (range)
                {
                    // The user's selection is restored before the comparison, so it is back in
                    // place even when the exception is thrown.
                    if (originalRange != null)
                    {
                        originalRange.Select();
                    }

                    if (entireColumn.ColumnCount != range.ColumnCount)
                    {
                        throw new SelectedRangeIsLockedException();
                    }
                }
            }
        }

        /// <summary>
        /// Performs the move on the current selection. The neighbour block it jumps over is a
        /// single column unless merged cells make Excel widen it.
        /// </summary>
        protected override void AutomationTask()
        {
            using (Selection selection = _automationContext.ExcelApplication.Selection)
            {
                Range selectedSingleRange;
                // Failing here raises EmptySelectionException rather than
                // InvalidSelectionException, so the user gets the non-range warning toast.
                if (!selection.TryGetRange(out selectedSingleRange))
                {
                    throw new EmptySelectionException();
                }

                using (selectedSingleRange)
                {
                    using (Range selectedEntireColumn = selectedSingleRange.EntireColumn)
                    {
                        try
                        {
                            // Execute also switches this off and restores the earlier value
                            // afterwards; nothing in this method turns it back on.
                            _automationContext.ExcelApplication.ScreenUpdating = false;
                            // Target column of the neighbour: moving left from column 5 gives 4;
                            // moving right, a selection at column 5 spanning 3 columns gives 8,
                            // the first column after it.
                            int offset = selectedSingleRange.Column + (_direction == MoveType.LEFT ? -1 : selectedSingleRange.ColumnCount);

                            using (Worksheet sheet = selectedSingleRange.Worksheet)
                            {
                                // A single cell in the neighbour column, used only to reach its
                                // entire column.
                                using (Range cell = sheet.GetRange(selectedSingleRange.Row, offset, selectedSingleRange.Row, offset))
                                {
                                    using (Range offsetEntireColumn = cell.EntireColumn)
                                    {
                                        Range offsetEntireColumnOrOffsetRangeIfMergeCellsExist;
                                        // Mixed means only some cells of that column are merged.
                                        // Selecting the column lets Excel widen it to the full
                                        // merge areas, and that widened range becomes the block to
                                        // jump over. If the widened selection cannot be read, the
                                        // plain column is used.
                                        if (offsetEntireColumn.MergeCellsAggregated == OfficeWrapperEnums.AggregatedBoolResult.Mixed)
                                        {
                                            offsetEntireColumn.Select();
                                            using (Selection offsetColumnselection = _automationContext.ExcelApplication.Selection)
                                            {
                                                if (!offsetColumnselection.TryGetRange(out offsetEntireColumnOrOffsetRangeIfMergeCellsExist))
                                                {
                                                    offsetEntireColumnOrOffsetRangeIfMergeCellsExist = offsetEntireColumn;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            offsetEntireColumnOrOffsetRangeIfMergeCellsExist = offsetEntireColumn;
                                        }
                                        // Width of the block being jumped over; it is used
                                        // afterwards as the scroll amount.
                                        int offsettedColumnCount = offsetEntireColumnOrOffsetRangeIfMergeCellsExist.ColumnCount;

                                        if (_direction == MoveType.LEFT)
                                        {
                                            // The cut columns are inserted in front of the
                                            // neighbour block, so the block shifts right past
                                            // them. Then the range object held for the selection
                                            // is selected again.
                                            selectedEntireColumn.Cut();
                                            offsetEntireColumnOrOffsetRangeIfMergeCellsExist.Insert(null);
                                            selectedSingleRange.Select();
                                        }
                                        else
                                        {
                                            // The insertion point is the cell just past the
                                            // block's right edge, in the block's first row.
                                            // Inserting the cut columns there places them after
                                            // the block.
                                            using (Cell cell1 = offsetEntireColumnOrOffsetRangeIfMergeCellsExist.GetCell(1, 1))
                                            {
                                                using (Range insertRange = cell1.GetCellAtOffset(0, offsetEntireColumnOrOffsetRangeIfMergeCellsExist.ColumnCount, null))
                                                {
                                                    // The moved column count is read before the cut and
                                                    // insert change the sheet.
                                                    int movingColumnCount = selectedSingleRange.ColumnCount;

                                                    selectedEntireColumn.Cut();
                                                    insertRange.Insert(null);

                                                    // The new selection keeps the original row span and
                                                    // the moved column count, starting at the row and
                                                    // column that selectedSingleRange reports after the
                                                    // move.
                                                    using (Range movedRange = sheet.GetRange(selectedSingleRange.Row, selectedSingleRange.Column, selectedSingleRange.Row + selectedSingleRange.RowCount - 1, selectedSingleRange.Column + movingColumnCount - 1))
                                                    {
                                                        movedRange.Select();
                                                    }
                                                }
                                            }
                                        }
                                        // Scrolls right for a right move and left for a left move,
                                        // by the width of the jumped block.
                                        AdjustScrollPosition(offsettedColumnCount); // adjust scroll position in order to see selected ranges within the worksheet
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Clearing CutCopyMode removes the pending cut, whether the move
                            // succeeded or threw.
                            _automationContext.ExcelApplication.CutCopyMode = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The prior ScreenUpdating value is saved first and restored in finally, so an exception
        /// from the base run still leaves it as it was.
        /// </summary>
        public override void Execute()
        {
            bool currentValue = _automationContext.ExcelApplication.ScreenUpdating;

            try
            {
                _automationContext.ExcelApplication.ScreenUpdating = false;

                base.Execute();
            }
            finally
            {
                _automationContext.ExcelApplication.ScreenUpdating = currentValue;
            }
        }

        /// <summary>
        /// Each known exception type maps to its own toast message and severity. Any other
        /// exception goes to the base handler.
        /// </summary>
        protected override void HandleExceptions(Exception e)
        {
            if (e is EmptySelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_RunQuickKeyOnNonRangeObjectsWarning, ToastNotificationType.Warning);
            }
            else if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortcutKeys_InvalidSelection, ToastNotificationType.Information);
            }
            else if (e is ProtectedWorksheetException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.General_Validation_ExcelProtectedWorksheet, ToastNotificationType.Information);
            }
            else if (e is SelectedRangeIsLockedException)
            {
                string message = string.Format(ResourceStrings.Excel_ShortCutKeys_RangeIsPartOfMergeAreaWarning, RangeType.ENTIRE_COLUMN.ToString().ToLower());
                ToastNotificationManager.Instance.Show(message, ToastNotificationType.Information);
            }
            else if (e is CannotChangePartOfArrayException)
            {
                string message = string.Format(ResourceStrings.Excel_ShortCutKeys_RangeIsPartOfArrayFormulaWarning, RangeType.ENTIRE_COLUMN.ToString().ToLower());
                ToastNotificationManager.Instance.Show(message, ToastNotificationType.Exclamation);
            }
            else if (e is InvalidOperationException)
            {
                InvalidOperationException ex = e as InvalidOperationException;

                // Messages are matched by their text. The offset-error case intentionally shows
                // nothing.
                if (ex.Message.Contains("To prevent possible loss of data"))
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_CannotShiftNonBlankCells, ToastNotificationType.Information);
                }
                else if (ex.Message.Contains("Could not get cell at specified offset")) // work-around/behavior: partial columns at the edge of the worksheet
                {
                    // do nothing
                }
                else
                {
                    // This branch also receives the plain InvalidOperationException raised at the
                    // sheet edge in PreAutomationTasks.
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.Excel_ShortCutKeys_IneligibleSelectionWarning, string.Empty), ToastNotificationType.Information);
                }
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        protected override void PostAutomationTasks()
        {
            if (this.SingleStepUndoEnabled())
            {
                // Registers the step captured in PreAutomationTasks. It runs only when the move's
                // pre-tasks got far enough to fill _undoStep.
                UndoService.RegisterUndoStep(_automationContext.ExcelApplication, _undoStep, _undoText);
            }

            base.PostAutomationTasks();
        }

        /// <summary>
        /// Window.SmallScroll takes the arguments Down, Up, ToRight and ToLeft in that order;
        /// Type.Missing leaves an argument unset. With no active window, no scrolling is done.
        /// </summary>
        private void AdjustScrollPosition(int scrollOffset)
        {
            Window window;
            if (!_automationContext.ExcelApplication.TryGetActiveWindow(out window))
            {
                return;
            }

            using (window)
            {
                if (_direction == MoveType.RIGHT)
                {
                    window.SmallScroll(Type.Missing, Type.Missing, scrollOffset, Type.Missing);
                }
                else
                {
                    window.SmallScroll(Type.Missing, Type.Missing, Type.Missing, scrollOffset);
                }
            }
        }

    }

}
