/*
 * Checks and runs a clever copy command, which stretches a worksheet selection to the length of a
 * nearby comparison range. Each direction fills in its own geometry and pattern tests in a derived
 * class. CommandValidate must run before Execute: it rejects unsuitable selections, finds a
 * candidate comparison range, trims it at a stop position and stores the result in
 * QualifiedComparisonRange, which Execute then fills against. The candidate, spacer and
 * stop-position steps pass data through SelectionFormulas and CCRFormulas, and these must be set
 * before the abstract pattern checks read them. The active window and its selected sheets are
 * cached on first access and released by CleanupActiveWindow after both validation and execution.
 */
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelCopyPasteUi;
using MITEZA.Localization;
using System;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;
using Application = FENDALIO.ExcelWrappers.Application;

namespace MITEZA.ExcelCopyPasteApi
{
    public abstract class CleverCopyCommandBase : RangeCommandBase
    {
        /// <summary>
        /// Cached on first access through InitializeActiveWindowAndSheets and cleared by
        /// CleanupActiveWindow, so each validate or execute pass starts from fresh objects.
        /// </summary>
        private Window _activeWindow;
        private Sheets _activeSheets;
        /// <summary>
        /// Set by TryGetQualifiedComparisonRange and TryGetCandidateComparisonRange, then read
        /// together by CheckIfApplicableRangeHasMergedCells.
        /// </summary>
        protected bool IsQcrHasMergedCells;
        protected bool IsCcrHasMergedCells;
        protected Range QualifiedComparisonRange;
        /// <summary>
        /// Formulas of the candidate comparison range. They are set in
        /// TryGetQualifiedComparisonRange before GetSpacerCount and the stop-position search read
        /// them.
        /// </summary>
        protected object[,] CCRFormulas;

        /// <summary>
        /// Used as the caption of the grouped-sheets dialog.
        /// </summary>
        protected abstract string CommandTitle { get; }

        /// <summary>
        /// Number of selection cells along the fill direction; it bounds the spacer count in
        /// GetSpacerCount.
        /// </summary>
        protected abstract int SelectionSize { get; }

        /// <summary>
        /// Set in TryGetCandidateComparisonRange; it is null when the selection's Formula is not a
        /// two-dimensional array.
        /// </summary>
        protected object[,] SelectionFormulas { get; set; }
        protected Window ActiveWindow
        {
            get
            {
                InitializeActiveWindowAndSheets();

                return _activeWindow;
            }
        }

        /// <summary>
        /// While _activeWindow is null, every access tries again to get it. Sheets are read only in
        /// the same call that obtained the window, so both stay null together when no window is
        /// available.
        /// </summary>
        private void InitializeActiveWindowAndSheets()
        {
            if (_activeWindow == null)
            {
                if (_automationContext.ExcelApplication.TryGetActiveWindow(out _activeWindow))
                {
                    if (_activeSheets == null)
                    {
                        _activeSheets = _activeWindow.SelectedSheets;
                    }
                }
            }
        }

        protected Sheets ActiveSheets
        {
            get
            {
                InitializeActiveWindowAndSheets();

                return _activeSheets;
            }
        }

        /// <summary>
        /// Selects the cached sheet group again before disposing it. Nulling both fields lets the
        /// next ActiveWindow or ActiveSheets access fetch new objects, which is why Execute still
        /// works after CommandValidate has cleaned up.
        /// </summary>
        protected void CleanupActiveWindow()
        {
            if (_activeSheets != null)
            {
                _activeSheets.Select();
                _activeSheets.Dispose();
                _activeSheets = null;
            }

            if (_activeWindow != null)
            {
                _activeWindow.Dispose();
                _activeWindow = null;
            }
        }

        protected abstract string EmptyTopLeftCellWarning { get; }

        protected CleverCopyCommandBase(ExcelAutomationContext context) : base(context, RangeType.ExcelWorksheet)
        {
            EnableEvents = true;
            // The comparison-range merged-cells message is the default text for every merged-cells
            // toast in this class.
            MergedCellsWarning = ResourceStrings.Excel_ShortCutKeys_ComparisonRangeWithMergedCellsWarning;
        }

        /// <summary>
        /// The top-left item counts as filled when its first cell has a formula, or when HasData
        /// finds any non-empty cell in item 1 of the selection. When the first cell is non-empty,
        /// the || stops before the two-dimensional formula array is needed.
        /// </summary>
        protected virtual bool CheckDataInTopLeftCellImpl(Range selection)
        {
            using (var cell = selection.GetCell(1, 1))
            {
                var selectionFormulas = selection.Formula as object[,];

                return !IsFormulaEmpty(cell.Formula) || HasData(selectionFormulas, 1);
            }
        }

