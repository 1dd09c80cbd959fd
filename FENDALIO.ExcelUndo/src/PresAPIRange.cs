using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using MITEZA.WindowsHelper;
using Application = FENDALIO.ExcelWrappers.Application;

namespace FENDALIO.ExcelUndo
{
    internal class UndoCacheHelper
    {
        /// <summary>
        /// Carries whether the undo may go ahead after a clipboard failure: a failed backup passes
        /// false, a failed restore passes true.
        /// </summary>
        internal class ClipBoardException : System.ApplicationException
        {
            internal bool SafeToContinueUndo { get; set; }

            internal ClipBoardException(string msg, Exception innerException, bool safeToContinueUndo) :
                this(msg, innerException)
            {
                SafeToContinueUndo = safeToContinueUndo;
            }

            internal ClipBoardException(string msg) : base(msg) { }

            internal ClipBoardException(string msg, Exception innerException): base(msg, innerException) { }
        }

        /// <summary>
        /// Maps each clipboard format name to the data read for it during the last backup; set to
        /// null after a completed restore.
        /// </summary>
        private Dictionary<string, object> _cache;

        //Adding following constants since incomplete data restore causes problem and we dont want to backup Clipboard
        //which is nullified before the undo commands are executed.
        //  - MetaFilePict and EnhancedMetafile : Metafiles do not get their complete data into GetData and after subsequent Winforms
        //    and Excel operations crash with invalid memory pointer errors
        //  - Biff12 : Incomplete data restore is not supported by Biff12 clipboard type
        
        private static string[] _ExcludedClipBoardBackupFormats = new string[]
        {
            // Using metafiles seems to increase our crash rate.
            "MetaFilePict",
            "EnhancedMetafile",
            "System.Windows.Imaging.Metafile"
        };

        /// <summary>
        /// If any of these formats is on the clipboard, the whole backup is skipped and the
        /// following restore does nothing, because a partial restore of these formats is not
        /// supported.
        /// </summary>
        private static string[] _TriggerNoBackupClipBoardFormats = new string[] { "Biff12" };

        /// <summary>
        /// Static, so it is shared by every UndoCacheHelper instance, and it is reset at the start
        /// of each backup.
        /// </summary>
        private static bool _lastClipboardBackupWasSuppressedByFormat = false;

        internal UndoCacheHelper()
        {
            _cache = new Dictionary<string, object>();
        }


