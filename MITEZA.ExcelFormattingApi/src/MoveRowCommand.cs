/*
 * Moves the selected rows up or down past the neighbouring row, or past the whole merged row block
 * when that row holds merged cells, by cutting the entire rows and inserting them on the far side
 * of that neighbour. CommandValidate turns away whole-sheet selections, protected sheets,
 * multi-area selections and an upward move from row 1. Execute first records the areas of the
 * sheet's hidden rows and columns in _hiddenRegions and then calls RunMoveUp or RunMoveDown. Each
 * of those registers a whole-sheet undo step, does the cut and insert, restores hidden rows where
 * recorded areas meet the selection, and reselects the selection's address. Excel errors about
 * data loss or merged cells become toasts, and other InvalidOperationExceptions are rethrown.
 */
using System;
using System.Collections.Generic;
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UsageTracking;
using MITEZA.Localization;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.ExcelFormattingApi
{
    public class MoveRowCommand : RangeCommandBase
    {
        private ExcelAutomationContext _context;
        private MoveType _moveType;
        public enum MoveType
        {
            UP,
            DOWN
        }
        /// <summary>
        /// Rectangles in 1-based sheet coordinates, recorded by Execute before the move and read by
        /// RehideShiftedRegion.
        /// </summary>
        private List<HiddenRegion> _hiddenRegions = new List<HiddenRegion>();
 
        /// <summary>
        /// Inclusive bounds of one hidden area; plain integers, so they hold no COM range.
        /// </summary>
        private class HiddenRegion
        {
            public int rowFrom;
            public int rowTo;
            public int colFrom;
            public int colTo;
        }
 
        /// <summary>
        /// The activity name for usage tracking is chosen from the direction, under the "CELLS"
        /// category.
        /// </summary>
        public MoveRowCommand(ExcelAutomationContext context, MoveType moveType) : base(context, RangeType.ENTIRE_ROW, false)
        {
            _context = context;
            _moveType = moveType;
            string activityType = _moveType == MoveType.UP ? "MoveRowUp" : "MoveRowDown";
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(activityType, "CELLS");
        }

        /// <summary>
        /// The checks run in order, and the first one that fails returns false. Only the protection
        /// and multi-area checks show their own toast. Nothing here checks for a downward move at
        /// the bottom of the sheet.
        /// </summary>
        protected override bool CommandValidate(Range selection)
        {
            if (selection.IsEntireWorksheet)
            {
                return false;
            }

            if (IsSheetProtected(selection))
            {
                return false;
            }

            if (IsNonContigiousSelection(selection))
            {
                return false;
            }
 
            if(TryingToMovePastTopOfSheet(selection))
            {
                return false;
            }
 
            return true;
        }

        private bool IsSheetProtected(Range selection)
        {
            using (Worksheet sheet = selection.Worksheet)
            {
                using (Protection sheetProtection = sheet.Protection)
                {
                    // Blocks only when the sheet is protected and the permission that matches
                    // DestinationRangeType, inserting rows or inserting columns, is off. The toast
                    // is shown here, so the caller only has to return false.
                    if (sheet.IsProtected && ((DestinationRangeType == RangeType.ENTIRE_ROW && !sheetProtection.AllowInsertingRows) ||
                        (DestinationRangeType == RangeType.ENTIRE_COLUMN && !sheetProtection.AllowInsertingColumns)))
                    {
                        ToastNotificationManager.Instance.Show(ResourceStrings.General_Validation_ExcelProtectedWorksheet, ToastNotificationType.Information);
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsNonContigiousSelection(Range selection)
        {
            using (Areas selectionAreas = selection.Areas)
            {
                // Any selection of two or more areas is refused, whether or not the areas touch.
                if (selectionAreas.Count > 1)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_NonContiguousSelectionCanNotMoveRow, ToastNotificationType.Information);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Compares every pair of areas once (j starts past i). The first pair that intersects
        /// shows the overlap toast and returns true; a single area always returns false.
        /// </summary>
        private bool IsRangeOverlap(Range selection)
        {
            using (Areas selectionAreas = selection.Areas)
            {
                if (selectionAreas.Count > 1)
                {
                    for (int i = 0; i < selectionAreas.Count; i++)
                    {
                        for (int j = i + 1; j < selectionAreas.Count; j++)
                        {
                            using (Range rangeA = selectionAreas[i])
                            {
                                using (Range rangeB = selectionAreas[j])
                                {
                                    if (Range.Intersect(rangeA, rangeB) != null)
                                    {
                                        ToastNotificationManager.Instance.Show(ResourceStrings.Excel_DeleteRowColumn_SelectionOverLap, ToastNotificationType.Warning);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        private bool TryingToMovePastTopOfSheet(Range selection)
        {
            // Only an upward move from row 1 is refused; a selection starting lower down passes.
            if (_moveType == MoveType.UP && selection.Row == 1)
            {
                return true;
            }

            return false;
        }

        protected override void Execute(Range selection)
        {
            using (Worksheet homeSheet = selection.Worksheet)
            {
                // Unhide the container rows
                using (Range hiddenRange = homeSheet.GetHiddenRowsColumnsOnActiveSheetWhenGroupesExpanded(RowsColumnsMode.ROWS, false))
                {
                    if (hiddenRange != null)
                    {
                        // Each hidden area's bounds are copied out and the COM range is disposed
                        // at once. For example, area B3:D5 is stored as rows 3 to 5 and columns 2
                        // to 4.
                        foreach (Range area in hiddenRange.Areas)
                        {
                            _hiddenRegions.Add(new HiddenRegion {
                                rowFrom = area.Row,
                                rowTo = area.Row + area.RowCount - 1,
                                colFrom = area.Column,
                                colTo = area.Column + area.ColumnCount - 1
                            });

                            area.Dispose();
                        }
                    }
                }
            }

            try
            {
                if (_moveType == MoveType.UP)
                {
                    RunMoveUp(selection);
                }
                else if (_moveType == MoveType.DOWN)
                {
                    RunMoveDown(selection);
                }
            }
            catch (InvalidOperationException ex)
            {
                // Excel's errors are recognised by their message text. Both known cases show a
                // toast and end the command without rethrowing.
                if (ex.Message.Contains("To prevent possible loss of data"))
                {
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.Excel_ShortCutKeys_IneligibleSelectionWarning, string.Empty) + ResourceStrings.Excel_ShortCutKeys_CannotShiftNonBlankCells, ToastNotificationType.Warning);
                    return;
                }
                else if (ex.Message.Contains("We can't do that to a merged cell."))
                {
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.Excel_ShortCutKeys_MoveRowMergedRerionWarning, string.Empty), ToastNotificationType.Exclamation);
                    return;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Moves the selected rows above the row before them, or above that row's merged block.
        /// </summary>
        private void RunMoveUp(Range selection)
        {
            using (Worksheet homeSheet = selection.Worksheet)
            {
                using (Range cells = homeSheet.Cells())
                {
                    if (this.SingleStepUndoEnabled())
                    {
                        // The whole-sheet snapshot is taken before the cut and handed to
                        // RegisterCommandUndoOnSuccess.
                        RegisterCommandUndoOnSuccess(MoveRowUndoStep.Create(cells, 0), ResourceStrings.Excel_Undo_MoveRowUp, true);
                    }

                    using (Range selectedRow = selection.EntireRow)
                    {
                        if (selectedRow != null)
                        {
                            Range rowTakingSelectedRowsPlace = null;

                            int rowOffset = -1;
                            // For a selection starting at row 7, the neighbour is row 6.
                            int offsetedRowNumber = selection.Row + rowOffset;
                            int firstColumnInRow = 1;

                            // A single cell in column 1 of the neighbour row, used only to reach
                            // its entire row.
                            using (Range row = homeSheet.GetRange(offsetedRowNumber, firstColumnInRow, offsetedRowNumber, firstColumnInRow))
                            {
                                using (Range offsetedRow = row.EntireRow)
                                {
                                    // if merged columns exist to the left of select the entire row, so
                                    // it can be moved as a whole since only single cells or entire columns
                                    // can be moved and in turn has impact on the selection as you are doing 
                                    // the processing.
                                    if (offsetedRow.MergeCellsAggregated == OfficeWrapperEnums.AggregatedBoolResult.Mixed)
                                    {
                                        // Selecting the row lets Excel widen it to the full merged
                                        // block. If the widened selection cannot be read, the
                                        // plain row is used instead.
                                        offsetedRow.Select();

                                        using (Selection offsetRowselection = _context.ExcelApplication.Selection)
                                        {
                                            if (!offsetRowselection.TryGetRange(out rowTakingSelectedRowsPlace))
                                            {
                                                rowTakingSelectedRowsPlace = offsetedRow;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        rowTakingSelectedRowsPlace = offsetedRow;
                                    }

                                    // The cut rows are inserted in front of the neighbour block,
                                    // which therefore shifts down below them.
                                    selectedRow.Cut();
                                    rowTakingSelectedRowsPlace.Insert();

                                    rowTakingSelectedRowsPlace.Dispose();

                                    // Hidden rows are restored first, then the selection's address
                                    // is selected.
                                    RehideShiftedRegion(selection, homeSheet);
                                    SelectShiftedRegion(selection, homeSheet);
                                }
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Moves the selected rows below the row after them, or below that row's merged block.
		/// </summary>
		private void RunMoveDown(Range selection)
        {
			using (Worksheet homeSheet = selection.Worksheet)
			{
				using (Range cells = homeSheet.Cells())
				{
					if (this.SingleStepUndoEnabled())
					{
						// Offset 0, as for the move up: the snapshot is the whole sheet.
						RegisterCommandUndoOnSuccess(MoveRowUndoStep.Create(cells, 0), ResourceStrings.Excel_Undo_MoveRowDown, true);
					}

					using (Range selectedRow = selection.EntireRow)
					{
						if (selectedRow != null)
						{
							Range rowTakingSelectedRowsPlace = null;

							int selectedRowCount = selection.RowCount;
							// The row right after the selection: rows 4 to 6 (Row 4, RowCount 3)
							// give row 7.
							int rowOffset = selection.Row + selectedRowCount;
							int firstColumnInRow = 1;

							using (Range row = homeSheet.GetRange(rowOffset, firstColumnInRow, rowOffset, firstColumnInRow))
							{
								using (Range offsetedRow = row.EntireRow)
								{
									// if merged columns exist to the left of select the entire row, so
									// it can be moved as a whole since only single cells or entire columns
									// can be moved and in turn has impact on the selection as you are doing 
									// the processing.
									if (offsetedRow.MergeCellsAggregated == OfficeWrapperEnums.AggregatedBoolResult.Mixed)
									{
										offsetedRow.Select();

										using (Selection offsetRowselection = _context.ExcelApplication.Selection)
										{
											if (!offsetRowselection.TryGetRange(out rowTakingSelectedRowsPlace))
											{
												rowTakingSelectedRowsPlace = offsetedRow;
											}
										}
									}
									else
									{
										rowTakingSelectedRowsPlace = offsetedRow;
									}

									using (Cell rowCell = rowTakingSelectedRowsPlace.GetCell(1, 1))
									{
										// The cell RowCount rows below the block's first cell is
										// the first row after the block. For rows 4 to 6 moved
										// past a single row 7, the insertion point is row 8; the
										// cut rows land there, and row 7's content moves up into
										// row 4.
										using (Range insertRange = rowCell.GetCellAtOffset(rowTakingSelectedRowsPlace.RowCount, 0))
										{
											selectedRow.Cut();
											insertRange.Insert();
										}
                                    }

                                    rowTakingSelectedRowsPlace.Dispose();

                                    RehideShiftedRegion(selection, homeSheet);
                                    SelectShiftedRegion(selection, homeSheet);
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Does nothing when no hidden areas were recorded. Otherwise it unhides every row of the
        /// selection's address, then hides again the rows of each recorded area that intersects the
        /// selection.
        /// </summary>
        private void RehideShiftedRegion(Range selection, Worksheet homeSheet)
        {
            if (_hiddenRegions.Count == 0)
            {
                return;
            }

            using (Range shiftedRegion = GetShiftedRegion(selection, homeSheet))
            {
                using (Range shiftedRows = shiftedRegion.EntireRow)
                {
                    shiftedRows.Hidden = false;
                }
            }

            foreach (var area in _hiddenRegions)
            {
                // determine if this area is affected by the shift
                using (Range test = homeSheet.GetRange(area.rowFrom, area.colFrom, area.rowTo, area.colTo))
                {
                    // The test uses the recorded coordinates against the selection range as it
                    // stands now, after the move.
                    using (Range intersect = _context.ExcelApplication.Intersect(test, selection))
                    {
                        if (intersect != null)
                        {
                            using (Range shiftedHiddenRows = intersect.EntireRow)
                            {
                                shiftedHiddenRows.Hidden = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a range from the selection's current top-left corner and its size, with inclusive
        /// ends. For example, Row 5 and RowCount 3 give rows 5 to 7. The caller disposes the
        /// returned range.
        /// </summary>
        private Range GetShiftedRegion(Range selection, Worksheet homeSheet)
        {
            int rowFrom = selection.Row;
            int rowTo = selection.Row + selection.RowCount - 1;
            int colFrom = selection.Column;
            int colTo = colFrom + selection.ColumnCount - 1;

            return homeSheet.GetRange(rowFrom, colFrom, rowTo, colTo);
        }

        private void SelectShiftedRegion(Range selection, Worksheet homeSheet)
        {
            using (Range shiftedRegion = GetShiftedRegion(selection, homeSheet))
            {
                shiftedRegion.Select();
            }
        }
    }
}