        protected abstract void DoAutoFillSelectionByComparisonRange(Range selection, Range qualifiedComparisonRange);

        protected abstract Range GetCandidateComparisonRangeImpl(Range selection, object[,] formulas, Range intersection, bool bypassValidation = false);

        protected abstract Range GetQualifiedComparisonRangeImpl(Range selection, Range candidateComparisonRange, int stopPosition);

        /// <summary>
        /// Every failing check shows its own toast and returns false. A protected sheet throws
        /// instead and the exception leaves the method, but the finally block still releases the
        /// window. The grouped-sheets dialog comes last, so it opens only when every other check
        /// has passed.
        /// </summary>
        protected override bool CommandValidate(Range selection)
        {
            try
            {
                base.CommandValidate(selection);

                // Each selected sheet is disposed right after its protection is checked.
                using (var sheets = ActiveWindow.SelectedSheets)
                {
                    foreach (Worksheet workSheet in sheets)
                    {
                        using (workSheet)
                        {
                            if (workSheet.IsProtected)
                            {
                                throw new Exception(ProtectedSheetWarning);
                            }
                        }
                    }
                }

                if (CheckAndShowToastAboutMultipleAreaRange(selection))
                {
                    return false;
                }

                if (selection.IsEntireRow || selection.IsEntireColumn)
                {
                    ToastNotificationManager.Instance.Show(NonContiguousRangeWarning, ToastNotificationType.Warning);
                    return false;
                }

                if (CheckSelectionForMergedCells(selection, shortToast: true))
                {
                    return false;
                }

                // On success this fills QualifiedComparisonRange and both merged-cell flags, and
                // Execute later reads that range.
                if (!TryGetQualifiedComparisonRange(selection, out QualifiedComparisonRange)
                    || CheckIfApplicableRangeHasMergedCells())
                {
                    return false;
                }

                if (CheckIfApplicableRangeHasMergedCells())
                {
                    return false;
                }

                if (!ValidateGroupedSheets())
                {
                    return false;
                }

                return true;
            }
            finally
            {
                CleanupActiveWindow();
            }
        }

        /// <summary>
        /// Does the same fill as Execute but takes the application explicitly and reports
        /// InvalidOperationException with the common warning. The finally block releases the
        /// window, then activates the worksheet of the cell that was active at the start and then
        /// that cell, so the user lands back where they began even after other grouped sheets were
        /// filled.
        /// </summary>
        protected virtual void ExecuteSelectionOnly(Application application, Range selection)
        {
            using (var activeCell = application.GetActiveCell())
            {
                try
                {
                    if (ActiveSheets.Count > 1)
                    {
                        // Each selection range taken from the grouped sheets is filled against the
                        // one qualified range computed on the active sheet.
                        foreach (var tmpRange in GetSelectionListFromGroupedSheets(selection))
                        {
                            DoAutoFillSelectionByComparisonRange(tmpRange, QualifiedComparisonRange);
                        }
                    }
                    else
                    {
                        DoAutoFillSelectionByComparisonRange(selection, QualifiedComparisonRange);
                    }
                }
                catch (InvalidOperationException)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortCutKeys_CommonExceptionWarning, ToastNotificationType.Warning);
                }
                catch
                {
                    return;
                }
                finally
                {
                    CleanupActiveWindow();
                    if (activeCell != null)
                    {
                        using (var workSheet = activeCell.Worksheet)
                        {
                            workSheet.Activate();
                        }

                        activeCell.Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ExecuteSelectionOnly, but with a different warning text. Its finally block
        /// activates the original cell before releasing the window and does not activate that
        /// cell's worksheet first.
        /// </summary>
        protected override void Execute(Range selection)
        {
            using (var activeCell = _automationContext.ExcelApplication.GetActiveCell())
            {
                try
                {
                    if (ActiveSheets.Count > 1)
                    {
                        foreach (var tmpRange in GetSelectionListFromGroupedSheets(selection))
                        {
                            DoAutoFillSelectionByComparisonRange(tmpRange, QualifiedComparisonRange);
                        }
                    }
                    else
                    {
                        DoAutoFillSelectionByComparisonRange(selection, QualifiedComparisonRange);
                    }
                }
                catch (InvalidOperationException)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortcutKeys_NoApplicablePasteRangeWarning, ToastNotificationType.Warning);

                    return;
                }
                catch
                {
                    return;
                }
                finally
                {
                    if (activeCell != null)
                    {
                        activeCell.Activate();
                    }

                    CleanupActiveWindow();
                }
            }
        }

