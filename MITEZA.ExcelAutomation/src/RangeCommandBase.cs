/*
 * Runs a command on the current selection in a fixed order in Invoke. It checks for an active
 * workbook and edit mode, reads the undo setting, and captures the selection into OriginalRange.
 * It then asks CanExecute, asks the user to accept the lack of undo, runs CommandValidate,
 * switches Excel settings off through XLState, and calls the subclass's Execute with the range.
 * The helper methods are checks a subclass can call for protection, multiple areas, size and
 * grouped sheets. OriginalRange and DisableUndo are set at the start of each Invoke, XLState once
 * the workbook is known, and SheetChangeEventTarget is disposed and cleared at its end.
 */
using System;
using System.Runtime.InteropServices;

using FENDALIO.ComWrappers;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities.Helper;
using static FENDALIO.ExcelWrappers.Utils.NativeImports;
using System.Collections.Generic;
using FENDALIO.Interfaces;

namespace MITEZA.ExcelAutomation
{
    public abstract class RangeCommandBase : CommandBase
    {
        private readonly Boolean _enableScreenUpdating;
        /// <summary>
        /// The selection captured by Invoke; it is disposed when Invoke's using block ends, so it
        /// is valid only during CanExecute, CommandValidate and Execute.
        /// </summary>
        protected Range OriginalRange;
        protected ExcelState XLState;
        /// <summary>
        /// Chooses what GetRangeByDestinationRangeType widens to, and which whole-row or
        /// whole-column selections IsSelectionMatchDestinationRangeType accepts.
        /// </summary>
        protected readonly RangeType DestinationRangeType;

        /// <summary>
        /// Built here only for RangeType.Cell destinations; otherwise it stays null unless a
        /// subclass assigns it.
        /// </summary>
        protected ProperEnumerateRangeCallback RangeCallback;

        protected abstract void Execute(Range selection);

        /// <summary>
        /// Holds the empty-range warning text, and is the text that WarnAboutNoActiveWorkbook
        /// shows.
        /// </summary>
        private string _NoActiveWorkbookWarning = ResourceStrings.Excel_ShortCutKeys_EmptyRangeWarning;

        protected string NonContiguousRangeWarning = ResourceStrings.Excel_ShortcutKeys_InvalidSelection;

        protected string MergedCellsWarning = ResourceStrings.Excel_ShortCutKeys_SelectionWithMergedCellsWarning;

        /// <summary>
        /// Starts as Hide and is overwritten from the registry setting at the start of every
        /// Invoke; RegisterCommandUndoOnSuccess registers only when it is Show.
        /// </summary>
        public RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum DisableUndo = RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Hide;

        protected RangeCommandBase(ExcelAutomationContext context, RangeType destinationRangeType, bool enableScreenUpdating = false) : base(context)
        {
            _enableScreenUpdating = enableScreenUpdating;
            DestinationRangeType = destinationRangeType;

            if (destinationRangeType == RangeType.Cell)
            {
                // Each raw cell is wrapped for the length of one DoCellCallback call and the
                // wrapper is disposed right after; the lambda returns true for every cell and
                // ignores the state, row and column arguments.
                RangeCallback = (cell, state, formula, value, row, col) =>
                {
                    using (var rangeCell = Range.CreateWrapper(cell))
                    {
                        DoCellCallback(rangeCell, formula, value);
                    }
                    return true;
                };
            }
        }

        protected RangeCommandBase(ExcelAutomationContext context, RangeType destinationRangeType, bool enableScreenUpdating, bool flag) : this(context, destinationRangeType, enableScreenUpdating)
        {
            Flag = flag;
        }

        protected bool Flag { get; set; }

