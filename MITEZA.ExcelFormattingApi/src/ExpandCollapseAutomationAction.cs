/*
 * Expands or collapses every row or column outline group on the active worksheet, then reselects
 * an entire row or column from the prior selection. PreAutomationTasks asks for no-undo consent
 * and rejects a missing or final workbook and a sheet protected against formatting. AutomationTask
 * snapshots the outline state as an undo step, and exits early when there is nothing to expand or
 * collapse. It then fixes comment placement, pushes an Excel state scope, changes the outline
 * levels and restores a selection. The undo text chosen by the row or column method is later
 * registered by TryRegisterUndoStep together with that snapshot.
 */
using System;
using System.Globalization;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Represents expand and collapse action for Row and Column outline on active Excel worksheet
    /// </summary>
    public class ExpandCollapseAutomationAction : ExcelAutomationAction
    {
        private Application _excelApplication;
        private RangeType _rangeType;
        /// <summary>
        /// True means expand to all levels, false means collapse to the top level.
        /// </summary>
        private bool _isExpand;
        /// <summary>
        /// Set by ExpandCollapseRow or ExpandCollapseColumn and read by TryRegisterUndoStep.
        /// </summary>
        protected string _undoText;
        protected UndoStep _undoStep;

        private const int _MIN_ROW_LEVELS = 1;
        private const int _MIN_COLUMN_LEVELS = 1;
        /// <summary>
        /// Excel outlines have at most eight levels, so level 8 shows every group and level 1 shows
        /// only the outermost.
        /// </summary>
        private const int _MAX_ROW_LEVELS = 8;
        private const int _MAX_COLUMN_LEVELS = 8;

        /// <summary>
        /// Grid limits of a worksheet (columns A to XFD, rows 1 to 1048576), used to build
        /// whole-row or whole-column addresses in SelectWorksheet.
        /// </summary>
        private string FIRSTCOLUMNTEXT = "A";
        private string LASTCOLUMNTEXT = "XFD";
        private string FIRSTROWNUMBER = "1";
        private string LASTROWNUMBER = "1048576";

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpandCollapseAutomationAction"/> class.
        /// Represents an action to either expand or collapse Row or Column outline on active worksheet 
        /// </summary>
        /// <param name="automationContext">The automation context.</param>
        /// <param name="activityType">Type of the activity.</param>
        /// <param name="category">Category of the activity.</param>
        /// <param name="rangeType">Range is defined as 2 for Rows or 3 for Columns as per RangeType</param>
        /// <param name="isExpand">true is Expand Range and false is Collapse Range</param>
        public ExpandCollapseAutomationAction(ExcelAutomationContext automationContext, string activityType,
            string category, RangeType rangeType, bool isExpand)
            : base(automationContext, activityType, category)
        {
            _excelApplication = automationContext.ExcelApplication;
            _rangeType = rangeType;
            _isExpand = isExpand;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // The no-undo prompt runs before the workbook checks, so cancelling skips them.
            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }

            if (!_excelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            using (var wb = _excelApplication.GetActiveWorkbook(false))
            {
                if (wb.Final == true)
                {
                    throw new ExcelMarkedAsFinalStateException();
                }
            }

            using (var ws = _excelApplication.GetActiveWorksheet())
            {
                using (var protection = ws.Protection)
                {
                    if (ws.IsProtected == true)
                    {
                        // The sheet is rejected if any of the three formatting permissions is
                        // missing.
                        if (protection.AllowFormattingCells == false ||
                            protection.AllowFormattingRows == false ||
                            protection.AllowFormattingColumns == false)
                        {
                            throw new ProtectedWorksheetException();
                        }
                    }
                }
            }
        }

        protected override void AutomationTask()
        {
            // Declared outside the try so the outer finally can dispose the area handed back by
            // the row or column method.
            Range rng = null;

            try
            {
                using (Worksheet ws = _excelApplication.GetActiveWorksheet())
                using (var activeRange = _excelApplication.GetActiveRange())
                using (Workbook wb = ws.Workbook)
                {
                    var scopeState = new ExcelState(wb);
                    try
                    {
                        if (SingleStepUndoEnabled())
                        {
                            // The undo snapshot is taken before any outline change, so it records
                            // the prior visibility.
                            _undoStep = OutlineVisibilityUndoStep.Create(ws, _rangeType == RangeType.ColumnsRange
                                ? RowsColumnsMode.ColumnMode
                                : RowsColumnsMode.RowMode, false);

                            // When expanding, the action only proceeds if collapsed groups exist.
                            // When collapsing, it only proceeds if expanded groups exist;
                            // otherwise it returns with no change.
                            var stepExists = _isExpand
                                ? ((OutlineVisibilityUndoStep)_undoStep).CollapsedExist()
                                : ((OutlineVisibilityUndoStep)_undoStep).ExpandedExist();

                            if (!stepExists)
                            {
                                return;
                            }
                        }

                        scopeState.Interactive = ExcelState.ExcelStatus.Enable;
                        scopeState.Iteration = ExcelState.ExcelStatus.Enable;
                        scopeState.ScreenUpdating = ExcelState.ExcelStatus.Enable;
                        scopeState.Calculation = ExcelState.ExcelCalculationStatus.Manual;
                        scopeState.DisplayAlerts = ExcelState.ExcelStatus.Enable;
                        scopeState.EnableEvents = ExcelState.ExcelStatus.Enable;

                        // Comments are pinned before rows or columns are hidden, so their shapes
                        // are not hidden with them.
                        SetComments(ws);

                        using (Shapes shapes = ws.Shapes)
                        {
                            using (var outline = ws.Outline)
                            {
                                // The state values set above are assigned before Push. The finally
                                // block pairs every exit with Pop.
                                scopeState.Push();

                                if (_rangeType == RangeType.RowsRange)
                                {
                                    ExpandCollapseRow(outline, shapes, activeRange, ref rng);
                                }
                                else if (_rangeType == RangeType.ColumnsRange)
                                {
                                    ExpandCollapseColumn(outline, shapes, activeRange, ref rng);
                                }

                                // Runs after the outline change, because the selection is restored
                                // from the area the row or column method found.
                                SelectWorksheet(ws, activeRange, rng);
                            }
                        }
                    }
                    finally
                    {
                        scopeState.Pop();
                    }
                }
            }
            finally
            {
                if (rng != null)
                {
                    rng.Dispose();
                }
            }
        }

        private void ExpandCollapseRow(Outline outline, Shapes selWsShapes, Range activeRange, ref Range rng)
        {
            if (_isExpand)
            {
                _undoText = ResourceStrings.Excel_Undo_ExpandRows;
                // Showing level 8 reveals every row group. The call is repeated when the sheet
                // holds shapes.
                outline.ShowLevels(_MAX_ROW_LEVELS);
                if (selWsShapes.Count > 0)
                {
                    outline.ShowLevels(_MAX_ROW_LEVELS);
                }
            }
            else
            {
                _undoText = ResourceStrings.Excel_Undo_CollapseRows;
                _excelApplication.ScreenUpdating = false;

                // Steps down from level 8 to 1 so nested groups collapse one level at a time. With
                // uint, i goes from 1 to 0 and the loop ends without wrapping.
                for (uint i = _MAX_ROW_LEVELS; i >= _MIN_ROW_LEVELS; i--)
                {
                    outline.ShowLevels(i);
                }

                if (selWsShapes.Count > 0)
                {
                    outline.ShowLevels(_MIN_ROW_LEVELS);
                }

                // Screen updating is turned off only for the collapse loop and back on after it.
                _excelApplication.ScreenUpdating = true;
            }

            using (var areas = activeRange.Areas)
            {
                // Scans areas from the last to the first and keeps the first entire-row area it
                // finds, the last in selection order. Rng stays null if none is found.
                for (int i = areas.Count - 1; i >= 0; i--)
                {
                    if (areas[i].IsEntireRow)
                    {
                        rng = areas[i];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Set comment properties of a worksheet
        /// </summary>
        /// <param name="ws">Excel worksheet</param>
        private void SetComments(Worksheet ws)
        {
            using (var comments = ws.Comments)
            {
                // Sheets without comments skip both the placement change and the print setting.
                if (comments != null && comments.Count > 0)
                {
                    foreach (Comment comment in comments)
                    {
                        using (comment)
                        {
                            using (var shape = comment.Shape)
                            {
                                shape.Placement =
                                    ExcelPlacement.DoNotMoveAndDoNotSize; // To prevent comments to be hidden
                            }
                        }
                    }

                    using (var pageSetup = ws.PageSetup)
                    {
                        // Print setting is applied once for the sheet after all comments are
                        // pinned.
                        pageSetup.PrintComments = ExcelPrintLocation.PrintAsDisplayed; // Excel default value
                    }
                }
            }
        }

        private void ExpandCollapseColumn(Outline outline, Shapes selWsShapes, Range activeRange, ref Range rng)
        {
            if (_isExpand)
            {
                _undoText = ResourceStrings.Excel_Undo_ExpandColumns;
                // A row level of 0 leaves rows untouched, so only column groups change.
                outline.ShowLevels(0, _MAX_COLUMN_LEVELS);
                if (selWsShapes.Count > 0)
                {
                    outline.ShowLevels(0, _MAX_COLUMN_LEVELS);
                }
            }
            else
            {
                _undoText = ResourceStrings.Excel_Undo_CollapseColumns;
                _excelApplication.ScreenUpdating = false;

                // Same descending collapse as for rows, applied to column levels only.
                for (uint i = _MAX_COLUMN_LEVELS; i >= _MIN_COLUMN_LEVELS; i--)
                {
                    outline.ShowLevels(0, i);
                }

                if (selWsShapes.Count > 0)
                {
                    outline.ShowLevels(0, _MIN_COLUMN_LEVELS);
                }

                _excelApplication.ScreenUpdating = true;
            }

            using (var areas = activeRange.Areas)
            {
                // Same backward scan as for rows, but keeping an entire-column area.
                for (int i = areas.Count - 1; i >= 0; i--)
                {
                    if (areas[i].IsEntireColumn)
                    {
                        rng = areas[i];
                        break;
                    }
                }
            }
        }

        private void SelectWorksheet(Worksheet ws, Range activeRange, Range rng)
        {
            if (rng != null)
            {
                // A whole-sheet area also counts as an entire row and column, so it is tested
                // first and the original selection is kept.
                if (rng.IsEntireWorksheet)
                {
                    activeRange.SelectWithoutGoTo();
                }
                else if (rng.IsEntireColumn)
                {
                    // Column example: rng.Column 3 gives "C1" to "C1048576", selecting the whole
                    // column.
                    using (var temprange = ws.GetRange(
                        ExcelAddinUtils.GetExcelColumnName(rng.Column) + FIRSTROWNUMBER,
                        ExcelAddinUtils.GetExcelColumnName(rng.Column) + LASTROWNUMBER))
                    {
                        temprange.SelectWithoutGoTo();
                    }
                }
                else if (rng.IsEntireRow)
                {
                    // Row example: rng.Row 5 gives "A5" to "XFD5", selecting the whole row.
                    using (Range temprange = ws.GetRange(FIRSTCOLUMNTEXT + rng.Row.ToString(CultureInfo.InvariantCulture),
                        LASTCOLUMNTEXT + rng.Row.ToString(CultureInfo.InvariantCulture)))
                    {
                        temprange.SelectWithoutGoTo();
                    }
                }
            }
            else
            {
                // With no whole row or column in the selection, the sheet itself is selected.
                ws.Select();
            }
        }

        protected override void TryRegisterUndoStep()
        {
            // Registers the snapshot from AutomationTask together with the expand or collapse text
            // set during the outline change.
            if (SingleStepUndoEnabled())
            {
                UndoService.RegisterUndoStep(_excelApplication, _undoStep, _undoText);
            }
        }
    }
}