        /// <summary>
        /// Builds the widest possible comparison area from GetStartCell to GetEndCell and clips it
        /// to the used range. The derived class then picks the candidate from that area. For a
        /// downward copy with selection C5:C7, the area is A5:B plus the sheet's last row, clipped
        /// to the used range. errorOccured separates a real failure, which gets a toast from the
        /// caller, from a silent no.
        /// </summary>
        protected bool TryGetCandidateComparisonRange(Range selection, out Range candidateComparisonRange, out bool errorOccured)
        {
            candidateComparisonRange = null;

            try
            {
                using (var startCell = GetStartCell(selection))
                using (var endCell = GetEndCell(selection))
                using (var activeSheet = selection.Worksheet)
                using (var candidateComparisonMaxRange = activeSheet.GetRange($"{startCell.Address.CellPart(false)}:{endCell.Address.CellPart(false)}"))
                using (var validIntersection = GetApplicableIntersection(selection, candidateComparisonMaxRange))
                {
                    // The clipped intersection is preferred, and the whole area is used when no
                    // intersection was returned.
                    var formulas = validIntersection == null ? candidateComparisonMaxRange.Formula as object[,] : validIntersection.Formula as object[,];

                    // A null array means the area's Formula is not two-dimensional. The method
                    // returns false without the error flag, so the caller shows no warning.
                    if (formulas == null)
                    {
                        errorOccured = false;
                        return false;
                    }
                    // Stored here because GetCandidateComparisonRangeImpl and the later pattern
                    // checks read it.
                    SelectionFormulas = selection.Formula as object[,];
                    candidateComparisonRange = GetCandidateComparisonRangeImpl(selection, formulas, validIntersection);
                    IsCcrHasMergedCells = candidateComparisonRange.HasMergedCells();
                }
            }
            catch (Exception)
            {
                errorOccured = true;
                return false;
            }

            // A null candidate also counts as an error, so the caller shows the
            // no-applicable-range warning.
            var result = candidateComparisonRange != null;
            errorOccured = !result;

            return result;
        }

        protected abstract bool TryGetStopPositionWithSpacers(Range selection, object[,] ccrFormulas, int numberOfSpacers, out int stopPosition);

        protected abstract bool TryGetStopPosition(Range selection, object[,] ccrFormulas, out int stopPosition);

        /// <summary>
        /// Limits the comparison area to the sheet's used range. The caller falls back to the full
        /// area when this returns null.
        /// </summary>
        protected virtual Range GetApplicableIntersection(Range selection, Range applicableRange)
        {
            using (var activeSheet = selection.Worksheet)
            using (var usedRange = activeSheet.UsedRange)
            {
                return Range.Intersect(usedRange, applicableRange);
            }
        }

        /// <summary>
        /// The steps run in a fixed order: candidate range, top-left data check, candidate
        /// formulas, spacer count, stop position, then the qualified range cut from the candidate's
        /// top down to the stop position.
        /// </summary>
        protected bool TryGetQualifiedComparisonRange(Range selection, out Range qualifiedComparisonRange)
        {
            qualifiedComparisonRange = null;

            if (!TryGetCandidateComparisonRange(selection, out var candidateComparisonRange, out var errorOccured))
            {
                if (errorOccured)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortcutKeys_NoApplicablePasteRangeWarning, ToastNotificationType.Warning);
                }
                return false;
            }

            if (!CheckDataInTopLeftCell(selection))
            {
                return false;
            }

            CCRFormulas = candidateComparisonRange.Formula as object[,];

            // When spacers exist, the search steps through the column in blocks the size of the
            // selection and requires the same empty gaps in each block. Otherwise it walks one
            // cell at a time.
            var numberOfSpacers = GetSpacerCount(selection, candidateComparisonRange);
            if (numberOfSpacers > 0)
            {
                int stopPosition;

                if (!TryGetStopPositionWithSpacers(selection, CCRFormulas, numberOfSpacers, out stopPosition))
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortcutKeys_NoApplicablePasteRangeWarning, ToastNotificationType.Warning);