        [SecurityCritical]
        internal void BackupClipboard()
        {
            if (_cache == null)
            {
                _cache = new Dictionary<string, object>();
            }

            try
            {
                // Clear and reset before anything can fail, so a failed backup never leaves an
                // older snapshot or an old suppression flag to be restored later.
                _cache.Clear();
                _lastClipboardBackupWasSuppressedByFormat = false;

                ClipboardWrapper.TryOpenClipBoard(false);

                IDataObject iDataObject = Clipboard.GetDataObject();
                if (iDataObject != null)
                {
                    // Excluded formats are removed before the trigger check, so they can neither
                    // be stored nor cause the backup to be skipped.
                    var availableFormats = iDataObject.GetFormats()
                                                      .Where(x => !_ExcludedClipBoardBackupFormats.Contains(x)).ToArray();

                    // Do not backup clipboard when it contains formats such as Biff12 where we cannot restore them in their entirety
                    if (availableFormats.Any(x => _TriggerNoBackupClipBoardFormats.Contains(x)))
                    {
                        // The cache stays empty in this case, and RestoreClipboard returns at once
                        // without clearing the clipboard.
                        _lastClipboardBackupWasSuppressedByFormat = true;
                        return;
                    }

                    foreach (var format in availableFormats)
                    {
                        // A format that fails to read is left out of the cache and does not stop
                        // the other formats from being backed up.
                        try
                        {
                            if (iDataObject.GetDataPresent(format))
                            {
                                _cache.Add(format, iDataObject.GetData(format));
                            }
                        }
                        catch (Exception)
                        {
                            //Ignoring
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reported as not safe to continue, because without a backup the clipboard could
                // not be put back after the undo.
                throw new ClipBoardException(ex.Message, ex, false);
            }
        }

        [SecurityCritical]
        internal void RestoreClipboard()
        {
            // The backup was skipped on purpose, so the current clipboard is left as it is rather
            // than being cleared.
            if (_lastClipboardBackupWasSuppressedByFormat)
            {
                return;
            }

            try
            {
                ClipboardWrapper.TryOpenClipBoard(true);

                if (_cache == null)
                {
                    return;
                }

                // Cleared before the rebuild, so formats placed on the clipboard during the undo
                // do not stay next to the restored ones.
                Clipboard.Clear();

                DataObject dataObject = new DataObject();

                foreach(var format in _cache.Keys)
                {
                    try
                    {
                        if(_cache[format] != null)
                        {
                            object dataCache = _cache[format];
                            // autoConvert is false, so each format is restored only under its own
                            // name, exactly as it was read.
                            dataObject.SetData(format, dataCache, false /*autoConvert*/);
                        }
                    }
                    catch (Exception)
                    {
                        //Ignoring, do not abandon restore!
                    }
                }

                try
                {
                    // copy = true asks for the data to stay on the clipboard after this process
                    // exits.
                    Clipboard.SetDataObject(dataObject, true);
                    // Reading the clipboard straight away makes it take in every format set above.
                    Clipboard.GetDataObject(); // Force flush of all data objects.
                }

                catch 
                {
                    //Failure setting data object, may be a timeout
                    // which would stop all undo actions from ever reaching beyond this point!
                    System.Threading.Thread.Sleep(500);
                    // A single retry after a short wait. This call omits the copy flag, and an
                    // exception from it goes to the outer catch.
                    Clipboard.SetDataObject(dataObject);
                    //Ignoring for now!
                }
                    

                _cache.Clear();
                _cache = null;
            }
            catch (Exception ex)
            {
                // Reported as safe to continue, because the undo itself does not depend on the
                // clipboard being restored.
                throw new ClipBoardException(ex.Message, ex, true);
            }
        }
    }

    /// <summary>
    /// Keeps the one undo step that Excel's undo command will run. Registering a new step disposes
    /// of the previous one.
    /// </summary>
    public static class UndoService
    {
        private const string UDF_WRAPPER_NAME = "PresCenterAPI.xlam!FENDALIO_ExecuteUndo";
        private const int UNDO_BUTTON_CONTROL_ID = 128;

        private static UndoStep _undoStep; // It is assumed we need only one active UndoStep
        /// <summary>
        /// Snapshot of the workbook's sheet names. It is taken only for steps that do not support
        /// renamed sheets, and it is kept until that undo runs or until a step that does support
        /// renaming is registered.
        /// </summary>
        private static LanbeLio.Excel.Undo.WorkspaceSheetsValidator _persistedWorkspaceSheets; // it is assumed this exists between UndoStep operations until undo is triggered
        /// <summary>
        /// Set for every registered step, so the current step can be put back on the undo stack
        /// after a cancelled undo.
        /// </summary>
        private static UndoStep _lastRegisteredUndoStep;
        private static string _lastRegisteredUndoText;

        // Sheet renaming support flag. This flag indicates whether the last
        // seen registered undo step supports sheet renaming
        private static bool _lastUndoStepSupportsSheetRenaming;

        /// <summary>
        /// Entry point that Excel calls through the wrapper macro. On success the step is disposed
        /// and forgotten. If the undo is cancelled because sheets were renamed or protected, the
        /// step is registered again so the user can try once more.
        /// </summary>
        public static void ExecuteUndo(Application application)
        {
            // Kept in a local so the finally block can still dispose of the step after the field
            // has been set to null.
            var tempUndoStep = _undoStep;
            var undoStepDisctivated = false;
            try
            {
                if (_undoStep != null)
                {
                    // Sheet existence verification must occur before throwing this error so all analytic data is up to date
                    if (!CheckForRenamedSheets(application))
                    {
                        undoStepDisctivated = true; 
                        return; //undo is cancelled due to renamed sheets
                    }
                    _undoStep.ExecuteUndo(application, false);
                    // Cleared only after a successful run. In every other path the field keeps its
                    // value until the finally block runs.
                    _undoStep = null;
                    _persistedWorkspaceSheets = null; //Throw this away.
                }
            }
            catch (UndoOnProtectedSheetException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.OneOrMoreWorksheetsProtectedError, Interfaces.ToastNotificationType.Error);

                //We need to get it back into the stack
                undoStepDisctivated = true;
            }
            catch (UndoException uex)
            {
                Logger.Default.Error(uex, "Exception occured on ExecuteUndo() of FENDALIO.ExcelUndo.");
            }
            finally
            {
                // Neither the success path nor a logged UndoException sets the flag, so in both
                // cases the step is disposed and the saved re-registration data is cleared.
                if (!undoStepDisctivated)
                {
                    if (tempUndoStep != null)
                    {
                        tempUndoStep.Dispose();
                    }

                    _lastRegisteredUndoStep = null;
                    _lastRegisteredUndoText = string.Empty;
                }
                else
                {
                    //Somewhere along the above path, our UndoStep got nullified or fatal exception (see previous catch block)
                    if (_lastRegisteredUndoStep != null)
                    {
                        //Put it back into the Excel stack
                        _undoStep = null;
                        // Posted rather than called directly, so the entry goes back on Excel's
                        // undo stack after the current undo has finished. This needs a
                        // synchronization context on the calling thread.
                        System.Threading.SynchronizationContext.Current.Post(o =>
                        {
                            RegisterUndoStep(application, _lastRegisteredUndoStep, _lastRegisteredUndoText, _lastUndoStepSupportsSheetRenaming);
                        }, null /*Data*/);
                    }
                }
            }
        }

        public class UndoCurrentStyleInCycleArgs : EventArgs
        {
            public string CycleId;
            public string RangeAddress;
            public string CurrStyleId;

            public UndoCurrentStyleInCycleArgs(): base() {}
        }

        /// <summary>
        /// Public field, so any subscriber can replace or clear the whole handler list.
        /// </summary>
        public static EventHandler<UndoCurrentStyleInCycleArgs> UndoCurrentStyleInCycle;

        /// <summary>
        /// Makes undoStep the only active step and registers undoText with Excel's undo command. A
        /// FaultedUndoStep is accepted and logged. Set supportsSheetRenaming to false when the step
        /// holds sheet references that become invalid if a sheet is renamed.
        /// </summary>
        public static void RegisterUndoStep(Application application, UndoStep undoStep, string undoText, bool supportsSheetRenaming = true)
        {
            if (undoStep == null)
            {
                throw new ArgumentNullException("undoStep", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            var faultedUndoStep = undoStep as FaultedUndoStep;
            if (faultedUndoStep != null)
            {
                Logger.Default.Error(faultedUndoStep.FaultException,
                    "A FaultedUndoStep was registered to the FENDALIO.ExcelUndo.");
            }

            if (_undoStep != null)
            {
                // The earlier step is disposed here, so a caller must not reuse a step after
                // registering another one.
                _undoStep.Dispose();
            }
            _undoStep = undoStep;
            _lastUndoStepSupportsSheetRenaming = supportsSheetRenaming;
            if (undoStep != null)
            {
                if (!supportsSheetRenaming)
                {
                    // Taken only once, so a run of non-renaming steps is checked against the sheet
                    // names from before the first of them.
                    if (_persistedWorkspaceSheets == null)
                    {
                        PersistSheetNames(application);
                    }
                    _lastRegisteredUndoStep = undoStep;
                    _lastRegisteredUndoText = undoText;
                }
                else
                {
                    // A step that supports renaming never needs the check, so any older snapshot
                    // is dropped.
                    _persistedWorkspaceSheets = null;
                    _lastRegisteredUndoStep = undoStep;
                    _lastRegisteredUndoText = undoText;
                }

                //we are not explicitly disposing this ExcelUndoStep 
                //b/c this might trigger an Excel undo that would revert the register-undo operation
                undoStep.RegisteredUndoText = undoText;
                // Tells Excel to run the wrapper macro when the user chooses Undo. The macro in
                // turn calls ExecuteUndo.
                application.OnUndo(undoText, UDF_WRAPPER_NAME);
            }
        }

        private static void PersistSheetNames(Application application)
        {
            _persistedWorkspaceSheets = LanbeLio.Excel.Undo.WorkspaceSheetsValidator.CaptureState(application);
        }

        /// <summary>
        /// Returns false, and shows an error toast, only when a snapshot exists and it no longer
        /// matches the workbook. With no snapshot the undo always goes ahead.
        /// </summary>
        private static bool CheckForRenamedSheets(Application application)
        {
            //verify no workspace sheets got renamed since last time
            if (_persistedWorkspaceSheets != null &&
                !_persistedWorkspaceSheets.Validate(application))
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.OneOrMoreWorksheetsRenamedError,Interfaces.ToastNotificationType.Error);
                return false;
            }
            return true;
        }

    }

    /// <summary>
    /// Undoes a column adjustment made in place. The range data is saved, the affected columns are
    /// deleted again or re-inserted, and the original widths are put back. The steps in an
    /// aggregate are undone in the reverse order of how they were pushed.
    /// </summary>
    public class AdjustColumnsUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;
        private OperationType _originalOperationType;

        public static UndoStep Create(Range range, OperationType operation)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                // Any failure during construction is logged and turned into a FaultedUndoStep, so
                // a caller always gets a step it can register.
                return new AdjustColumnsUndoStep(range, operation);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of AdjustColumnsUndoStep.");
                return new FaultedUndoStep(ex);
            }
            
        }

