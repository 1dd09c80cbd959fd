/*
 * Pastes row and column properties from the copied range onto a target. The recorded undo covers
 * column widths, row heights, and outline and group visibility. CommandValidate rejects protected
 * selections, mismatched shapes of copied and target ranges, and pastes that run past the sheet
 * edge or exceed the size limit. Execute temporarily sets Excel state and caps an entire-worksheet
 * source to its used area plus a margin. It records undo when undo isn't disabled and then hands
 * both ranges to a native routine. RegisterUndo picks which row and column undo steps to record
 * from the shape of the affected range.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Notification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities.Helper;
using MITEZA.Localization;

namespace MITEZA.ExcelCopyPasteApi
{
    public class PasteRangePropertiesCommand : PasteRangeCommandBase
    {
        #region private fields

        /// <summary>
        /// Number of rows and columns kept beyond the last used cell when an entire worksheet was
        /// copied, so the whole sheet isn't processed.
        /// </summary>
        private const int EntireWorksheetRowColumnCountThreshold = 5000;

        #endregion

        #region public methods

        public PasteRangePropertiesCommand(MITEZA.ExcelAutomation.ExcelAutomationContext context)
            : base(context, RangeType.Cell)
        {
            // The returned token is kept in CommandUsageTrackingToken for the base command's usage
            // tracking.
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking("PasteRangeProperties", "COPY_PASTE", true);
        }

        #endregion

        #region protected overrides

        protected override bool EnableCalculation
        {
            get { return true; }
        }

        protected override bool CommandValidate(Range targetRange)
        {
            // A target containing protected options stops validation before the clipboard is even
            // read.
            if (CheckSelectionForProtectedOptions(targetRange))
            {
                return false;
            }

            using (var copiedRange = GetCopiedRangeFromSystemClipboard())
            {
                // An entire-worksheet target is accepted only from an entire-worksheet copy.
                if (targetRange.IsEntireWorksheet)
                {
                    if (!copiedRange.IsEntireWorksheet)
                    {
                        WarnAboutIneligibleSelection();
                        return false;
                    }
                }
                else if (copiedRange.IsEntireWorksheet ||
                         (copiedRange.IsEntireRow && targetRange.IsEntireColumn) ||
                         (copiedRange.IsEntireColumn && targetRange.IsEntireRow) ||
                         (copiedRange.IsEntireRow && !targetRange.IsEntireRow) ||
                         (copiedRange.IsEntireColumn && !targetRange.IsEntireColumn) ||
                         (!copiedRange.IsEntireRow && !copiedRange.IsEntireColumn &&
                          (targetRange.IsEntireWorksheet || targetRange.IsEntireRow ||
                           targetRange.IsEntireColumn)) ||
                         IsThisMultipleAreaRange(targetRange))
                {
                    // Reached when the shapes don't match. That covers an entire-worksheet copy
                    // onto a smaller target, rows onto columns and the reverse, rows onto a
                    // non-row target, and columns onto a non-column target. It also covers plain
                    // cells onto whole rows, columns or sheets, and any multi-area target.
                    WarnAboutIneligibleSelection();
                    return false;
                }
            }

            // The edge and size checks run only after the shape check passes, and each fetches the
            // clipboard range again.
            if (!ValidateSelectionEdges(targetRange))
            {
                return false;
            }

            if (!ValidateSelectionSize(targetRange))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Names the kind of range that was copied inside the warning text. Worksheet is tested
        /// before row and column, so it takes precedence when several flags are set. The method
        /// returns silently when nothing is copied.
        /// </summary>
        protected void WarnAboutIneligibleSelection()
        {
            using (var copiedRange = GetCopiedRangeFromSystemClipboard())
            {
                if (copiedRange == null)
                {
                    return;
                }
                var contiguousRange = ResourceStrings.Excel_Shortcutkeys_ContiguousRange;
                if (copiedRange.IsEntireWorksheet)
                {
                    contiguousRange = ResourceStrings.Excel_ShortCutKeys_Worksheet;
                }
                else if (copiedRange.IsEntireRow)
                {
                    contiguousRange = ResourceStrings.Excel_ShortCutKeys_Row;
                }
                else if (copiedRange.IsEntireColumn)
                {
                    contiguousRange = ResourceStrings.Excel_ShortCutKeys_Column;
                }
                contiguousRange = string.Format(ResourceStrings.Excel_ShortCutKeys_PasteRowColumnProperties, contiguousRange);
                OfficeMessageBox.Instance.ShowPure(contiguousRange, ResourceStrings.Excel_ShortCutKeys_CopyRowColumnPropertiesTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Events and screen updating are switched on and a status bar message is shown while the
        /// properties are applied. Pop in the finally block restores the previous state even if the
        /// paste throws.
        /// </summary>
        protected override void Execute(Range targetRange)
        {
            using (var worksheet = targetRange.Worksheet)
            {
                var excelState = new ExcelState(worksheet.Workbook)
                {
                    EnableEvents = ExcelState.ExcelStatus.Enable,
                    ScreenUpdating = ExcelState.ExcelStatus.Enable,
                    StatusBar = ResourceStrings.Excel_Status_ApplyingSelectionFormatting
                };
                excelState.Push();
                try
                {
                    using (var copiedRange = GetCopiedRangeFromSystemClipboard())
                    {
                        using (var copiedWorksheet = copiedRange.Worksheet)
                        {
                            var sourceRange = copiedRange;
                            if (copiedRange.IsEntireWorksheet)
                            {
                                Range sourceStartRange = copiedWorksheet.GetRange("A1");
                                using (var sourceUsedRange = copiedWorksheet.UsedRange)
                                {
                                    // The last cell of the used range is the anchor for trimming
                                    // the source.
                                    var sourceOrignalUsedRange = sourceUsedRange.SpecialCells(ExcelCellType.LastCell, Type.Missing);
                                    // With the last used column at 20 and 16,384 sheet columns,
                                    // Min(5020, 16384) - 20 = 5000. With the last column at 16,000
                                    // it becomes 384, clipping the range at the sheet edge. Rows
                                    // are handled the same way.
                                    var newReducedColumns = Math.Min(sourceOrignalUsedRange.Column + EntireWorksheetRowColumnCountThreshold, sourceOrignalUsedRange.EntireRow.ColumnCount) - sourceOrignalUsedRange.Column;
                                    var newReducedRows = Math.Min(sourceOrignalUsedRange.Row + EntireWorksheetRowColumnCountThreshold, sourceOrignalUsedRange.EntireColumn.RowCount) - sourceOrignalUsedRange.Row;

                                    // The source becomes A1 through the cell offset from the last
                                    // used cell, replacing the whole-sheet range.
                                    var sourceLimitedRange =
                                        copiedWorksheet.GetRange(string.Format("{0}:{1}", sourceStartRange.Address.CellPart(true),
                                            sourceOrignalUsedRange.GetCellAtOffset(newReducedRows, newReducedColumns).Address.CellPart(true)));

                                    sourceRange = sourceLimitedRange;
                                }
                            }

                            // An entire-worksheet target is addressed from A1, matching the
                            // A1-based source.
                            var destinationRange =
                                targetRange.IsEntireWorksheet ? worksheet.GetRange("A1") : targetRange;

                            if (DisableUndo == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.NotDisable)
                            {
                                // The undo area covers the whole destination only when its size is
                                // a multiple of the source; otherwise it shrinks to the source
                                // size. For example, 6 destination rows with 3 source rows keeps
                                // 6, while 5 with 3 uses 3. Columns follow the same rule.
                                RegisterUndo(destinationRange.GetResized(destinationRange.RowCount % sourceRange.RowCount == 0 ? destinationRange.RowCount : sourceRange.RowCount,
                                                                         destinationRange.ColumnCount % sourceRange.ColumnCount == 0 ? destinationRange.ColumnCount : sourceRange.ColumnCount));
                            }
                            // The native routine receives the raw ranges plus whether the copy was
                            // an entire worksheet.
                            NativeImports.DoPasteRowColumnPropertiesCommand(sourceRange.GetUnsafeRange(),
                                destinationRange.GetUnsafeRange(), copiedRange.IsEntireWorksheet);
                        }
                    }
                }
                finally
                {
                    excelState.Pop();
                }
            }
        }

        /// <summary>
        /// Column steps are added unless the range is entire rows only, and row steps are added
        /// unless it is entire columns only. So plain cells and entire worksheets get both sets of
        /// steps.
        /// </summary>
        private void RegisterUndo(Range range)
        {
            using (var worksheet = range.Worksheet)
            {
                var undoStep = new FENDALIO.ExcelUndo.UndoStepAggregate();
                if (!range.IsEntireRow || range.IsEntireColumn)
                {
                    undoStep.Add(FENDALIO.ExcelUndo.ColumnWidthsUndoStep.Create(range, true));
                    undoStep.Add(FENDALIO.ExcelUndo.OutlineVisibilityUndoStep.Create(worksheet,
                                                                                RowsColumnsMode.Columns, true));
                    undoStep.Add(FENDALIO.ExcelUndo.GroupsAndVisibilityUndoStep.Create(range,
                                                                                  RowsColumnsMode.Columns));
                }

                if (range.IsEntireRow || !range.IsEntireColumn)
                {
                    undoStep.Add(FENDALIO.ExcelUndo.RowHeightsUndoStep.Create(range, true));
                    undoStep.Add(FENDALIO.ExcelUndo.OutlineVisibilityUndoStep.Create(worksheet,
                                                                                RowsColumnsMode.Rows, true));
                    undoStep.Add(FENDALIO.ExcelUndo.GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Rows));
                }
                // The aggregate is registered so that it applies only when the command succeeds.
                RegisterCommandUndoOnSuccess(undoStep, ResourceStrings.Excel_Undo_PasteRowAndColumnProperties, true);
            }
        }

        #endregion
    }
}