                    return false;
                }

                qualifiedComparisonRange = GetQualifiedComparisonRangeImpl(selection, candidateComparisonRange, stopPosition);
                IsQcrHasMergedCells = qualifiedComparisonRange.HasMergedCells();
            }

            else
            {
                int stopPosition;
                if (!TryGetStopPosition(selection, CCRFormulas, out stopPosition))
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.Excel_ShortcutKeys_NoApplicablePasteRangeWarning, ToastNotificationType.Warning);

                    return false;
                }

                qualifiedComparisonRange = GetQualifiedComparisonRangeImpl(selection, candidateComparisonRange, stopPosition);
                IsQcrHasMergedCells = qualifiedComparisonRange.HasMergedCells();
            }
            // The candidate is disposed only after the qualified range has been built from it.
            candidateComparisonRange.Dispose();

            return true;
        }

        /// <summary>
        /// Counts empty cells at the end of the first SelectionSize comparison cells, stopping at
        /// the first non-empty one from the end. With SelectionSize 3: [x, empty, empty] gives 2,
        /// [x, y, empty] gives 1, and [x, empty, y] gives 0. It returns 0 when CCRFormulas is null
        /// or holds fewer than SelectionSize cells.
        /// </summary>
        protected int GetSpacerCount(Range selection, Range qualifiedComparisonRange)
        {
            var numberOfSpacers = 0;

            if (CCRFormulas != null && CCRFormulas.Length >= SelectionSize)
            {
                for (int i = SelectionSize; i >= 1; i--)
                {
                    var cellFormula = GetCellFormulaByIndex(CCRFormulas, i);

                    if (!IsFormulaEmpty(cellFormula))
                    {
                        break;
                    }
                    numberOfSpacers++;
                }
            }

            return numberOfSpacers;
        }

        /// <summary>
        /// A null range counts as not merged. The short toast shows only MergedCellsWarning;
        /// otherwise that text is wrapped in the ineligible-selection format.
        /// </summary>
        protected bool CheckSelectionForMergedCells(Range targetRange, bool shortToast = false)
        {
            if (targetRange == null)
            {
                return false;
            }

            if (targetRange.HasMergedCells())
            {
                var warningMessage = shortToast
                    ? MergedCellsWarning
                    : string.Format(ResourceStrings.Excel_ShortCutKeys_IneligibleSelectionWarning, MergedCellsWarning);

                ToastNotificationManager.Instance.Show(warningMessage, ToastNotificationType.Warning);

                return true;
            }

            return false;
        }

        /// <summary>
        /// With more than one selected sheet, a modal dialog titled CommandTitle asks the user to
        /// confirm, and Cancel stops the command.
        /// </summary>
        protected bool ValidateGroupedSheets()
        {
            if (ActiveSheets.Count > 1)
            {
                var cleverCopyGroupedSheetsForm = new CleverCopyGroupedSheetsForm { Text = CommandTitle };
                cleverCopyGroupedSheetsForm.ShowDialog();

                if (cleverCopyGroupedSheetsForm.DialogResult == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        protected bool CheckIfApplicableRangeHasMergedCells()
        {
            if (IsCcrHasMergedCells || IsQcrHasMergedCells)
            {
                ToastNotificationManager.Instance.Show(MergedCellsWarning, ToastNotificationType.Warning);

                return true;
            }

            return false;
        }

        /// <summary>
        /// An empty one-cell selection is rejected before CheckDataInTopLeftCellImpl runs. Both
        /// failure paths show the same EmptyTopLeftCellWarning.
        /// </summary>
        protected bool CheckDataInTopLeftCell(Range selection)
        {
            if (((selection.CellCount == 1) && IsFormulaEmpty(selection.Formula)) || !CheckDataInTopLeftCellImpl(selection))
            {
                ToastNotificationManager.Instance.Show(EmptyTopLeftCellWarning, ToastNotificationType.Warning);

                return false;
            }

            return true;
        }

        /// <summary>
        /// The rest are direction-specific hooks: how formula arrays are indexed along the fill
        /// direction, how the comparison range is bounded, and how data patterns are compared.
        /// </summary>
        protected abstract bool CheckItemForContinuousData(int i, object[,] formulas);

        protected abstract bool IsDataPresentInColumnSpacers(object[,] ccrFormulas, int numberOfSpacerColumns, int startFrom);

        protected abstract bool ValidateDataPatterns(object ccrFormula, int currentIndex);

        protected abstract bool ValidateStopPosition(int stopPosition, object[,] ccrFormulas);

        protected abstract int GetCountOfNonEmptyFormulas(object[,] ccrFormulas);

        protected abstract bool HasData(object[,] selectionFormulas, int currentIndex);

        protected abstract Range GetStartCell(Range selection);

        protected abstract Range GetEndCell(Range selection);

        protected abstract object GetCellFormulaByIndex(object[,] formulaArray, int i);
    }
}