        /// <summary>
        /// Rebuilds the same step from the saved address and operation on another sheet. It does
        /// not copy the data already captured.
        /// </summary>
        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet.GetRange(_originalRangeAddress), _originalOperationType);
        }

        private AdjustColumnsUndoStep(Range range, OperationType operation)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalOperationType = operation;

            //store all the original data in the range being adjusted
            PushUndoStep(RangeUndoStep.Create(range));

            //delete columns adjusted for in reverse order for adjuste delete or add new ones in case
            //we are undoing a delete
            //NOTE! We cannot dispose of it b/c we are still using it.
            foreach (var rangeCol in ExcelHelper.GetAllColumnIndicesInRange(range).OrderByDescending(x => x))
            {
                if (operation == OperationType.Delete)
                {
                    PushUndoStep(DeleteColumnAtUndoStep.Create(range.Worksheet, rangeCol, 1));
                }
                else
                {
                    PushUndoStep(InsertColumnAtUndoStep.Create(range.Worksheet, rangeCol));
                }
            }

            //restore the original widths... This step should always be created 
            //before the first delete step such that the undo is executed after all deleted
            //columns have been restored... Otherwise restored columns will have default
            //width.
            //NOTE! Column width UndoSteps will only gather (store) the widths and set them
            //at the end of collated undo step...
            PushUndoStep(ColumnWidthsUndoStep.Create(range, true));
        }
    }

    /// <summary>
    /// Row version of AdjustColumnsUndoStep: same order and the same handling of heights.
    /// </summary>
    public class AdjustRowsUndoStep : UndoStepAggregateBase
    {
        private string _originalRangeAddress;
        private OperationType _originalOperationType;

        public static UndoStep Create(Range range, OperationType operation)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new AdjustRowsUndoStep(range, operation);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of AdjustRowsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet.GetRange(_originalRangeAddress), _originalOperationType);
        }

        private AdjustRowsUndoStep(Range range, OperationType operation)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalOperationType = operation;

            //store all the original data in the range being adjusted
            PushUndoStep(RangeUndoStep.Create(range));

            //delete rows adjusted for in reverse order for adjuste delete or add new ones in case
            //we are undoing a delete
            foreach (var rangeRow in ExcelHelper.GetAllRowIndicesInRange(range).OrderByDescending(x => x))
            {
                if (operation == OperationType.Delete)
                {
                    PushUndoStep(DeleteRowAtUndoStep.Create(range.Worksheet, rangeRow, 1));
                }
                else
                {
                    PushUndoStep(InsertRowAtUndoStep.Create(range.Worksheet, rangeRow));
                }
            }

            //restore the original heights... This step should always be created 
            //before the first delete step such that the undo is executed after all deleted
            //rows have been restored... Otherwise restored rows will have default
            //height.
            //NOTE! Row height UndoSteps will only gather (store) the heights and set them
            //at the end of collated undo step...
            PushUndoStep(RowHeightsUndoStep.Create(range, true));
        }
    }

    /// <summary>
    /// Undoes a column delete by inserting the columns again, then restoring their widths, groups
    /// and visibility.
    /// </summary>
    public class DeleteColumnsUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;
        /// <summary>
        /// null means the range-only overload was used. CloneToDifferentWorksheet uses it to pick
        /// which overload to call.
        /// </summary>
        private int? _originalNumberOfColumns;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new DeleteColumnsUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of DeleteColumnsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        public static UndoStep Create(Range range, int numberOfColumns)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (numberOfColumns <= 0)
            {
                throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "numberOfColumns");
            }

            try
            {
                return new DeleteColumnsUndoStep(range, numberOfColumns);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of DeleteColumnsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            var newRange = newWorksheet.GetRange(_originalRangeAddress);
            if (_originalNumberOfColumns == null)
            {
                return Create(newRange);
            }

            return Create(newRange, (int)_originalNumberOfColumns );
        }

        /// <summary>
        /// Builds the re-insert steps from the column indices in the range, taken as contiguous
        /// runs.
        /// </summary>
        private DeleteColumnsUndoStep(Range range)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfColumns = null;  //_originalNumberOfColumns is not used when undoing step.

            //UNDO-ing a column delete shall 
            // - 1st, restore the column groups AND visibility. Since column groups are
            // collapsed after column delete we need to restore them after we have delted all
            // columns. OR: restore them after last column has been deleted.
            PushUndoStep(GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Columns));
            // - 2nd, restore the deleted columns and preserve the columns widths operation
            //NOTE! We cannot dispose of it b/c we are still using it.
            PushUndoStep(ColumnWidthsUndoStep.Create(range, true));   // NOTE: for robustness set to TRUE
            // Collates the indices into (first, last) runs in descending order. Each run becomes
            // one step covering last - first + 1 columns, for example (7, 9) covers 3 columns.
            var itemsByDesc = HelperExtensions.Collate(ExcelHelper.GetAllColumnIndicesInRange(range), true);
            foreach(var rangeCol in itemsByDesc)
             {
                 PushUndoStep(DeleteColumnAtUndoStep.Create(range.Worksheet, rangeCol.Item1, (rangeCol.Item2 - rangeCol.Item1 + 1)));
             }


        }

        /// <summary>
        /// Builds one step per column from range.Column up to range.Column + numberOfColumns - 1.
        /// </summary>
        private DeleteColumnsUndoStep(Range range, int numberOfColumns)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfColumns = numberOfColumns;

            // - 1st, restore the column groups AND visibility. Since column groups are
            // collapsed after column delete we need to restore them after we have delted all
            // columns. OR: restore them after last column has been deleted.
            PushUndoStep(GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Columns));
            // - 2nd, restore the deleted columns
            //NOTE! We cannot dispose of it b/c we are still using it.
            //NOTE! We should start deleteing from the highest index and work our ways down to n (=numberOfColums) to undo!
            //This way we prevent invalidating smaller index numbers, hence negating us having to compensate numberOfColumns
            //for invalidation/changing of indicies that are larger than our starting index!
            PushUndoStep(ColumnWidthsUndoStep.Create(range, true));         // NOTE: for robustness set to TRUE
            var colStart = range.Column;
            // From the highest column down. Example: range.Column 4 with 3 columns gives steps for
            // 6, 5 and 4.
            for (var indx = (colStart + (int)_originalNumberOfColumns) - 1; indx >= colStart; indx--)
            {
                PushUndoStep(DeleteColumnAtUndoStep.Create(range.Worksheet, indx));
            }
        }


    }

    /// <summary>
    /// Row version of DeleteColumnsUndoStep: groups and visibility are restored last and heights
    /// are kept.
    /// </summary>
    public class DeleteRowsUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;
        private int? _originalNumberOfRows;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new DeleteRowsUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of DeleteRowsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            var newRange = newWorksheet.GetRange(_originalRangeAddress);
            if (_originalNumberOfRows == null)
            {
                return Create(newRange);
            }

            return Create(newRange, (int)_originalNumberOfRows );
        }

    
        public static UndoStep Create(Range range, int numberOfRows)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (numberOfRows <= 0)
            {
                throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "numberOfRows");
            }

            try
            {
                return new DeleteRowsUndoStep(range, numberOfRows);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of DeleteRowsUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        private DeleteRowsUndoStep(Range range)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfRows = null;   //_originalNumberOfRows is not used when undoing step.

            // - 1st, restore the row groups AND visibility. Since row groups are
            // collapsed after row delete we need to restore them after we have delted all
            // rows. OR: restore them after last row has been deleted.
            PushUndoStep(GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Rows));
            // - 2nd, restore the deleted rows.
            //NOTE! We cannot dispose of it b/c we are still using it.
            PushUndoStep(RowHeightsUndoStep.Create(range, true));    // NOTE: for robustness set to TRUE
            // Descending (first, last) runs of rows. Each run becomes one step covering last -
            // first + 1 rows, for example (10, 12) covers 3 rows.
            var itemsByDesc = HelperExtensions.Collate(ExcelHelper.GetAllRowIndicesInRange(range), true);
            foreach(var rowRange in itemsByDesc)
             {
                 PushUndoStep(DeleteRowAtUndoStep.Create(range.Worksheet, rowRange.Item1, (rowRange.Item2 - rowRange.Item1 + 1)));
             }

        }

        private DeleteRowsUndoStep(Range range, int numberOfRows)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfRows = numberOfRows;

            // - 1st, restore the rows groups AND visibility. Since rows groups are
            // collapsed after rows delete we need to restore them after we have delted all
            // rows. OR: restore them after last row has been deleted.
            PushUndoStep(GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Rows));
            // - 2nd, restore the deleted rows from the highest index to the lowest.
            //This way, undo operation will neither invalidate nor change the index
            //of those rows not yet undone!. 
            //NOTE! We cannot dispose of it b/c we are still using it.
            PushUndoStep(RowHeightsUndoStep.Create(range, true));   // NOTE: for robustness set to TRUE
            var rowStart = range.Row;
            // From the highest row down. Example: range.Row 10 with 2 rows gives steps for 11 and
            // then 10.
            for (var indx = (rowStart + (int)_originalNumberOfRows) -1; indx >= rowStart; indx--)
            {
                PushUndoStep(DeleteRowAtUndoStep.Create(range.Worksheet, indx));
            }

        }


    }

    /// <summary>
    /// Undoes a column insert by deleting the inserted columns again.
    /// </summary>
    public class InsertColumnsUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;
        private int? _originalNumberOfColumns;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new InsertColumnsUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of InsertColumnsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        public static UndoStep Create(Range range, int numberOfColumns)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (numberOfColumns <= 0)
            {
                throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "numberOfColumns");
            }

            try
            {
                return new InsertColumnsUndoStep(range, numberOfColumns);
            }
            catch(Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of InsertColumnsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            var newRange = newWorksheet.GetRange(_originalRangeAddress);
            if (_originalNumberOfColumns == null)
            {
                return Create(newRange);
            }

            return Create(newRange, (int)_originalNumberOfColumns );
        }

        /// <summary>
        /// Makes one step for each column index in the range, in ascending order.
        /// </summary>
        private InsertColumnsUndoStep(Range range)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfColumns = null;    //_originalNumberOfColumns is not used when undoing step.

            //Since deleting columns invalidates collated ranges that are higher than the deleted range (i.e a lower number)
            //we are required to start deleting columns from the lower index and to the highest based on
            //the initial/inserted range gathered earlier, such that indicies will not be changed for columns not yet deleted.
            using (var worksheet = range.Worksheet)
            {
                //NOTE! We cannot dispose of it b/c we are still using it.
                var itemsByDesc = Enumerable.OrderBy(ExcelHelper.GetAllColumnIndicesInRange(range, true, true), x => x);
                foreach(var rangeCol in itemsByDesc)
                {
                    PushUndoStep(InsertColumnAtUndoStep.Create(worksheet, rangeCol));
                }
            }

        }

        private InsertColumnsUndoStep(Range range, int numberOfColumns)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfColumns = numberOfColumns;

            var colStart = range.Column;
            // Every step targets the same index. When the column at colStart is removed, the next
            // inserted column moves into its place. Example: 3 columns inserted at column 4 give
            // three steps at column 4.
            for (var indx = 0; indx < numberOfColumns; indx++)
            {
                PushUndoStep(InsertColumnAtUndoStep.Create(range.Worksheet, colStart));
            }
        }


    }

    /// <summary>
    /// Row version of InsertColumnsUndoStep.
    /// </summary>
    public class InsertRowsUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;
        private int? _originalNumberOfRows;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new InsertRowsUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of InsertRowsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        public static UndoStep Create(Range range, int numberOfRows)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (numberOfRows <= 0)
            {
                throw new ArgumentException(GlobalMessages.PARAMETER_MUST_BE_GREATER_0, "numberOfRows");
            }

            try
            {
                return new InsertRowsUndoStep(range, numberOfRows);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of InsertRowsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            var newRange = newWorksheet.GetRange(_originalRangeAddress);
            if (_originalNumberOfRows == null)
            {
                return Create(newRange);
            }

            return Create(newRange, (int)_originalNumberOfRows );
        }

        private InsertRowsUndoStep(Range range)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfRows = null;   //_originalNumberOfRows is not used when undoing step.

            // Since deleting rows invalidates collated ranges that are higher than the deleted
            // range (i.e a lower number) we are required to start deleting rows from the lower
            // index and to the highest based on the initial/inserted range gathered earlier,
            // such that indicies will not be changed for rows not yet deleted.
            using (var worksheet = range.Worksheet)
            {
                //NOTE! We cannot dispose of it b/c we are still using it.
                var itemsByDesc = Enumerable.OrderBy(ExcelHelper.GetAllRowIndicesInRange(range, true, true), x => x);
                foreach(var rowRange in itemsByDesc)
                {
                    PushUndoStep(InsertRowAtUndoStep.Create(worksheet, rowRange));
                }
            }

        }

        private InsertRowsUndoStep(Range range, int numberOfRows)
        {
            _originalRangeAddress = range.GetRangeAddress();
            _originalNumberOfRows = numberOfRows;

            var rowStart = range.Row;
            // Every step targets rowStart, because rows below it move up after each removal.
            // Example: 2 rows inserted at row 8 give two steps at row 8.
            for (var indx = 0; indx < numberOfRows; indx++)
            {
                PushUndoStep(InsertRowAtUndoStep.Create(range.Worksheet, rowStart));
            }
        }


    }

    /// <summary>
    /// Undoes a range move by restoring both the target area and the source area from their saved
    /// contents.
    /// </summary>
    public class MoveRangeUndoStep : UndoStepAggregateBase
    {

        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalSourceRangeAddress;
        private string _originalTargetRangeAddress;

        public static UndoStep Create(Range sourceRange, Range targetRange)
        {
            if (sourceRange == null)
            {
                throw new ArgumentNullException("sourceRange", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            if (targetRange == null)
            {
                throw new ArgumentNullException("targetRange", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new MoveRangeUndoStep(sourceRange, targetRange);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of MoveRangeUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            var newRangeSource = newWorksheet.GetRange(_originalSourceRangeAddress);
            var newRangeTarget = newWorksheet.GetRange(_originalTargetRangeAddress);
            return Create(newRangeSource, newRangeTarget);
        }

        private MoveRangeUndoStep(Range sourceRange, Range targetRange)
        {
            //lets save a copy of the original range address
            _originalSourceRangeAddress = sourceRange.GetRangeAddress();
            _originalTargetRangeAddress = targetRange.GetRangeAddress();

            //since undo step is an aggregation, child undosteps will be
            //carried out in reverse relative to the way they are added
            //i.e for move range: 1) undo step of the (unmoved) target range
            //from which the pasting needs to be undone. ie remove it...
            //2) then (later on) undo the step where we restore the originally
            //moved range.

            PushUndoStep(RangeUndoStep.Create(sourceRange));
            // Pushed last so that it is undone first. The pasted target is reverted before the
            // source is restored, which matters when the two areas overlap.
            PushUndoStep(RangeUndoStep.Create(targetRange));
        }
    }

    /// <summary>
    /// Restores a range trimmed to the used area together with its column widths. It also records
    /// indent levels for the unused part of the range.
    /// </summary>
    public class RangeAndColumnsUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new RangeAndColumnsUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of RangeAndColumnsUndoStep.");
                return new FaultedUndoStep(ex);
            }

        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet.GetRange(_originalRangeAddress));
        }

        private RangeAndColumnsUndoStep(Range range)
        {
            //Save original address
            _originalRangeAddress = range.GetRangeAddress();

            // Trimming keeps the saved data to the used cells. If nothing is used, no data or
            // width step is made.
            using (var rangeToUse = TrimToUsedRange(range))
            {
                if (rangeToUse != null)
                {
                    //Undoing this here range undo step (outside of the trimmed range!) will remove (empty!)
                    //any trailed cells' formatting that previously may have been "in" the trimmed range!
                    //NOTE: we therefore need to call TrimToUsedRange() prior to this undo step!
                    PushUndoStep(RangeUndoStep.Create(rangeToUse));
                    PushUndoStep(ColumnWidthsUndoStep.Create(rangeToUse, true));
                }
            }

            //Format the unused range with indent level 2.
            //So that this will not be affected by DataTransfer cut-paste with Remove Empty option.
            using (var worksheet = range.Worksheet)
            using (var lastCell = worksheet.LastUsedCell)
            {
                // With no used cell on the sheet, the whole range counts as unused.
                if (lastCell == null)
                {
                    PushUndoStep(UnusedRangeIndentLevelUndoStep.Create(range));
                    return;
                }

                using (var rows = worksheet.Rows)
                using (var columns = worksheet.Columns)
                {
                    //might need adjustment relative rx - ostensiblay should be ok since we have said 1 above
                    //... this unused range could be calculated more exact though.
                    using (var unusedRangeRows = worksheet.GetRange(lastCell.Row + 1, 1, rows.Count, lastCell.Column))
                    using (var unusedRangeRows2 = Range.Intersect(range, unusedRangeRows)) //verify we dont exceed the original range
                    {
                        if (unusedRangeRows2 != null)
                        {
                            PushUndoStep(UnusedRangeIndentLevelUndoStep.Create(unusedRangeRows2));
                        }
                    }

                    // Every column to the right of the last used column, across all rows. Example:
                    // if the last cell is E10, this is column F through the last column.
                    using (var unusedRangeColumns = worksheet.GetRange(1, lastCell.Column + 1, rows.Count, columns.Count))
                    using (var unusedRangeColumns2 = Range.Intersect(range, unusedRangeColumns))
                    {
                        if (unusedRangeColumns2 != null)
                        {
                            PushUndoStep(UnusedRangeIndentLevelUndoStep.Create(unusedRangeColumns2));
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Restores a range together with every named range in its workbook.
    /// </summary>
    public class RangeAndNamedRangesUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new RangeAndNamedRangesUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of RangeAndNamedRangesUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet.GetRange(_originalRangeAddress));
        }

        private RangeAndNamedRangesUndoStep(Range range)
        {
          
            _originalRangeAddress = range.GetRangeAddress();

            //push undo steps in reverse relative to desired order!
            PushUndoStep(NamedRangesUndoStep.Create(range.Worksheet.Workbook));
            PushUndoStep(RangeUndoStep.Create(range));
        }
    }

    /// <summary>
    /// Restores column widths, row heights, and groups and visibility for the rows and columns of a
    /// range, but not the cell contents.
    /// </summary>
    public class RowColumnPropertiesUndoStep : UndoStepAggregateBase
    {
        /// <summary>
        /// Used for cloning purposes
        /// </summary>
        private string _originalRangeAddress;

        public static UndoStep Create(Range range)
        {
            if (range == null)
            {
                throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
            }

            try
            {
                return new RowColumnPropertiesUndoStep(range);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of RowColumnPropertiesUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            return Create(newWorksheet.GetRange(_originalRangeAddress));
        }

        private RowColumnPropertiesUndoStep(Range range)
        {
            //Save original address
            _originalRangeAddress = range.GetRangeAddress();

            PushUndoStep(ColumnWidthsUndoStep.Create(range, true)); // NOTE: for robustness set to TRUE
            PushUndoStep(RowHeightsUndoStep.Create(range, true)); // NOTE: for robustness set to TRUE
            // The groups and visibility steps are pushed last so they are undone before the size
            // steps. The size steps only store the sizes and apply them at the end of the collated
            // undo.
            PushUndoStep(GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Columns));
            PushUndoStep(GroupsAndVisibilityUndoStep.Create(range, RowsColumnsMode.Rows));
        }

    }

}