        /// <summary>
        /// False when any area is an entire row while the destination is not EntireRow, or an
        /// entire column while the destination is not EntireColumn. With EntireColumn, selecting
        /// B:D passes while 3:5 fails; with Cell, both of those fail and B2:D5 passes.
        /// </summary>
        protected bool IsSelectionMatchDestinationRangeType
        {
            get
            {
                using (Areas areas = OriginalRange.Areas)
                {
                    foreach (Range area in areas)
                    {
                        // Each area wrapper from the enumeration is disposed once it has been
                        // checked, including on the early return.
                        using(area)
                        {
                            if ((DestinationRangeType != RangeType.EntireRow && area.IsEntireRow) ||
                                (DestinationRangeType != RangeType.EntireColumn && area.IsEntireColumn))
                            {
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
        }

        protected Boolean EnableScreenUpdating => _enableScreenUpdating;

        /// <summary>
        /// Read by Invoke only while screen updating is off; when left false, events are disabled
        /// during Execute.
        /// </summary>
        protected Boolean EnableEvents { get; set; }

        /// <summary>
        /// Read by Invoke only while screen updating is off; the default of false sets calculation
        /// to manual during Execute.
        /// </summary>
        protected virtual Boolean EnableCalculation => false;

        /// <summary>
        /// Cell count above which CheckCellCountThreshold asks the user to confirm; an override
        /// changes the limit.
        /// </summary>
        protected virtual int CellCountWarningThreshold => 2500;

        /// <summary>
        /// Called by RangeCallback for each cell; it is empty here, so subclasses that enumerate
        /// cells override it.
        /// </summary>
        protected virtual void DoCellCallback(Range cell, string formula, string value) { }

        /// <summary>
        /// Throws ExcelMarkedAsFinalStateException for a workbook marked final; Invoke catches it
        /// and shows its message as a toast, so an override should keep this check by calling the
        /// base.
        /// </summary>
        protected virtual bool CommandValidate(Range selection)
        {
            using (var worksheet = selection.Worksheet)
            {
                using (Workbook wb = worksheet.Workbook)
                {
                    if (wb.Final)
                    {
                        throw new ExcelMarkedAsFinalStateException();
                    } 
                }
            }

            return true;
        }

        /// <summary>
        /// Collects a clone of the used range of each sheet selected in the active window, so a
        /// command can act on every grouped sheet. Each clone outlives the disposed sheet and
        /// used-range wrappers and belongs to the caller; with no active window the list is empty.
        /// </summary>
        protected IEnumerable<Range> GetListOfUsedRangesFromGroupedSheets()
        {
            IList<Range> ranges = new List<Range>();
            if(_automationContext.ExcelApplication.TryGetActiveWindow(out var activeWindow))
            {
                using(activeWindow)
                using(var sheets = activeWindow.SelectedSheets)
                {
                    foreach(Worksheet sheet in sheets)
                    {
                        using(sheet)
                        using(var usedRange = sheet.UsedRange)
                        {
                            ranges.Add(usedRange.Clone());
                        }
                    }
                }
            }
            return ranges;
        }

        protected IEnumerable<Range> GetSelectionListFromGroupedSheets(Range selection)
        {
            Range newSelection;
            IList<Range> ranges = new List<Range>();
            if (_automationContext.ExcelApplication.TryGetActiveWindow(out var activeWindow))
            {
                using (activeWindow)
                using (var sheets = activeWindow.SelectedSheets)
                {
                    foreach (Worksheet sheet in sheets)
                    {
                        using (sheet)
                        {
                            // Looks up the same cell address on each grouped sheet; the variable
                            // is true when that lookup succeeds, not when the cells are locked.
                            var SelectionLocked = sheet.TryGetRange(selection.Address.CellPart(true), out newSelection);
                            // Adds the range only when it exists on that sheet and is not a locked
                            // range on a protected sheet, so sheets where the command would be
                            // refused are left out of the list.
                            if (SelectionLocked && !ValidateSelectionForProtectedCells(newSelection))
                            {
                                using (newSelection)
                                {
                                    ranges.Add(newSelection.Clone());
                                }
                            }
                        }
                    }
                }
            }
            return ranges;
        }

        /// <summary>
        /// Returns false after showing the empty-range toast when the current selection cannot be
        /// read as a range; Invoke then records a usage failure.
        /// </summary>
        protected virtual bool TryGetAndEnsureSelection(out Range range)
        {
            using (Selection selection = _automationContext.ExcelApplication.Selection)
            {
                if (!selection.TryGetRange(out range))
                {
                    ToastNotificationManager.Instance.Show(EmptyRangeWarning,
                        ToastNotificationType.Information);
                    return false;
                }
                return true;
            }
        }

        protected override void WarnAboutNoActiveWorkbook()
        {
            // Uses the context's toast manager, where the other toasts in this class go through
            // the ToastNotificationManager singleton.
            _automationContext.ToastNotificationManager.Show(_NoActiveWorkbookWarning,
                ToastNotificationType.Information);
        }

        protected bool IsThisMultipleAreaRange(Range range)
        {
            try
            {
                using(var areas = range.Areas)
                {
                    if (areas.Count > 1)
                    {
                        return true;
                    }
                }
            }
            catch(COMException e)
            {
                // A COM failure while reading the areas is logged, and the range is treated as a
                // single area.
                Logger.Default.Error(e);
            }

            return false;
        }

        /// <summary>
        /// If range is of multiple area then show toast warning and return true. Else return false
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        protected bool CheckAndShowToastAboutMultipleAreaRange(Range range)
        {
            var isMultiArea = IsThisMultipleAreaRange(range);
            if (isMultiArea)
            {
                ToastNotificationManager.Instance.Show(
                    string.Format(NonContiguousRangeWarning), ToastNotificationType.Information);
            }
            return isMultiArea;
        }

        /// <summary>
        /// True for any range on a protected sheet, whether or not its cells are locked;
        /// ValidateSelectionForProtectedCells also requires the range to be locked.
        /// </summary>
        protected bool CheckSelectionForProtectedCells(Range selection)
        {
            using (Worksheet worksheet = selection.Worksheet)
            {
                if (worksheet.IsProtected)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the sheet is protected and the selection needs formatting rights it lacks:
        /// neither row nor column formatting is allowed, or whole rows lack row formatting, or
        /// whole columns lack column formatting. With only column formatting allowed, 3:3 returns
        /// true while B:B and B2:C5 return false.
        /// </summary>
        protected bool CheckSelectionForProtectedOptions(Range selection)
        {
            using (Worksheet worksheet = selection.Worksheet)
            {
                if (worksheet.IsProtected)
                {
                    using (Protection protection = worksheet.Protection)
                    {
                        if ((!protection.AllowFormattingRows && !protection.AllowFormattingColumns) ||
                        ((selection.IsEntireRow && !protection.AllowFormattingRows) ||
                        (selection.IsEntireColumn && !protection.AllowFormattingColumns)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A true result means stop, and it is returned only when the selection is over the limit
        /// and the user declines the large-selection prompt. With the default threshold of 2500, a
        /// 50 by 50 block has 2500 cells and passes without a prompt, while 51 by 50 has 2550 cells
        /// and prompts.
        /// </summary>
        protected bool CheckCellCountThreshold(Range range)
        {
            // may set a range to include the whole row or column 
            // so we need to check for that and take that into consideration
            if (range.IsEntireWorksheet || range.CellCount > CellCountWarningThreshold){
                if(!_automationContext.PromptManager.WarnAboutLargeSelectionSize()){
                    return true;
                }
            }

            return false;
        }

        protected bool CheckIfWorkbookIsShared(Range selection, bool shouldShowToastNotification = true)
        {
            // Returns the owning workbook's MultiUserEditing value.
            if ((selection.Worksheet.Workbook).MultiUserEditing)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Widens a plain block to whole rows or whole columns as DestinationRangeType asks. It
        /// returns the range unchanged when it is already whole rows or columns, or when the
        /// destination is another type. For example, B2:C3 becomes rows 2:3 for EntireRow and
        /// columns B:C for EntireColumn.
        /// </summary>
        protected Range GetRangeByDestinationRangeType(Range range)
        {
            if (!range.IsEntireRow && !range.IsEntireColumn)
            {
                switch (DestinationRangeType)
                {
                    case RangeType.EntireRow:
                        return range.EntireRow;
                    case RangeType.EntireColumn:
                        return range.EntireColumn;
                }
            }

            return range;
        }

        /// <summary>
        /// Treats null, DBNull and any value whose string form is empty as an empty formula.
        /// </summary>
        protected virtual bool IsFormulaEmpty(object formula)
        {
            return formula == null || Convert.IsDBNull(formula) || string.IsNullOrEmpty(formula.ToString());
        }

        /// <summary>
        /// True only for a locked range on a protected sheet; GetSelectionListFromGroupedSheets
        /// uses it to drop such sheets.
        /// </summary>
        protected virtual bool ValidateSelectionForProtectedCells(Range range)
        {
            using (Worksheet worksheet = range.Worksheet)
            {
                if (worksheet.IsProtected && range.Locked)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Ungroups the current group and select only active sheet.
        /// </summary>
        protected void UngroupAndSelectActiveSheet()
        {
            if (_automationContext.ExcelApplication.TryGetActiveWindow(out var activeWindow))
            {
                using (activeWindow)
                using (var selectedSheets = activeWindow.SelectedSheets)
                {
                    // Acts only when more than one sheet is selected, so a single selected sheet
                    // is left untouched.
                    if (selectedSheets.Count > 1)
                    {
                        selectedSheets.SelectSingleSheet();
                    }
                }
            }
        }

        /// <summary>
        /// Used to filter out the used range when unhide is performed on a used column or row.
        /// This avoids multi area issue and causing undesired results.
        /// E.g. inRange is used to intersect with used range. 
        /// Intersected range will be in outUsed and remaining range outside the used range will be in outNonUsed.
        /// </summary>
        /// <param name="inRange">Input range on which used and non used ranges to be extracted.</param>
        /// <param name="outUsed">Returns the used range. Excel resizes and returns to the used ranges.</param>
        /// <param name="outNonUsed">This is the remaining range when excluding the used range from inRange.</param>
        protected void DetermineUsedAndNonUsedRanges(Range inRange, out Range outUsed, out Range outNonUsed)
        {
            // outUsed is computed first because the non-used part is derived by subtracting it
            // from inRange.
            outUsed = inRange.IntersectWithUsedRange();
            outNonUsed = inRange.SubtractUsedRange(outUsed);
        }

        public override void Invoke()
        {
            try
            {
                if (!_automationContext.ExcelApplication.HasActiveWorkbook())
                {
                    WarnAboutNoActiveWorkbook();
                    return;
                }

                if (!ExcelEditModeVerified())
                {
                    // Caught by the outer catch, which shows EditModeWarning as a toast and tracks
                    // the failure.
                    throw new Exception(EditModeWarning);
                }

                // Read fresh on each call so a registry change takes effect on the next command;
                // RegisterCommandUndoOnSuccess depends on this value.
                DisableUndo = RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel;

                if (!TryGetAndEnsureSelection(out OriginalRange))
                {
                    UsageTracking.TrackFailure(CommandUsageTrackingToken);
                    return;
                }

                // Everything from here on must use OriginalRange before this block disposes it,
                // including any undo registration made during Execute.
                using (OriginalRange)
                {
                    try
                    {
                        if (!CanExecute(false))
                        {
                            UsageTracking.TrackFailure(CommandUsageTrackingToken);
                            Logger.Default.Error("RangeCommandBase: CanExecute == false");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ToastNotificationManager.Instance.Show(ex.Message);
                        UsageTracking.TrackFailure(CommandUsageTrackingToken);
                        Logger.Default.Error("RangeCommandBase: CanExecute == false");
                        return;
                    }

                    // Declining the no-undo prompt ends the command without recording a usage
                    // failure.
                    if (!_automationContext.PromptManager.WarnAboutNoUndo())
                    {
                        return;
                    }

                    using (var worksheet = OriginalRange.Worksheet)
                    {
                        using (var wb = worksheet.Workbook)
                        {
                            // Fetched for the selection's workbook before validation, so the
                            // finally block below has it to pop even when validation returns
                            // early.
                            XLState = _automationContext.GetExcelState(wb);

                            try
                            {
                                try
                                {
                                    if (!CommandValidate(OriginalRange))
                                    {
                                        UsageTracking.TrackFailure(CommandUsageTrackingToken);
                                        Logger.Default.Error("RangeCommandBase: CommandValidate failed");
                                        return;
                                    }
                                }
                                catch (Exception e)
                                {
                                    ToastNotificationManager.Instance.Show(e.Message);
                                    Logger.Default.Error(e.Message);
                                    UsageTracking.TrackFailure(CommandUsageTrackingToken);
                                    Logger.Default.Error("RangeCommandBase: CommandValidate failed");
                                    return;
                                }

                                try
                                {
                                    // These Excel settings are changed only when the command did
                                    // not ask for screen updating; otherwise Push is called with
                                    // no setting changed here.
                                    if (!EnableScreenUpdating)
                                    {
                                        XLState.Interactive = ExcelState.ExcelStatus.Disabled;
                                        XLState.BackgroundErrorChecking = ExcelState.ExcelStatus.Disabled;
                                        if (!EnableCalculation)
                                        {
                                            XLState.Calculation = ExcelState.ExcelCalculationStatus.Manual;
                                        }

                                        XLState.DisplayAlerts = ExcelState.ExcelStatus.Disabled;
                                        XLState.ScreenUpdating = ExcelState.ExcelStatus.Disabled;

                                        if (!EnableEvents)
                                        {
                                            XLState.EnableEvents = ExcelState.ExcelStatus.Disabled;
                                        }
                                    }

                                    XLState.Push();
                                }
                                catch (Exception e)
                                {
                                    // A failure while setting or pushing the state is only logged,
                                    // and Execute still runs.
                                    Logger.Default.Error(e);
                                }

                                if (this.CommandUsageTrackingToken != null && !DelayTrackDuration)
                                {
                                    this.CommandUsageTrackingToken.StartTrackDuration();
                                }

                                // Set before Execute so the subclass can clear it when nothing
                                // changed. Registration needs a true value, a non-null undo step
                                // and SingleStepUndoEnabled together.
                                IsDirty = true;

                                Execute(OriginalRange);

                                UsageTrackingTrackSuccess();

                                if (CommandUndoStep != null && IsDirty != null && IsDirty == true && SingleStepUndoEnabled())
                                {
                                    UndoService.RegisterUndoStep(_automationContext.ExcelApplication, CommandUndoStep, CommandUndoText, SupportsSheetRenaming);
                                }
                                else
                                {
                                    // An unregistered undo step is disposed here; a null step
                                    // makes the using statement do nothing.
                                    using (CommandUndoStep)
                                    { }
                                }
                            }
                            finally
                            {
                                // Pop is called whether Execute succeeded, threw, or validation
                                // returned early.
                                if (XLState != null)
                                {
                                    XLState.Pop();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ToastNotificationManager.Instance.Show(e.Message);
                UsageTracking.TrackFailure(CommandUsageTrackingToken);
                using (CommandUndoStep)
                { }
                Logger.Default.Error(e);

                // DirtyFlagNotSetException is the only exception rethrown to the caller; every
                // other one ends here after the toast, failure tracking and log.
                if (e is DirtyFlagNotSetException)
                {
                    throw;
                }

                return;
            }
            finally
            {
                // The sheet-change target is released and cleared on every exit from Invoke,
                // including early returns and the rethrow, so a later Invoke starts without it.
                if (SheetChangeEventTarget != null)
                {
                    SheetChangeEventTarget.Dispose();
                    SheetChangeEventTarget = null;
                }
            }
        }

        /// <summary>
        /// Public check that calls CanExecute with true, where Invoke itself passes false.
        /// </summary>
        public bool CanExecuteAction()
        {
            return this.CanExecute(true);
        }

        protected virtual bool CanDisableUndo
        {
            get
            {
                return true;
            }
        }

        protected Range SheetChangeEventTarget { get; set; }

        /// <summary>
        /// Registers only when DisableUndo is Show; otherwise the step is not registered here. It
        /// reads OriginalRange's worksheet, so it must be called during Execute, before Invoke
        /// disposes that range. With supportGroupedSheets set, the step is first expanded across
        /// the grouped sheets of that worksheet.
        /// </summary>
        protected virtual void RegisterCommandUndoOnSuccess(UndoStep undoStep, string undoText, bool supportGroupedSheets = true)
        {
            // Expand undo to current sheet set for calculation results.
            if (DisableUndo == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Show)
            {
                using (Worksheet worksheet = OriginalRange.Worksheet)
                {
                    if (supportGroupedSheets)
                    {
                        undoStep = UndoStep.ExpandAcrossCurrentGroupedSheets(undoStep, worksheet);
                    }
                    base.RegisterCommandUndoOnSuccess(undoStep, undoText);
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can change what Invoke records as success after Execute returns.
        /// </summary>
        protected virtual void UsageTrackingTrackSuccess()
        {
            UsageTracking.TrackSuccess(CommandUsageTrackingToken);
        }

        protected delegate void CellCallback(Range cell);
    }
}
