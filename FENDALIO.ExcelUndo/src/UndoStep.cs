/*
 * Provides the base undo step and its stacked aggregate. A step records, by name and sheet GUID,
 * the workbook, sheet, selection and copy or cut source it was created against. ExecuteUndo
 * freezes screen updating and input, re-records and clears the copy mode, resolves the persisted
 * workbook and sheet, and collapses any sheet group. It then runs the subclass's OnExecuteUndo,
 * regroups sheets, reselects, restores the marquee and the flags, and fires CallBackAction.
 * Aggregates hold child steps on a stack and undo them newest first, and ExpandAcrossWorksheets
 * uses them to repeat one step over other grouped sheets.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WindowsHelper;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelUndo
{
    #region Creation
    public abstract class UndoStep : IDisposable
    {
        /// <summary>
        /// Returns a step that applies the same change to newWorksheet, or null when there is
        /// nothing to clone; ExpandAcrossWorksheets and aggregate clones skip null results.
        /// </summary>
        internal abstract UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet);
        /// <summary>
        /// Receives the persisted workbook and worksheet, either of which is null when none was
        /// recorded.
        /// </summary>
        protected abstract void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet);

        /// <summary>
        /// Runs only after ExecuteUndo has completed without throwing.
        /// </summary>
        public Action CallBackAction = null;

        internal void ExecuteUndo(Application application, bool isRecursive)
        {
            try
            {
                // Suspends screen updating and user input; the finally blocks below put them back.
                DisableInteractive(application);

                // Records the copy or cut source current at undo time, then clears the mode so no
                // marquee is active while the step runs. RestorePersistedCopySelection re-issues
                // Cut or Copy on the recorded range afterwards.
                this.PersistCurrentCopySelection(application);
                application.CutCopyMode = ExcelCutCopyMode.xlCopyModeNone;

                using (Workbook persistedWorkbook = GetPersistedWorkbook(application))
                {
                    // Grouped sheets are collapsed only when a workbook was recorded; without one
                    // the subclass gets null for both arguments.
                    if (persistedWorkbook != null)
                        this.PersistCurrentGroupedSheets(persistedWorkbook);

                    using (Worksheet persistedWorksheet = persistedWorkbook != null
                        ? GetPersistedWorksheet(persistedWorkbook)
                        : null)
                    {
                        OnExecuteUndo(application, persistedWorkbook, persistedWorksheet);
                    }
                }

                // Restoration has its own try block, so its failures are wrapped the same way and
                // the flags come back even if reselecting fails. The outer finally then writes the
                // same values a second time.
                try
                {
                    // The flag set by the first call is still true, so this returns at once and
                    // the states saved by that first call are kept.
                    DisableInteractive(application);

                    this.RestoreCurrentGroupedSheets();
                    RestorePersistedSelection(application);
                    RestorePersistedCopySelection(application);
                }
                catch (UndoOnProtectedSheetException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, ex, true);
                }
                finally
                {
                    RestoreInteractive(application);
                }
            }
            catch (UndoOnProtectedSheetException)
            {
                // Protected-sheet failures escape unwrapped; all other failures are wrapped in an
                // UndoException.
                throw;
            }
            catch (Exception ex)
            {
                throw new UndoException(GlobalMessages.GENERIC_UNDO_ERROR, ex, true);
            }
            finally
            {
                RestoreInteractive(application);
            }

            if (CallBackAction != null)
                CallBackAction();
        }

        /// <summary>
        /// Records the workbook name, then, as requested, the current selection and copy or cut
        /// source, all read through the workbook's Application.
        /// </summary>
        protected void PersistByName(Workbook workbookToPersist, bool persistCurrentSelection = true, bool persistCurrentCopySelection = true)
        {
            using (Application application = workbookToPersist.Application)
            {
                if (workbookToPersist != null)
                    PersistWorkbookByName(workbookToPersist);

                if (persistCurrentSelection)
                    PersistCurrentSelection(application);
                if (persistCurrentCopySelection)
                    PersistCurrentCopySelection(application);
            }
        }

        /// <summary>
        /// Works like the workbook overload, but also stores the sheet name and GUID, which
        /// GetPersistedWorksheet needs to hand the subclass a worksheet.
        /// </summary>
        protected void PersistByName(Worksheet worksheetToPersist, bool persistCurrentSelection = true, bool persistCurrentCopySelection = true)
        {
            using (Application application = worksheetToPersist.Application)
            {
                if (worksheetToPersist != null)
                    PersistWorksheetByName(worksheetToPersist);

                if (persistCurrentSelection)
                    PersistCurrentSelection(application);
                if (persistCurrentCopySelection)
                    PersistCurrentCopySelection(application);
            }
        }

        /// <summary>
        /// Returns the overlap of range with its sheet's UsedRange, so callers can leave out cells
        /// beyond the used area.
        /// </summary>
        protected Range TrimToUsedRange(Range range)
        {
            using (Worksheet worksheet = range.Worksheet)
            using (Range usedRange = worksheet.UsedRange)
            {
                return Range.Intersect(range, usedRange);
            }
        }

        //=============================

        protected void PersistWorkbookByName(Workbook workbook)
        {
            // Only the workbook name is stored here. The worksheet fields are left untouched, so
            // GetPersistedWorksheet yields null unless a worksheet was also persisted.
            _persistedWorkbookName = workbook.Name;
        }

        protected void PersistWorksheetByName(Worksheet worksheet)
        {
            using (Workbook workbook = worksheet.Workbook)
            {
                _persistedWorkbookName = workbook.Name;
            }

            _persistedWorksheetName = worksheet.Name;
            // The GUID lets the sheet be found even if it is renamed before the undo runs.
            _persistedWorksheetGuid = worksheet.MITEZAWorksheetGuid;
        }

        /// <summary>
        /// Returns null when no workbook was recorded, and throws UndoException when one was
        /// recorded but is no longer open under that name; the caller disposes the result.
        /// </summary>
        protected Workbook GetPersistedWorkbook(Application application)
        {
            //Guid/GID not neccessary because a duplicate workbook cannot be saved, therefore no duplicate names are possible for workbooks.

            if (string.IsNullOrEmpty(_persistedWorkbookName))
                return null;

            Workbook workbook;

            using (Workbooks workbooks = application.Workbooks)
            {
                if (workbooks.TryGetWorkbook(_persistedWorkbookName, out workbook))
                    return workbook;
                else
                    throw new UndoException(ResourceStrings.WorkbookNameNotRetreiveNameError);
            }
        }

        /// <summary>
        /// Unlike the private overload, this throws when no workbook was recorded, and it returns
        /// null when only the workbook was recorded.
        /// </summary>
        protected Worksheet GetPersistedWorksheet(Application application)
        {
            using (Workbook workbook = GetPersistedWorkbook(application))
            {
                if (workbook != null)
                    return GetPersistedWorksheet(workbook);
                else
                    throw new UndoException(ResourceStrings.WorksheetNameNotRetreiveNameError);
            }
        }

        private Worksheet GetPersistedWorksheet(Workbook workbook)
        {
            if (string.IsNullOrEmpty(_persistedWorksheetName))
                return null;

            // Any lookup failure, including a sheet that matches neither the name nor the GUID,
            // surfaces as UndoException.
            try
            {
                return GetWorksheetByNameOrGuid(workbook, _persistedWorksheetName, _persistedWorksheetGuid);
            }
            catch
            {
                throw new UndoException(ResourceStrings.WorksheetNameNotRetreiveNameError);
            }
        }

        // ========================

        protected void PersistCurrentSelection(Application application)
        {
            Selection selection = null;
            Range range = null;
            // Nothing is recorded unless there is a selection and it is a range; in that case the
            // earlier values stay in place.
            if (application.TryGetSelection(out selection))
            {
                using (selection)
                {
                    if (selection.TryGetRange(out range))
                    {
                        using (range)
                        using (Worksheet worksheet = range.Worksheet)
                        using (Workbook workbook = worksheet.Workbook)
                        using (Application application2 = range.Application)
                        using (Cell activeCell = application2.GetActiveCell())
                        {
                            // The active cell is saved too, so RestorePersistedSelection can
                            // reactivate that same cell inside the range.
                            _persistedSelectionAddress = ExcelHelper.GetRangeAddress(range);

                            _persistedSelectionWorksheetName = worksheet.Name;
                            _persistedSelectionWorksheetGuid = worksheet.MITEZAWorksheetGuid;

                            _persistedSelectionWorkbookName = workbook.Name;

                            _persistedSelectionActiveCell = ExcelHelper.GetRangeAddress(activeCell);
                        }
                    }
                }
            }
        }

        protected void RestorePersistedSelection(Application application)
        {
            if (string.IsNullOrEmpty(_persistedSelectionAddress))
                return;

            // Failures are only logged, so an undo whose old selection can no longer be reached
            // still counts as done.
            try
            {
                using (Workbooks workbooks = application.Workbooks)
                using (Workbook workbook = workbooks[_persistedSelectionWorkbookName])
                using (Worksheet worksheet = GetWorksheetByNameOrGuid(workbook, _persistedSelectionWorksheetName, _persistedSelectionWorksheetGuid))
                using (Range range = worksheet.GetRange(_persistedSelectionAddress))
                {
                    range.SelectWithoutGoTo();

                    // Activating a cell after selecting keeps the whole range selected while
                    // moving the active cell back to the recorded one.
                    using (Range activeCell = worksheet.GetRange(_persistedSelectionActiveCell))
                        activeCell.Activate();
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Could not restore selection.");
            }
        }

        // ========================

        protected void PersistCurrentCopySelection(Application application)
        {
            Range range = null;
            try
            {
                ExcelCutCopyMode previousCutCopyMode = application.CutCopyMode;
                // Without a copy or cut mode there is no marquee to remember, and the stored
                // fields are left untouched.
                if (previousCutCopyMode == ExcelCutCopyMode.xlCopyModeNone)
                    return;

                //Note: Do not use range from Application.CutCopyMode
                //      because it cannot be compared with other ranges.

                range = ExcelClipboardHelper.Default.GetRange(application);
                if (range != null)
                {
                    using (Worksheet worksheet = range.Worksheet)
                    using (Workbook workbook = worksheet.Workbook)
                    {
                        _persistedCopySelectionAddress = ExcelHelper.GetRangeAddress(range);

                        _persistedCopySelectionWorksheetName = worksheet.Name;
                        _persistedCopySelectionWorksheetGuid = worksheet.MITEZAWorksheetGuid;

                        _persistedCopySelectionWorkbookName = workbook.Name;

                        // Remembered so the restore re-creates a cut marquee rather than a copy
                        // marquee.
                        _persistedCopySelectionWasCutMode = (previousCutCopyMode == ExcelCutCopyMode.xlCopyModeCut);
                    }
                }
            }
            finally
            {
                // The clipboard range is disposed here; the wrappers derived from it are disposed
                // by their own using blocks.
                range?.Dispose();
            }
        }

        protected void RestorePersistedCopySelection(Application application)
        {
            if (string.IsNullOrEmpty(_persistedCopySelectionAddress))
                return;

            try
            {
                using (Workbooks workbooks = application.Workbooks)
                using (Workbook workbook = workbooks[_persistedCopySelectionWorkbookName])
                using (Worksheet worksheet = GetWorksheetByNameOrGuid(workbook, _persistedCopySelectionWorksheetName, _persistedCopySelectionWorksheetGuid))
                using (Range range = worksheet.GetRange(_persistedCopySelectionAddress))
                {
                    // Re-issuing Cut or Copy on the recorded range brings the marquee back after
                    // ExecuteUndo cleared the mode.
                    if (_persistedCopySelectionWasCutMode)
                        range.Cut();
                    else
                        range.Copy();
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Undo error: copy selection could not be restored.");
            }
        }

        // ========================

        protected void DisableInteractive(Application application)
        {
            // The guard makes nested calls no-ops, so the states saved by the first call are the
            // ones restored.
            if (this._interactiveDisabled)
                return;

            _previousScreenUpdatingState = application.ScreenUpdating;
            application.ScreenUpdating = false;

            try
            {
                bool previousInteractiveState = application.Interactive;
                application.Interactive = false;
                // Assigned only after the set succeeds, so RestoreInteractive leaves Interactive
                // alone when it could not be changed.
                _previousInteractiveState = previousInteractiveState;
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                //ignore, some parts of Undo framework operate with DisplayAlerts mode enabled, due to
                //the protection warning popups. We cannot set Interactive property when DisplayAlerts
                //is suppressed.
            }

            _interactiveDisabled = true;
        }

        protected void RestoreInteractive(Application application)
        {
            // Nothing is written unless DisableInteractive ran, and each flag is restored only if
            // its earlier value was saved.
            if (!_interactiveDisabled)
                return;

            if (_previousScreenUpdatingState != null)
                application.ScreenUpdating = _previousScreenUpdatingState.Value;

            if (_previousInteractiveState != null)
                application.Interactive = _previousInteractiveState.Value;
        }

        private Worksheet GetWorksheetByNameOrGuid(Workbook workbook, string name, string guid)
        {
            try
            {
                // The name is tried first; only NoSheetByNameException triggers the GUID fallback,
                // and any other exception propagates.
                return workbook.GetWorksheetByName(name);
            }
            catch (NoSheetByNameException)
            {
                //if there is a name mismatch, try to retreive the sheet by its GUID (if provided)
                using (Worksheets worksheets = workbook.Worksheets)
                {
                    foreach (Worksheet workSheet in worksheets)
                    {
                        using (workSheet)
                        {
                            if (workSheet.MITEZAWorksheetGuid == guid)
                                return workSheet.Clone();
                        }
                    }
                }
            }

            // Reached when neither the name nor any sheet's GUID matched.
            throw new NoSheetByNameException();
        }


        /// <summary>
        /// Identity of the target workbook and sheet; the GUID is the fallback when the name no
        /// longer matches.
        /// </summary>
        private string _persistedWorksheetName;
        private string _persistedWorksheetGuid;
        private string _persistedWorkbookName;

        /// <summary>
        /// The selection to reselect after undo, located by workbook name, sheet name or GUID, and
        /// address.
        /// </summary>
        private string _persistedSelectionAddress;
        private string _persistedSelectionWorkbookName;
        private string _persistedSelectionWorksheetName;
        private string _persistedSelectionWorksheetGuid;
        private string _persistedSelectionActiveCell;

        /// <summary>
        /// The copy or cut source to mark again after undo, located the same way.
        /// </summary>
        private string _persistedCopySelectionAddress;
        private string _persistedCopySelectionWorkbookName;
        private string _persistedCopySelectionWorksheetName;
        private string _persistedCopySelectionWorksheetGuid;
        private bool _persistedCopySelectionWasCutMode;

        /// <summary>
        /// States saved by DisableInteractive; null means that value was not saved.
        /// </summary>
        private bool _interactiveDisabled = false;
        private bool? _previousScreenUpdatingState = null;
        private bool? _previousInteractiveState = null;

        #endregion

        internal string CycleId { get; set; }
        internal string RegisteredUndoText { get; set; }

        #region Dispose methods

        // When Undo step for revert hidden text does not get disposed properly it causes 'Unable to change data validation settings' error

        public void Dispose()
        {
            // Releases the sheet group still held when undo did not reach
            // RestoreCurrentGroupedSheets, then lets subclasses release their own resources.
            if (_persistedSelectedSheets != null)
            {
                _persistedSelectedSheets.Dispose();
                _persistedSelectedSheets = null;
            }
            OnDisposing(false);
        }
        /// <summary>
        /// Hook for subclasses; Dispose passes false.
        /// </summary>
        protected virtual void OnDisposing(bool disposingFromFinalizer) { }

        #endregion

        #region State restoration

        private void PersistCurrentGroupedSheets(Workbook workbook)
        {
            using (Windows windows = workbook.Windows)
            {
                // Only the workbook's first window is consulted, and with no windows no group is
                // stored.
                if (windows.Count > 0)
                {
                    using (Window window = windows[0])
                    {
                        // Kept as a field so RestoreCurrentGroupedSheets can reselect the same
                        // group after the step runs.
                        _persistedSelectedSheets = window.SelectedSheets;
                        //Clipboard paste etc. operations will not work with grouped sheets, so avoid automatically selecting
                        //grouped sheets and just remember the current selection.
                        if (_persistedSelectedSheets.Count > 1)
                            _persistedSelectedSheets.SelectSingleSheet();
                    }
                }
            }
        }

        private void RestoreCurrentGroupedSheets()
        {
            try
            {
                if (_persistedSelectedSheets != null)
                {
                    // The field is set to null after disposal so a later Dispose does not release
                    // it again. Errors are logged, so a failed regroup does not fail the undo.
                    _persistedSelectedSheets.Select();
                    _persistedSelectedSheets.Dispose();
                    _persistedSelectedSheets = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Could not restore state of selected sheets.");
            }
        }
        private Sheets _persistedSelectedSheets = null;

        #endregion

        #region Grouped sheets support

        /// <summary>
        /// Returns undoStep unchanged unless more than one sheet is selected in the first window.
        /// For example, with Sheet1, Sheet2 and Sheet3 grouped and worksheet Sheet1, it returns an
        /// aggregate of undoStep plus clones for Sheet2 and Sheet3.
        /// </summary>
        public static UndoStep ExpandAcrossCurrentGroupedSheets(UndoStep undoStep, Worksheet worksheet)
        {
            Worksheet otherWorksheet;
            //Check if worksheets are grouped.
            //If yes, this method may make the existing Undo step apply across
            //multiple sheets at the same time (and the return value will be
            //an UndoStepAggregate instance).
            using (Workbook workbook = worksheet.Workbook)
            using (Windows windows = workbook.Windows)
            {
                if (windows.Count > 0)
                {
                    using (Window firstWindow = windows[0])
                    using (Sheets selectedSheets = firstWindow.SelectedSheets)
                    {
                        if (selectedSheets.Count > 1)
                        {
                            string originalWorksheetName = worksheet.Name;
                            var otherWorksheets = new List<Worksheet>();
                            // SelectedSheets is indexed from 1. Entries that TryGetWorksheet
                            // rejects are skipped, as is the sheet with the original's name.
                            for (int sheetIndex = 1; sheetIndex <= selectedSheets.Count; sheetIndex++)
                            {
                                if (selectedSheets.TryGetWorksheet(sheetIndex, out otherWorksheet))
                                {
                                    if (otherWorksheet.Name != originalWorksheetName)
                                        otherWorksheets.Add(otherWorksheet);
                                }
                            }

                            if (otherWorksheets.Count > 0)
                            {
                                undoStep = ExpandAcrossWorksheets(undoStep, otherWorksheets);
                            }
                        }
                    }
                }
            }

            return undoStep;
        }

        //Expand/iterate across all worksheets. The result 'UndoStepAggregate' will contain
        //child step clones for each specified worksheet.
        public static UndoStep ExpandAcrossWorksheets(UndoStep undoStep, IEnumerable<Worksheet> worksheets)
        {
            if (undoStep == null)
                return null;

            // The original goes in first, so during undo the stack pops the clones first and the
            // original last.
            UndoStepAggregate undoStepAggregate = UndoStepAggregate.Create();
            undoStepAggregate.Add(undoStep);

            foreach (Worksheet worksheet in worksheets)
            {
                UndoStep undoStepClone = undoStep.CloneToDifferentWorksheet(worksheet);
                if (undoStepClone != null)
                    undoStepAggregate.Add(undoStepClone);
            }

            // If every clone came back null, only the original is in the aggregate, so it is
            // returned as is.
            if (undoStepAggregate.Count <= 1)
                return undoStep;
            else
                return undoStepAggregate;
        }

        #endregion

        /// <summary>
        /// Base steps never match; subclasses override this to say when two steps act on the same
        /// target.
        /// </summary>
        internal virtual bool CompareTarget(UndoStep compareTo)
        {
            return false;
        }
    }

    /// <summary>
    /// Add ignores null steps. Execute runs the children directly, so the aggregate records and
    /// restores no selection or copy state of its own, while each child still does so through
    /// ExecuteUndo.
    /// </summary>
    public class UndoStepAggregate : UndoStepAggregateBase
    {
        public static UndoStepAggregate Create()
        {
            return new UndoStepAggregate();
        }

        public void Add(UndoStep undoStep)
        {
            if (undoStep == null)
                return;

            PushUndoStep(undoStep);
        }

        public void Execute(Application application)
        {
            OnExecuteUndo(application, null, null);
        }
    }

    /// <summary>
    /// Holds child steps on a stack; undo, cloning, comparison and disposal all walk it.
    /// </summary>
    public class UndoStepAggregateBase : UndoStep
    {
        public int Count
        {
            get
            {
                return _undoSteps.Count;
            }
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            // Children run newest first, and each is disposed after it runs. A failure other than
            // a protected sheet still disposes that child and leaves the remaining steps on the
            // stack as the exception propagates.
            while (_undoSteps.Count > 0)
            {
                //remove from stack first, then perform the operation.
                //this is done so that in case of a protected sheet exception
                //the failing step would be at the top of the UndoStep stack
                //for consistent behaviour.
                UndoStep undoStep = _undoSteps.Pop();
                bool keepAlive = false;

                try
                {
                    // The child's full ExecuteUndo runs, so each child restores its own selection
                    // and copy state.
                    undoStep.ExecuteUndo(application, true);
                }
                catch (UndoOnProtectedSheetException)
                {
                    //Disposing of this UndoStep must be avoided, because the UndoException
                    //that will be dealt with in the outside will try to retry the Undo at a later point,
                    //(after giving the user the opportunity to cancel removing protection from a protected sheet)
                    //So for that, we need to keep the UndoStep instance alive.
                    _undoSteps.Push(undoStep);
                    keepAlive = true;
                    throw;
                }
                finally
                {
                    if (!keepAlive)
                        undoStep.Dispose();
                }
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            var clone = new UndoStepAggregate();

            // A Stack enumerates from the top, so Reverse feeds the oldest step first and the
            // clone's stack ends up in the same order.
            foreach (UndoStep undoStep in _undoSteps.Reverse())
            {
                UndoStep childClone = undoStep.CloneToDifferentWorksheet(newWorksheet);
                if (childClone != null)
                    clone.Add(childClone);
            }

            // Returns null when no child could be cloned, which callers treat as nothing to add.
            return (clone.Count > 0) ? clone : null;
        }

        internal override bool CompareTarget(UndoStep compareTo)
        {
            if (!(compareTo is UndoStepAggregate compareToAggregate))
                return false;

            // ToArray lists both stacks top first, so steps are paired by position. Any child that
            // does not override CompareTarget makes the whole comparison false.
            UndoStep[] undoSteps = _undoSteps.ToArray();
            UndoStep[] compareToUndoSteps = compareToAggregate._undoSteps.ToArray();

            if (undoSteps.Length != compareToUndoSteps.Length)
                return false;

            for (int i = 0; i < undoSteps.Length; i++)
            {
                if (!undoSteps[i].CompareTarget(compareToUndoSteps[i]))
                    return false;
            }
            return true;
        }

        protected void PushUndoStep(UndoStep undoStep)
        {
            // Unlike UndoStepAggregate.Add, a null step is an error here.
            if (undoStep == null)
                throw new ArgumentNullException("undoStep", GlobalMessages.PARAMETER_CANNOT_BE_NULL);

            _undoSteps.Push(undoStep);
        }

        readonly Stack<UndoStep> _undoSteps = new Stack<UndoStep>();

        protected override void OnDisposing(bool disposingFromFinalizer)
        {
            // Each child is disposed even if an earlier one throws; failures are logged.
            while (_undoSteps.Count > 0)
            {
                UndoStep undoStep = _undoSteps.Pop();
                try
                {
                    undoStep.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex, "Error in UndoStepAggregateBase.OnDisposing().");
                }
            }

            base.OnDisposing(disposingFromFinalizer);
        }
    }

    /// <summary>
    /// Captures one range's indent level and writes it back on the persisted worksheet.
    /// </summary>
    public class UnusedRangeIndentLevelUndoStep : UndoStep
    {
        public static UndoStep Create(Range range)
        {
            try
            {
                // Thrown inside the try, so a null range is logged and returned as a
                // FaultedUndoStep rather than raised.
                if (range == null)
                    throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);

                return new UnusedRangeIndentLevelUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of UnusedRangeIndentLevelUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        private UnusedRangeIndentLevelUndoStep(Range range)
        {
            // Persisting the worksheet gives OnExecuteUndo a non-null persistedWorksheet to
            // resolve the address against.
            PersistByName(range.Worksheet, persistCurrentSelection: true);

            _originalRangeAddress = ExcelHelper.GetRangeAddress(range);

            _indentLevel = range.IndentLevel;
        }

        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            using (Range range = persistedWorksheet.GetRange(_originalRangeAddress))
            {
                // A null captured level leaves the range as it is.
                if (_indentLevel != null)
                    range.IndentLevel = _indentLevel;
            }
        }

        internal override ExcelUndo.UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            // The clone captures the new sheet's current indent at the same address.
            using (Range newRange = newWorksheet.GetRange(_originalRangeAddress))
                return Create(newRange);
        }

        private string _originalRangeAddress;
        private int? _indentLevel;
    }
}
