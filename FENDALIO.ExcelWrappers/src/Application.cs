/*
 * Wraps one Excel Application COM object so callers work with pooled wrapper types instead of raw
 * interop objects, and re-raises Excel's application events as the wrapper's own events.
 * EnableWrapperEventHooks subscribes the private handlers; all but the undo-variant selection
 * handler check GlobalSettings.Instance.EventHandlingEnabled, then wrap the COM arguments and call
 * subscribers. Selection changes are also debounced: OnSelectionChange stores the latest sheet and
 * range and restarts a Windows Forms timer, whose tick hands that pair to OnStableSelectionChange,
 * while the static flag set by ExecuteSelectionOperation marks changes made by code. Most other
 * members are getters and Try/Get pairs that hand out new wrappers, plus range arithmetic, formula
 * evaluation and edit-mode probes. Dispose unhooks the events first and calls Quit only when
 * CloseOnDispose is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PlatformInvoke;
using FENDALIO.SystemConfiguration;
using FENDALIO.WindowsHelper;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    public partial class Application : ComWrapper<Excel.Application>, IOfficeApplication, IWin32Window
    {
        /// <summary>
        /// Backing field for CloseOnDispose. Dispose reads it to decide whether to call Quit,
        /// CreateNewApplication sets it through the property, and the parameterless Initialize
        /// override sets it back to false.
        /// </summary>
        private Boolean _closeOnDispose;

        // This option exists to allow you to choose what happens when a Excel Wrapper is disposed
        // and the wrapper is the last Excel Wrapper for that particular excel instance (Excel COM object).
        // Excel has odd behavior that requires you to "Quit" excel by calling the .Quit() method on the Excel Application wrapper.
        // If you do not Quit, a full version of Excel may be left running in the background. If you call .Quit() then any subsequent calls
        // on Excel by another part of the code will cause Excel to restart. The "_closeOnDispose" flag allows you to choose when you want to call quit
        // based on the initial open of the application. The flag is set when you use the clone method.
        public Boolean CloseOnDispose
        {
            get { return _closeOnDispose; }
            set { _closeOnDispose = value; }
        }

        /// <summary>
        /// Reuses a pooled Application wrapper when WrapperPoolsManager has one, pointing it at the
        /// given COM object through Initialize(wrappedObject); otherwise it builds a fresh one with
        /// the private constructor. CreateNewApplication, BindToRunningApplication, GetActiveObject
        /// and Clone all produce their wrappers through here.
        /// </summary>
        public static Application CreateWrapper(Excel.Application wrappedObject)
        {
            Application wrapper = WrapperPoolsManager.GetWrapper(typeof(Application)) as Application;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Application(wrappedObject);
            return wrapper;
        }

        /// <summary>
        /// Runs the base reset and then clears _closeOnDispose, so whenever this runs the wrapper
        /// ends up with CloseOnDispose false and Dispose will not quit Excel unless a caller turns
        /// the flag on again.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _closeOnDispose = false;
        }

        /// <summary>
        /// Private, so outside code has to go through CreateWrapper and the pool; the field
        /// defaults leave CloseOnDispose false and the event hooks detached.
        /// </summary>
        private Application(Excel.Application wrappedObject) : base(wrappedObject)
        {

        }

        /// <summary>
        /// Tears down in a fixed order: event hooks and the stable-selection timer first, so no
        /// handler runs while Excel is quitting, then Quit when CloseOnDispose is true, then the
        /// base disposal.
        /// </summary>
        public override void Dispose()
        {
            if (_eventsEnabled)
            {
                DisableWrapperEventHooks();
            }

            // If this application is supposed to close when it is disposed, then
            // call Quit on the underlying Excel application. See the comments above the
            // CloseOnDispose property for a more detailed explination.
            if (this.CloseOnDispose == true)
            {
                try
                {
                    this.WrappedObject.Quit();
                }
                // "The message filter indicated that the application is busy. (Exception from HRESULT: 0x8001010A (RPC_E_SERVERCALL_RETRYLATER))"
                catch (COMException ex)
                {
                    // A COMException from Quit, such as Excel reporting that it is busy, is only
                    // logged, so base.Dispose below still runs.
                    Logger.Default.Error(ex);
                }
            }

            base.Dispose();
        }

        #region EventHandling

        // Application Events

        // SelectionChange Event -- Undo Version - there are two copies of this event, one that undoes and one that does not
        // This one undoes -- The idea is that a lot of times it seems that when we are programmatically updating stuff in Excel
        // that we don't want to initiate a SelectionChange event -- hopefully disabling and enabling these events doesn't hurt us too much.

        /// <summary>
        /// Undo Selection Change Event Delegate
        /// </summary>
        /// <param name="ws">Worksheet</param>
        /// <param name="range">Target Range</param>
        public delegate void UndoRangeSelectionChangeDelegate(Worksheet ws, Range range);

        /// <summary>
        /// Raised from OnSelectionChangeUndo on every Excel SheetSelectionChange, straight away,
        /// with no timer and without checking GlobalSettings.Instance.EventHandlingEnabled, unlike
        /// the other selection events.
        /// </summary>
        public event UndoRangeSelectionChangeDelegate UndoRangeSelectionChangeEvent;

        /// <summary>
        /// Wraps the COM sheet and range, calls UndoRangeSelectionChangeEvent subscribers and
        /// disposes the range wrapper once they return. Any exception, including one thrown by a
        /// subscriber, is logged here and not passed back into Excel's event call.
        /// </summary>
        private void OnSelectionChangeUndo(object ws, Excel.Range target)
        {
            Range rng = null;
            try
            {
                Worksheet wrapWorksheet = Worksheet.CreateWrapper(ws as Excel.Worksheet);
                using (rng = Range.CreateWrapper(target))
                {
                    if (this.UndoRangeSelectionChangeEvent != null)
                    {
                        this.UndoRangeSelectionChangeEvent(wrapWorksheet, rng);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }


            finally
            {
                if (rng != null)
                {
                    rng.Dispose();
                }
            }
        }

        // StableSelectionChange Event            

        /// <summary>
        /// StableSelectionChange Event Delegate
        /// </summary>
        public delegate void SelectionChangeDelegate(Worksheet worksheet, Range selectedRange);

        /// <summary>
        /// Raised from OnStableSelectionChange once the selection has stayed put for the timer
        /// interval, with the last worksheet and range stored by OnSelectionChange; both wrappers
        /// are disposed right after subscribers return.
        /// </summary>
        public event SelectionChangeDelegate StableSelectionChangeEvent;

        /// <summary>
        /// Range selection change event delegate.
        /// </summary>
        public delegate void RangeSelectionChangeDelegate(Range range);

        /// <summary>
        /// Fires after a stable selection change that was not made programmatically.
        /// </summary>
        public event RangeSelectionChangeDelegate RangeSelectionChangeEvent;

        /// <summary>
        /// Event called after the user stops changing selections for a small bit of time.
        /// </summary>
        /// <param name="obj">the sender, not currently used.</param>
        /// <param name="args">Not currently used.</param>
        void OnStableSelectionChange(Object obj, EventArgs args)
        {
            // Runs on the Windows Forms timer tick. A null _lastSelectedRange means no selection
            // arrived since the last tick, so nothing is raised.
            if (this._lastSelectedRange != null)
            {
                // These using blocks dispose the stored worksheet and range after the events
                // below, even when event handling is off, so subscribers must copy or clone
                // anything they need to keep past the call.
                using (_lastSelectedWorksheet)
                using (_lastSelectedRange)
                {
                    if (GlobalSettings.Instance.EventHandlingEnabled == true)
                    {
                        Trace.WriteLine("=============  Application.OnStableSelectionChange Called.");
                        // Stopping here makes one burst of selection changes produce one stable
                        // event; the timer starts again only when OnSelectionChange sees a new
                        // selection. With event handling off the timer keeps ticking, but later
                        // ticks find _lastSelectedRange null and do nothing.
                        _stableSelectionChangeTimer.Stop();

                        if (StableSelectionChangeEvent != null)
                        {
                            StableSelectionChangeEvent(_lastSelectedWorksheet, _lastSelectedRange);
                        }
                        
                        // RangeSelectionChangeEvent skips selections recorded while
                        // ExecuteSelectionOperation was running, so it reports only changes not
                        // made through that method; StableSelectionChangeEvent above fires for
                        // both kinds.
                        if (_lastSelectionEventProgramatic == false
                            && RangeSelectionChangeEvent != null)
                        {
                            RangeSelectionChangeEvent(_lastSelectedRange); 
                        }
                    }

                    _lastSelectedRange = null; // Cleared for reference only.
                }
            }

            _lastSelectedWorksheet = null; // Cleared for reference only. We don't need to dispose.
        }

        // Selection Change Event
        /// <summary>
        /// Selection change event handler.
        /// </summary>
        public event SelectionChangeDelegate SelectionChangeEvent;

        /// <summary>
        /// Static, so it is shared by every Application wrapper in the process: a programmatic
        /// selection started through any wrapper marks the selection events seen by all of them.
        /// The same object is both the lock and the flag holder.
        /// </summary>
        private static BooleanWrapper _programmaticSelectionInProgress = new BooleanWrapper();

        /// <summary>
        /// Holds the flag in a reference type so one fixed object can be passed to Monitor.TryEnter
        /// and Exit while its Value changes; locking a Boolean directly would box it into a new
        /// object on each call.
        /// </summary>
        private class BooleanWrapper
        {
            public Boolean Value { get; set; }

            public BooleanWrapper()
            {
                this.Value = false;
            }
        }

        /// <summary>
        /// Executes an operation programmatically changing the users selection wihout
        /// Selection Change event firing.
        /// </summary>
        /// <typeparam name="TResult">Return value of the action being wrappedfd.</typeparam>
        /// <param name="action">Action to execute.</param>
        /// <returns></returns>
        public static TResult ExecuteSelectionOperation<TResult>(Func<TResult> action)
        {
            // Waits up to 200 ms for the lock. Monitor is re-entrant, so a nested call on the same
            // thread enters at once, while another thread holding the lock for longer than 200 ms
            // makes this call skip the action.
            if (System.Threading.Monitor.TryEnter(_programmaticSelectionInProgress, 200) == true)
            {
                // A true flag here means an outer ExecuteSelectionOperation on this thread is
                // still running; the action runs without touching the flag, so only the outer call
                // clears it when it finishes.
                if (_programmaticSelectionInProgress.Value == true)
                {
                    try
                    {
                        return action();
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(_programmaticSelectionInProgress);
                    }
                }

                try
                {
                    // Set before the action, so OnSelectionChange, if it runs while the action is
                    // in progress, copies true into _lastSelectionEventProgramatic and the change
                    // counts as programmatic.
                    _programmaticSelectionInProgress.Value = true;
                    return action();
                }
                finally
                {
                    // Cleared and unlocked in finally, so an exception from the action still
                    // leaves the flag false and the lock free for the next caller.
                    _programmaticSelectionInProgress.Value = false;
                    System.Threading.Monitor.Exit(_programmaticSelectionInProgress);
                }
            }

            // Reached only when the lock could not be taken within 200 ms: the action is not run
            // at all and default(TResult) is returned, for example null for a reference type or 0
            // for an Int32.
            return default;
        }

        /// <summary>
        /// Executes an operation programmatically changing the users selection wihout
        /// Selection Change event firing.
        /// </summary>
        /// <param name="action">Action to execute.</param>
        /// <returns></returns>
        public static void ExecuteSelectionOperation(Action action)
        {
            // Adapts an Action to the generic overload by returning null, so the same 200 ms lock
            // wait applies and, on timeout, the action is skipped without any signal to the
            // caller.
            ExecuteSelectionOperation<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Selection change event handler.
        /// </summary>
        /// <param name="worksheet">User's worksheet.</param>
        /// <param name="target">User's new selected range.</param>
        private void OnSelectionChange(object worksheet, Excel.Range target)
        {
            // The first selection change this wrapper sees activates Excel's active window once
            // through Activate; sheetActivated then stays true for the life of the wrapper.
            if (this.sheetActivated == false && this != null)
            {
                this.Activate();
                this.sheetActivated = true;
            }

            Trace.WriteLine("=============  Application.OnSelectionChange Called.");

            // When event handling is off nothing below runs: no timer restart, no stored selection
            // and no SelectionChangeEvent.
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                // Stop then Start restarts the countdown, which debounces the selection. Example
                // with throttle 300: changes at 0, 100 and 200 ms each restart the timer, so a
                // single tick, and one stable event, comes at about 500 ms. The timer is null
                // until EnableWrapperEventHooks runs.
                if (_stableSelectionChangeTimer != null)
                {
                    _stableSelectionChangeTimer.Stop();
                    _stableSelectionChangeTimer.Start();
                }


                // A new change arriving before the tick replaces the pending pair, so the previous
                // wrappers are disposed here and the stable event only sees the latest selection.
                if (_lastSelectedRange != null)
                {
                    _lastSelectedRange.Dispose();
                }


                _lastSelectedRange = Range.CreateWrapper(target);


                if (_lastSelectedWorksheet != null)
                {
                    _lastSelectedWorksheet.Dispose();
                }

                _lastSelectedWorksheet = Worksheet.CreateWrapper(worksheet as Excel.Worksheet);
                // Copies the static flag at the time of this change, so OnStableSelectionChange
                // later knows whether the last change in the burst came from
                // ExecuteSelectionOperation even though the flag has been cleared by then.
                _lastSelectionEventProgramatic = _programmaticSelectionInProgress.Value;

                // SelectionChangeEvent fires for every change right away, before the debounce
                // ends, and receives the same wrappers that are held for the stable event, which
                // disposes them later.
                if (SelectionChangeEvent != null)
                {
                    SelectionChangeEvent(_lastSelectedWorksheet, _lastSelectedRange);
                }
            }
        }

        // Application Workbook Events

        // This event occurs after a workbook is saved. The Success parameter is True if the save operation was successful, and is False if it was not successful.
        /// <summary>
        /// Workbook after save event delegate type.
        /// </summary>
        /// <param name="workbook">Workbook being saved</param>
        /// <param name="success">T/F was the save sucessful</param>
        public delegate void WorkbookAfterSaveDelegate(Workbook workbook, Boolean success);

        /// <summary>
        /// Fires when a workbook has been saved.
        /// </summary>
        public event WorkbookAfterSaveDelegate WorkbookAfterSaveEvent;

        /// <summary>
        /// Workbook after save event.
        /// </summary>
        /// <param name="workbook">Workbook being saved</param>
        /// <param name="success">T/F was the save sucessful</param>
        private void OnWorkbookAfterSave(Excel.Workbook workbook, Boolean success)
        {
            // Like the other workbook and sheet handlers, it builds a wrapper only when there is
            // at least one subscriber and disposes it as soon as the subscribers return, so they
            // must not keep the Workbook they receive.
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (WorkbookAfterSaveEvent != null)
                {
                    // The false second argument is the same flag GetActiveWorkbook exposes as
                    // runWorkbookCloseEventListner, so these short-lived wrappers are created with
                    // it off.
                    using (Workbook wrapWorkbook = Workbook.CreateWrapper(workbook, false))
                    {
                        WorkbookAfterSaveEvent(wrapWorkbook, success);
                    }
                }
            }

        }

        // WorkbookBeforeSave Event
        /// <summary>
        /// Workbook before save event delegate type.
        /// </summary>
        /// <param name="workbook">Workbook being saved</param>
        /// <param name="saveAs">T/F Was this a save as workbook event</param>
        /// <param name="cancel">T/F Should the user be able to cancel the save</param>
        public delegate void WorkbookBeforeSaveDelegate(Workbook workbook, Boolean saveAs,
                                                        ref Boolean cancel);

        /// <summary>
        /// Fires when a workbook is going to be saved.
        /// </summary>
        public event WorkbookBeforeSaveDelegate WorkbookBeforeSaveEvent;

        /// <summary>
        /// Workbook before save event.
        /// </summary>
        /// <param name="workbook">Workbook being saved</param>
        /// <param name="saveAs">T/F Was this a save as workbook event</param>
        /// <param name="cancel">T/F Should the user be able to cancel the save</param>
        private void OnWorkbookBeforeSave(Excel.Workbook workbook, Boolean saveAs,
                                          ref Boolean cancel)
        {
            // cancel is passed by reference through to subscribers, so a subscriber that sets it
            // to true tells Excel to cancel the save; with event handling off or no subscribers it
            // stays as Excel passed it.
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (this.WorkbookBeforeSaveEvent != null)
                {
                    using (Workbook wrapWorkbook = Workbook.CreateWrapper(workbook, false))
                    {
                        WorkbookBeforeSaveEvent(wrapWorkbook, saveAs, ref cancel);
                    }
                }
            }
        }

        //WorkbookActivate Event
        /// <summary>
        /// Workbook After Activate Event.
        /// </summary>
        /// <param name="workbook">activated workbook.</param>
        public delegate void WorkbookActivateDelegate(Workbook workbook);

        /// <summary>
        /// Activate workbook event.
        /// </summary>
        public event WorkbookActivateDelegate WorkbookActivateEvent;

        /// <summary>
        /// Workbook after activate event.
        /// </summary>
        /// <param name="workbook">activated workbook.</param>
        private void OnWorkbookActivate(Excel.Workbook workbook)
        {
            // Same temporary-wrapper rule as OnWorkbookAfterSave: the activated Workbook is
            // disposed once WorkbookActivateEvent subscribers return.
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (WorkbookActivateEvent != null)
                {
                    using (Workbook wrapWorkbook = Workbook.CreateWrapper(workbook, false))
                    {
                        WorkbookActivateEvent(wrapWorkbook);
                    }
                }
            }
        }

        // SheetChange
        /// <summary>
        /// Sheet change event delagate type.
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="selection"></param>
        public delegate void SheetChangeDelegate(Worksheet worksheet, Range selection);

        /// <summary>
        /// Sheet change event.
        /// </summary>
        public event SheetChangeDelegate OnSheetChangeEvent;

        // Sheet Change Event
        //
        // The SheetChange event occurs when cells on a ListObject are changed including via cut, paste, autofill or move, afterwards recalculation and formatting changes being included.
        private void SheetChange(object worksheet, Excel.Range selectionRange)
        {
            // Uses a direct cast to Excel.Worksheet, unlike the as-casts in the sheet activation
            // handlers, so a sheet object of another type raises InvalidCastException out of this
            // handler. Both the worksheet and changed range wrappers are disposed after
            // subscribers return.
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (OnSheetChangeEvent != null)
                {
                    using (Worksheet wkst = Worksheet.CreateWrapper((Excel.Worksheet)worksheet))
                    {
                        using (Range range = Range.CreateWrapper(selectionRange))
                        {
                            this.OnSheetChangeEvent(wkst, range);
                        }
                    }
                }
            }
        }

        //WorkbookOpen Event

        /// <summary>
        /// Workbbook Opened event delegate type.
        /// </summary>
        /// <param name="workbook">Workbook that's opening.</param>
        public delegate void WorkbookOpenDelegate(Workbook workbook);

        /// <summary>
        /// Fires when a user open's a workbook.
        /// </summary>
        public event WorkbookOpenDelegate WorkbookOpenEvent;

        /// <summary>
        /// Workbook after open event.
        /// </summary>
        /// <param name="workbook">Workbook that's opening.</param>
        private void OnWorkbookOpen(Excel.Workbook workbook)
        {
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (WorkbookOpenEvent != null)
                {
                    using (Workbook wrapWorkbook = Workbook.CreateWrapper(workbook, false))
                    {
                        WorkbookOpenEvent(wrapWorkbook);
                    }
                }
            }
        }

        /// <summary>
        /// Workbook close event delegate type.
        /// </summary>
        /// <param name="workbook">Workbook being closed.</param>
        public delegate void WorkbookCloseDelegate(Workbook workbook);

        /// <summary>
        /// Event triggered before a workbook is closed.
        /// </summary>
        public event WorkbookOpenDelegate WorkbookCloseEvent;

        /// <summary>
        /// Event triggered before a workbook is closed.
        /// </summary>
        /// <param name="workbook">Workbook being closed.</param>
        private void WorkbookBeforeClose(Excel.Workbook workbook, ref Boolean cancel)
        {
            // Excel's cancel flag is received but not handed to WorkbookCloseEvent subscribers, so
            // they are told about the close beforehand but cannot stop it from here.
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (WorkbookCloseEvent != null)
                {
                    using (Workbook wrapWorkbook = Workbook.CreateWrapper(workbook, false))
                    {
                        WorkbookCloseEvent(wrapWorkbook);
                    }
                }
            }
        }

        // SheetActivate Event
        /// <summary>
        /// Sheetactivate event delegate type
        /// </summary>
        /// <param name="sheet"></param>
        public delegate void SheetActivateDelegate(Object sheet);

        /// <summary>
        /// Sheet activate event
        /// </summary>
        public event SheetActivateDelegate SheetActivateEvent;

        /// <summary>
        /// Sheet avtivate event.
        /// </summary>
        /// <param name="sheet"></param>
        private void OnSheetActivate(object sheet)
        {
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (this.SheetActivateEvent != null)
                {
                    // Passes the sheet through as Excel.Worksheet, so when a chart sheet is
                    // activated Worksheet.CreateWrapper receives null; the wrapper is disposed
                    // once subscribers return.
                    using (Worksheet activeSheet = Worksheet.CreateWrapper(sheet as Excel.Worksheet))
                    {
                        this.SheetActivateEvent(activeSheet);
                    }
                }
            }
        }

        // SheetDeactivate Event

        /// <summary>
        /// Event delegate for the sheet deactivate event.
        /// </summary>
        /// <param name="sheet"></param>
        public delegate void SheetDeactivateDelegate(Object sheet);
        
       

        /// <summary>
        /// Event for when a sheet is deactivated.
        /// </summary>
        public event SheetDeactivateDelegate SheetDeactivateEvent;

        /// <summary>
        /// Sheet deactivate event.
        /// </summary>
        /// <param name="sheet"></param>        
        private void OnSheetDeactivate(object sheet)
        {
            if (GlobalSettings.Instance.EventHandlingEnabled == true)
            {
                if (this.SheetDeactivateEvent != null)
                {
                    // Same wrapping and disposal as OnSheetActivate, for the sheet that is losing
                    // focus.
                    using (Worksheet activeSheet = Worksheet.CreateWrapper(sheet as Excel.Worksheet))
                    {
                        this.SheetDeactivateEvent(activeSheet);
                    }
                }
            }
        }

        #endregion




        /// <summary>
        /// This creates a new excel application and returns the wrapper.
        /// </summary>
        /// <param name="closeOnDispose"></param>
        /// <returns></returns>
        public static Application CreateNewApplication(Boolean closeOnDispose)
        {
            // Creating the interop class through COM starts a new Excel instance rather than
            // binding to one already running; BindToRunningApplication does the latter.
            Excel.Application app = new Excel.ApplicationClass();
            Application wrapped = CreateWrapper(app);
            // Set after CreateWrapper, so the caller's choice is the value Dispose reads later;
            // passing true makes disposal of this wrapper call Quit on the new instance.
            wrapped.CloseOnDispose = closeOnDispose;

            return wrapped;
        }

        /// <summary>
        /// Gets the currently running application of excel.  If an application is not 
        /// currently running then it returns null.
        /// </summary>
        /// <param name="recurseDepth"></param>
        /// <returns></returns>
        public static Application BindToRunningApplication(int recurseDepth = 0)
        {
            // Looks up a running Excel by its COM class name through OleAut32.GetActiveObject and
            // wraps it. Two error codes mean there is nothing to bind to and give null, three are
            // retried, and any other COMException propagates.
            try
            {
                Excel.Application app = (Excel.Application)OleAut32.GetActiveObject("Excel.Application");
                return CreateWrapper(app);
            }
            catch (COMException ex)
            {
                // HRESULT: 0x800401E3 (MK_E_UNAVAILABLE)
                if (ex.ErrorCode == unchecked((int)0x800401E3))
                {
                    // MK_E_UNAVAILABLE means no Excel instance is registered as running, so the
                    // caller gets null rather than an exception.
                    return null;
                }

                // HRESULT: 0x800401FB
                if (ex.ErrorCode == unchecked((int)0x800401FB))
                {
                    // This code is also treated as nothing to bind to and gives null without
                    // retrying.
                    return null;
                }

                // HRESULT: 0x800706BE (RPC_S_CALL_FAILED)
                if (ex.ErrorCode == unchecked((int)0x800706BE))
                {
                    // Retries while recurseDepth is below 20, sleeping 50 ms before each new
                    // attempt. Starting at 0, calls with depths 1 through 20 follow, so there are
                    // at most 21 attempts and about 1000 ms of sleep; the depth is shared by all
                    // three retried codes, so mixed failures still stop at 20.
                    if (recurseDepth < 20)
                    {
                        TraceLogger.Instance.Get(TraceCategory.ExcelTrace)
                            .TraceInformation(string.Format(ResourceStrings.TryingBindToRunningApplicationAgainRecursion + "{0}).",
                                              recurseDepth));

                        System.Threading.Thread.Sleep(50);

                        return BindToRunningApplication(recurseDepth + 1);
                    }
                    else
                    {
                        // Out of retries: the original COMException is rethrown with its stack
                        // intact.
                        throw;
                    }
                }

                // HRESULT: 0x800706BA (RPC_S_SERVER_UNAVAILABLE)
                if (ex.ErrorCode == unchecked((int)0x800706BA))
                {
                    // Same retry rule and limit as the call-failed case above.
                    if (recurseDepth < 20)
                    {
                        TraceLogger.Instance.Get(TraceCategory.ExcelTrace)
                            .TraceInformation(string.Format(ResourceStrings.TryingBindToRunningApplicationAgainRecursion + "{0}).",
                                              recurseDepth));

                        System.Threading.Thread.Sleep(50);

                        return BindToRunningApplication(recurseDepth + 1);
                    }
                    else
                    {
                        throw;
                    }
                }

                // HRESULT: 0x80070005 (E_ACCESSDENIED)
                if (ex.ErrorCode == unchecked((int)0x80070005))
                {
                    // Same retry rule again; access-denied failures count against the same depth
                    // of 20.
                    if (recurseDepth < 20)
                    {
                        TraceLogger.Instance.Get(TraceCategory.ExcelTrace)
                            .TraceInformation(string.Format(ResourceStrings.TryingBindToRunningApplicationAgainRecursion + "{0}).",
                                              recurseDepth));

                        System.Threading.Thread.Sleep(50);

                        return BindToRunningApplication(recurseDepth + 1);
                    }
                    else
                    {
                        throw;
                    }
                }

                // Any other COMException is not handled here and reaches the caller.
                throw;
            }
            catch (InvalidCastException ex)
            {
                // A registered object that is not an Excel.Application fails the cast; this is
                // traced and treated like no running instance.
                TraceLogger.Instance.Get(TraceCategory.ExcelTrace).TraceInformation(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the underlying Excel application object.
        /// </summary>
        public Excel.Application GetUnsafeApplication()
        {
            // Hands out the raw COM object this wrapper holds, not a new wrapper and without
            // raising its reference count.
            return this.WrappedObject;
        }

        /// <summary>
        /// Since _Application.Calculate is too amgbiguous of a call, we will allow people to get the calculate action from
        /// a Application::Application wrapper class.
        /// </summary>
        public void Calculate()
        {
            this.WrappedObject.Calculate();
        }

        public void CalculateFull()
        {
            // Recalculates every formula in all open workbooks, not only the ones Excel has marked
            // as needing it.
            this.WrappedObject.CalculateFull();
        }

        public static Application GetActiveObject()
        {
            // Same lookup as BindToRunningApplication but with no retry and no null result: any
            // COMException or cast failure propagates.
            return (Application.CreateWrapper((Excel.Application)OleAut32.GetActiveObject("Excel.Application")));
        }

        /// <summary>
        /// Returns an identical COM application wrapper with an updated reference counter.
        /// If the current COM application is disposed, the cloned one will not releases, since it has its own reference.
        /// </summary>
        /// <returns></returns>
        public Application Clone()
        {
            // Raises the runtime callable wrapper's reference count on the same Excel object and
            // wraps it again, so disposing one wrapper leaves the other's reference in place.
            // CloseOnDispose and the event hooks are not copied from this wrapper.
            Excel.Application clonedApp =
                (Excel.Application)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(this.WrappedObject);

            return (Application.CreateWrapper(clonedApp));
        }

        public Workbooks Workbooks
        {
            // Each read makes a new wrapper around Excel's Workbooks collection; callers dispose
            // it, as WorkbooksCount does.
            get { return (Workbooks.CreateWrapper(this.WrappedObject.Workbooks)); }
        }

        public WorksheetFunction WorksheetFunction
        {
            get { return (WorksheetFunction.CreateWrapper(this.WrappedObject.WorksheetFunction)); }
        }

        /// <summary>
        /// The formula (or reference) written in another reference style, e.g. "R3C2" in A1 style
        /// gives "$B$3".
        /// </summary>
        public string ConvertFormula(string formula, ExcelReferenceStyle fromReferenceStyle, ExcelReferenceStyle toReferenceStyle)
        {
            // The two Type.Missing arguments leave Excel's optional absolute-reference and
            // relative-to arguments at their defaults; Convert.ToString turns the returned object
            // into a string.
            return Convert.ToString(this.WrappedObject.ConvertFormula(formula, (Excel.XlReferenceStyle)fromReferenceStyle, (Excel.XlReferenceStyle)toReferenceStyle, Type.Missing, Type.Missing));
        }

        public Worksheets Worksheets
        {
            get { return (Worksheets.CreateWrapper(this.WrappedObject.Worksheets)); }
        }

        public bool TryGetWorkbooks(out Workbooks returnedWorkbooks)
        {
            // Gives false with a null out value when this wrapper has no COM object or Excel
            // returns no Workbooks collection; COM errors are not caught.
            if (this.WrappedObject != null)
            {
                Excel.Workbooks innerObj = this.WrappedObject.Workbooks;
                if (innerObj != null)
                {
                    returnedWorkbooks = Workbooks.CreateWrapper(innerObj);
                    return true;
                }
            }
            returnedWorkbooks = null;
            return false;
        }


        public void Volatile(Boolean value)
        {
            // With value true, marks the user-defined function that is calling it as volatile, so
            // Excel recalculates it on every recalculation.
            this.WrappedObject.Volatile(value);
        }

        public Double Width
        {
            get { return (this.WrappedObject.Width); }
            set { this.WrappedObject.Width = value; }
        }

        public ExcelWindowState WindowState
        {
            // Casts between ExcelWindowState and Excel.XlWindowState by number, so the two enums
            // must keep matching values; the same holds for the other enum properties below.
            get { return ((ExcelWindowState)this.WrappedObject.WindowState); }
            set { this.WrappedObject.WindowState = (Excel.XlWindowState)value; }
        }

        public Boolean Visible
        {
            get { return this.WrappedObject.Visible; }
            set { this.WrappedObject.Visible = value; }
                // There are side effects to setting the Excel Application "Visible" property, see http://support.microsoft.com/kb/829698
        }

        public String Caption
        {
            get { return (this.WrappedObject.Caption); }
        }

        public String Name
        {
            get { return (this.WrappedObject.Name); }
        }

        public Boolean DisplayAlerts
        {
            get
            {
                return this.WrappedObject.DisplayAlerts;
            }
            set
            {
                // A COMException from the setter is swallowed, so the assignment can silently not
                // take effect; read the property back if the value matters.
                try
                {
                    this.WrappedObject.DisplayAlerts = value;
                }
                catch (COMException)
                {

                }
            }

        }

        public Boolean DisplayFullScreen
        {
            get { return (this.WrappedObject.DisplayFullScreen); }
            set { this.WrappedObject.DisplayFullScreen = value; }
        }

        public Dialogs Dialogs
        {
            get { return (Dialogs.CreateWrapper(this.WrappedObject.Dialogs)); }
        }

        public FENDALIO.OfficeWrappers.CommandBars CommandBars
        {
            get
            {
                return (CommandBars.CreateWrapper(this.WrappedObject.CommandBars));
            }
        }

        public Window ActiveWindow
        {
            get
            {

                // Unlike TryGetActiveWindow, a missing window throws NoActiveWindowException,
                // which also reaches callers of Activate.
                Excel.Window innerObj = this.WrappedObject.ActiveWindow;
                if (innerObj != null)
                {
                    return (Window.CreateWrapper(innerObj));
                }
                else
                {
                    throw new NoActiveWindowException();
                }

            }
        }

        public String ActivePrinter
        {
            get { return (this.WrappedObject.ActivePrinter); }
            set { this.WrappedObject.ActivePrinter = value; }
        }

        public Windows Windows
        {
            get { return (Windows.CreateWrapper(this.WrappedObject.Windows)); }
        }

        public Range Rows
        {
            get { return (Range.CreateWrapper(this.WrappedObject.Rows)); }
        }

        public Range Columns
        {
            get { return (Range.CreateWrapper(this.WrappedObject.Columns)); }
        }

        #region Extensions

        /// <summary>
        /// Default value is false. If false, the Application will close (with Excel.Close or Kill) when this wrapper is disposed.
        /// </summary>
        public Boolean SoftKill
        {
            get { return (this._softKill); }
            set { this._softKill = value; }
        }

        #endregion

        public void Quit()
        {
            // Quit and Close throw NotImplementedException; the only path in this class that quits
            // Excel is Dispose with CloseOnDispose set.
            throw new NotImplementedException(ResourceStrings.NotImplimentedToAvoidRPC_E_DISCONNECTED_OR_COM_Exceptions);
        }

        public void Close()
        {
            throw new NotImplementedException(ResourceStrings.NotImplimentedToAvoidRPC_E_DISCONNECTED_OR_COM_Exceptions);
        }

        public void Activate()
        {
            // Activates Excel's active window; with no active window the ActiveWindow getter
            // throws NoActiveWindowException, and the window wrapper is disposed afterwards.
            using (Window window = this.ActiveWindow)
            {
                window.Activate();
            }
        }

        /// <summary>
        /// Stores the excel windows handle. 
        /// If excel was not shown this will be IntPtr.Zero (check).
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                try
                {
                    // Converts Excel's Hwnd to an IntPtr for IWin32Window. Only an
                    // RPC_S_SERVER_UNAVAILABLE error whose message also contains the localized
                    // RPCServerUnavailable text gives IntPtr.Zero; any other COMException is
                    // rethrown.
                    return new IntPtr((int)this.WrappedObject.Hwnd);
                }
                catch (COMException ex)
                {
                    // HRESULT: 0x800706BA (RPC_S_SERVER_UNAVAILABLE)
                    if (ex.ErrorCode.Equals(unchecked((int)0x800706BA)) && ex.Message.Contains(ResourceStrings.RPCServerUnavailable))
                    {
                        return IntPtr.Zero;
                    }

                    throw;
                }
            }
        }


        /// <summary>
        /// Subscribes to Excel's application events and re-raises them as the wrapper's events;
        /// StableSelectionChangeEvent follows once the selection has not changed for throttle
        /// milliseconds.
        /// </summary>
        public void EnableWrapperEventHooks(int throttle)
        {
            // A second call while hooked returns here, so handlers are not subscribed twice and
            // the first throttle value stays in force.
            if (_eventsEnabled)
            {
                return;
            }

            // A Windows Forms timer, so Tick runs through the message loop of the thread that
            // created it; Interval is the quiet time in milliseconds before a stable selection
            // event, and a throttle below 1 makes the Interval setter throw before any Excel event
            // is hooked.
            _stableSelectionChangeTimer = new Timer();
            _stableSelectionChangeTimer.Interval = throttle;
            _stableSelectionChangeTimer.Tick += OnStableSelectionChange;

            // Two handlers on SheetSelectionChange: the undo variant raises its event straight
            // away, while OnSelectionChange feeds the debounce timer and SelectionChangeEvent.
            WrappedObject.SheetSelectionChange += OnSelectionChangeUndo;
            WrappedObject.SheetSelectionChange += OnSelectionChange;
            WrappedObject.SheetChange += SheetChange;
            WrappedObject.SheetActivate += OnSheetActivate;
            WrappedObject.SheetDeactivate += OnSheetDeactivate;
            WrappedObject.WorkbookOpen += OnWorkbookOpen;
            WrappedObject.WorkbookActivate += OnWorkbookActivate;
            WrappedObject.WorkbookBeforeClose += WorkbookBeforeClose;
            WrappedObject.WorkbookBeforeSave += OnWorkbookBeforeSave;
            WrappedObject.WorkbookAfterSave += OnWorkbookAfterSave;
            // Set only after every subscription above has been made.
            _eventsEnabled = true;
        }

        public void DisableWrapperEventHooks()
        {
            // Nothing to undo if hooks were never enabled; this also keeps Dispose from reaching
            // the null timer below.
            if (!_eventsEnabled)
            {
                return;
            }

            WrappedObject.SheetSelectionChange -= OnSelectionChangeUndo;
            WrappedObject.SheetSelectionChange -= OnSelectionChange;
            WrappedObject.SheetChange -= SheetChange;
            WrappedObject.SheetActivate -= OnSheetActivate;
            WrappedObject.SheetDeactivate -= OnSheetDeactivate;
            WrappedObject.WorkbookOpen -= OnWorkbookOpen;
            WrappedObject.WorkbookActivate -= OnWorkbookActivate;
            WrappedObject.WorkbookBeforeClose -= WorkbookBeforeClose;
            WrappedObject.WorkbookBeforeSave -= OnWorkbookBeforeSave;
            WrappedObject.WorkbookAfterSave -= OnWorkbookAfterSave;

            // Stops and disposes the debounce timer so no stable event fires after unhooking; a
            // selection still waiting for its tick is dropped without a stable event.
            _stableSelectionChangeTimer.Stop();
            _stableSelectionChangeTimer.Tick -= OnStableSelectionChange;
            _stableSelectionChangeTimer.Dispose();
            _stableSelectionChangeTimer = null;
            _eventsEnabled = false;
        }
        /// <summary>
        /// Tracks whether the Excel event handlers and timer are attached; read by
        /// EnableWrapperEventHooks, DisableWrapperEventHooks and Dispose.
        /// </summary>
        bool _eventsEnabled = false;

        //Timer for mouse up events
        Timer _stableSelectionChangeTimer = null;

        /// <summary>
        /// The selection waiting for the debounce tick: set by OnSelectionChange, disposed and
        /// cleared by OnStableSelectionChange, or disposed and replaced by the next change.
        /// </summary>
        Worksheet _lastSelectedWorksheet = null;
        Range _lastSelectedRange = null;
        /// <summary>
        /// Copy of the programmatic flag taken with the pending selection; it decides whether
        /// RangeSelectionChangeEvent is raised.
        /// </summary>
        Boolean _lastSelectionEventProgramatic = false;

        /// <summary>
        /// Per-wrapper marker that the one-time Activate in OnSelectionChange has been done.
        /// </summary>
        bool sheetActivated = false;

        #region IOfficeApplication Members

        public string Version
        {
            get
            {
                try
                {
                    //this always returns "16.0" for all versions of Excel after 2013. Please don't wast time here.
                    return this.WrappedObject.Version;
                }
                catch (COMException ex)
                {
                    // A COMException is logged and an empty string returned, so MsoVersion and the
                    // row and column limits receive an empty version string rather than an
                    // exception.
                    Logger.Default.Error("Unable get version: " + ex);
                    return string.Empty;
                }
            }
        }

        public ExcelCutCopyMode CutCopyMode
        {
            // ExcelCutCopyMode must mirror Excel.XlCutCopyMode value for value, as with
            // WindowState.
            get { return ((ExcelCutCopyMode)this.WrappedObject.CutCopyMode); }
            set { this.WrappedObject.CutCopyMode = (Excel.XlCutCopyMode)value; }
        }

        public Boolean EditDirectlyInCell
        {
            get { return (this.WrappedObject.EditDirectlyInCell); }
            set { this.WrappedObject.EditDirectlyInCell = value; }
        }

        public Boolean ScreenUpdating
        {
            get { return (this.WrappedObject.ScreenUpdating); }
            set { this.WrappedObject.ScreenUpdating = value; }
        }

        public Boolean Iteration
        {
            get { return (this.WrappedObject.Iteration); }
            set { this.WrappedObject.Iteration = value; }
        }

        public Boolean EnableEvents
        {
            // Excel's own switch for raising events to any handler;
            // GlobalSettings.Instance.EventHandlingEnabled only decides whether this wrapper
            // re-raises the events it receives.
            get { return this.WrappedObject.EnableEvents; }
            set { this.WrappedObject.EnableEvents = value; }
        }

        public ExcelMousePointer Cursor
        {
            get { return ((ExcelMousePointer)this.WrappedObject.Cursor); }
            set
            {
                try
                {
                    // Any exception from setting the cursor is swallowed, so an unsupported
                    // pointer value or a busy Excel leaves the cursor unchanged without an error.
                    this.WrappedObject.Cursor = (Excel.XlMousePointer)value;
                }
                catch (Exception)
                {

                }
            }
        }

        public Boolean Interactive
        {
            get { return this.WrappedObject.Interactive; }
            set { this.WrappedObject.Interactive = value; }
        }

        public ExcelCalculation Calculation
        {
            get { return ((ExcelCalculation)this.WrappedObject.Calculation); }
            set { this.WrappedObject.Calculation = (Excel.XlCalculation)value; }
        }

        public Boolean IsStatusBarCustom
        {
            get
            {
                // Excel reports the default status bar as the Boolean False and custom text as a
                // string, so the bar counts as custom unless its text equals false.ToString(),
                // which is "False".
                return !this.WrappedObject.StatusBar.ToString().Equals(false.ToString());
            }
            set
            {
                // Only false has an effect, restoring Excel's default status bar; assigning true
                // does nothing, since custom text has to come through StatusBarText.
                if (value == false)
                {
                    this.WrappedObject.StatusBar = false;
                }
            }
        }

        public Boolean IsEmbeddedObject
        {
            get
            {
                // Detects an Excel object being edited in place inside another Office window by
                // walking fixed child window classes down from the host handle and looking for a
                // visible EXCEL9 window. The host must be visible and be the active window of the
                // calling thread.
                IntPtr activeWindow = User32.GetActiveWindow();

                IntPtr PPTWindow = OfficeApplicationWindow.Default.PowerPointHandle;
                if (PPTWindow != IntPtr.Zero && User32.IsWindowVisible(PPTWindow) == true && PPTWindow == activeWindow)
                {
                    // In edit mode the active window will be the "paneClassDC" "OLEChild(u)" window

                    IntPtr mdiClient = User32.FindWindowEx(PPTWindow, IntPtr.Zero, "MDIClient", null);

                    // Each FindWindowEx takes the first child of the given class under the
                    // previous handle; a step that finds nothing passes a zero parent to the next
                    // search, and the answer is true only when a visible EXCEL9 window is found at
                    // the end.
                    IntPtr mdiClass = User32.FindWindowEx(mdiClient, IntPtr.Zero, "mdiClass", null);

                    IntPtr paneClassDC = User32.FindWindowEx(mdiClass, IntPtr.Zero, "paneClassDC", null);

                    IntPtr EXCEL9 = User32.FindWindowEx(paneClassDC, IntPtr.Zero, "EXCEL9", null);

                    return EXCEL9 != IntPtr.Zero && User32.IsWindowVisible(EXCEL9) == true;
                }

                IntPtr WordWindow = OfficeApplicationWindow.Default.WordHandle;
                // Same walk for the WordHandle host, through its _WwF, _WwB and _WwG child
                // classes.
                if (WordWindow != IntPtr.Zero && User32.IsWindowVisible(WordWindow) == true && WordWindow == activeWindow)
                {
                    // In edit mode the active window will be the "_WwF" stylized window

                    IntPtr _WwF = User32.FindWindowEx(WordWindow, IntPtr.Zero, "_WwF", null);

                    IntPtr _WwB = User32.FindWindowEx(_WwF, IntPtr.Zero, "_WwB", null);

                    IntPtr _WwG = User32.FindWindowEx(_WwB, IntPtr.Zero, "_WwG", null);

                    IntPtr EXCEL9 = User32.FindWindowEx(_WwG, IntPtr.Zero, "EXCEL9", null);

                    return EXCEL9 != IntPtr.Zero && User32.IsWindowVisible(EXCEL9) == true;
                }

                // Neither host window is both visible and active, so the object is not taken to be
                // embedded.
                return false;
            }
        }

        public Boolean UseSystemSeparators
        {
            get { return (this.WrappedObject.UseSystemSeparators); }
            set { this.WrappedObject.UseSystemSeparators = value; }
        }

        public String StatusBarText
        {
            get
            {
                // Returns empty when Excel shows its default bar, so callers do not see the text
                // "False" as status text.
                if (this.IsStatusBarCustom == false)
                {
                    return (String.Empty);
                }

                return this.WrappedObject.StatusBar.ToString();
            }
            set
            {
                // Changes are applied only while a workbook is active; otherwise the assignment is
                // ignored without an error.
                if (this.HasActiveWorkbook() == true)
                {
                    // Any casing of false, such as "FALSE" or "False", restores the default bar
                    // instead of showing that word; value must not be null because ToUpper is
                    // called on it.
                    if (value.ToUpper() == "false".ToUpper())
                    {
                        this.WrappedObject.StatusBar = false;
                    }
                    else
                    {
                        this.WrappedObject.StatusBar = value;
                    }
                }
            }
        }

        public String InternationaSeparators(ExcelInternationalSeparators indexSeparator)
        {
            // Indexes Excel's International array with the enum value and casts the result to
            // String, so the index must name a text entry; an entry that is not text fails the
            // cast.
            return ((String)this.WrappedObject.International[indexSeparator]);
        }

        public ErrorCheckingOptions ErrorCheckingOptions
        {
            get { return (ErrorCheckingOptions.CreateWrapper(this.WrappedObject.ErrorCheckingOptions)); }
        }

        public Selection Selection
        {
            get
            {
                try
                {
                    // Selection can be cells, shapes, a chart or nothing; a non-null object of any
                    // kind is wrapped as Selection.
                    Object selection = this.WrappedObject.Selection;
                    if (selection != null)
                    {
                        return (Selection.CreateWrapper(selection));
                    }
                    else
                    {
                        return (null);
                    }
                }
                catch
                {
                    // Every exception is swallowed and reported as no selection, unlike
                    // TryGetSelection below, which lets COM errors through.
                    return (null);
                }
            }
        }

        public Boolean TryGetSelection(out Selection returnedSelection)
        {
            Object selection = this.WrappedObject.Selection;
            if (selection != null)
            {
                returnedSelection = Selection.CreateWrapper(selection);
                return (true);
            }

            returnedSelection = null;
            return (false);
        }

        public ExcelCommentDisplayMode DisplayCommentIndicator
        {
            get { return ((ExcelCommentDisplayMode)this.WrappedObject.DisplayCommentIndicator); }
            set { this.WrappedObject.DisplayCommentIndicator = (Excel.XlCommentDisplayMode)value; }
        }

        #endregion

        #region Other methods

        public bool TryGetActiveWindow(out Window win)
        {
            // Gives false instead of throwing when Excel has no active window; GetActiveWindow
            // turns that false into NoActiveWindowException.
            Excel.Window currentWindow = this.WrappedObject.ActiveWindow;
            if (currentWindow != null)
            {
                win = Window.CreateWrapper(currentWindow);
                return true;
            }

            win = null;
            return false;
        }

        public Window GetActiveWindow()
        {
            Window returnObj = null;
            if (this.TryGetActiveWindow(out returnObj) == false)
            {
                throw new NoActiveWindowException();
            }
            return returnObj;
        }

        public Boolean TryGetActiveChart(out Chart returnedChart)
        {
            // ActiveSheet is read only to confirm that a sheet is active and is released at once;
            // ActiveChart then supplies the chart. No active sheet or no active chart gives false
            // and a null out value.
            Object activeSheet = this.WrappedObject.ActiveSheet;
            if (activeSheet != null)
            {
                // As we're not extracting a wrapper from this object, the reference counter needs to be managed
                ComWrapperHelperFunctions.SafeComRelease(activeSheet);

                Excel.Chart activeChart = this.WrappedObject.ActiveChart;
                if (activeChart != null)
                {
                    returnedChart = Chart.CreateWrapper(activeChart);
                    return (true);
                }
            }

            returnedChart = null;
            return (false);
        }

        public bool TryGetActiveOrFirstInRangeChart(out Chart returnedChart)
        {
            // Prefers the active chart; otherwise only the first shape of the current selection is
            // examined and its chart returned when that shape is a chart. A selection whose first
            // shape is not a chart, or that has no shapes, gives false.
            ShapeRange shapeRange = null;
            using (Selection selection = this.Selection)
            {
                if (TryGetActiveChart(out returnedChart))
                {
                    return true;
                }

                if (selection != null && selection.TryGetShapeRange(out shapeRange) && shapeRange.Count > 0)
                {
                    using (shapeRange)
                    {
                        foreach (Shape shape in shapeRange)
                        {
                            // As we're not extracting a wrapper from every object, the reference counter needs to be managed
                            using (shape)
                            {
                                if (shape.Type == ExcelShapeType.Chart)
                                {
                                    // The chart comes from shape.Chart and is returned to the
                                    // caller while the shape wrapper itself is disposed by the
                                    // using block.
                                    returnedChart = shape.Chart;
                                    return true;
                                }
                            }
                            break; // since chart must be on top
                        }
                    }
                }
                return false;
            }
        }

        public Boolean TryGetActiveShapeRange(out ShapeRange returnedChart)
        {
            returnedChart = null;

            // True only when the selection has at least one shape; the out value then carries that
            // ShapeRange for the caller.
            using (Selection selection = this.Selection)
            {
                if (selection != null && selection.TryGetShapeRange(out returnedChart) && returnedChart.Count > 0)
                {
                    return true;
                }
            }

            return (false);
        }

        public Chart GetActiveChart()
        {
            Chart returnChart = null;
            if (this.TryGetActiveChart(out returnChart) == false)
            {
                throw new NoActiveChartException();
            }
            return returnChart;
        }

        public Worksheet GetActiveWorksheet()
        {
            // ActiveSheet may be a chart sheet or null; only a real Excel.Worksheet is wrapped,
            // anything else is released and reported as NoActiveWorksheetException.
            Object activeSheet = this.WrappedObject.ActiveSheet;
            if (activeSheet is Excel.Worksheet)
            {
                return (Worksheet.CreateWrapper(activeSheet as Excel.Worksheet));
            }

            ComWrapperHelperFunctions.SafeComRelease(activeSheet);

            throw new NoActiveWorksheetException();
        }

        public void MaintainGroupSheetSelection(List<string> sheetNames)
        {
            // Reselects a group of sheets by name with the active sheet moved to the front of the
            // caller's list, which is changed in place. Example: names [A, B, C] with C active:
            // replace is 2, A and C swap, giving [C, B, A], and selecting that array keeps C
            // active within the group.
            using (var activeWorkSheetInGroup = GetActiveWorksheet())
            {
                //restore the original state programatically 
                string activeSheetName = activeWorkSheetInGroup.Name;
                int begin = 0;
                // The active sheet's name must be in the list: IndexOf returns -1 otherwise and
                // the assignment below throws ArgumentOutOfRangeException; an empty list fails the
                // same way.
                int replace = sheetNames.IndexOf(activeSheetName);
                sheetNames[replace] = sheetNames[begin];// temporaly substitute sheet
                sheetNames[begin] = activeSheetName;//if we proceed array from begin to replace

                using (Worksheets workSheets = Worksheets)
                {
                    using (var groupWorkSheets = workSheets[sheetNames.ToArray()]) // the active sheet has to come first
                    {
                        //working group of sheets in the same order as before programatically opening of dialogue
                        groupWorkSheets.Select();
                    }
                }
            }
        }

        public string CurrentFilePath
        {
            get
            {
                // Any failure, including NoActiveWorkbookException when nothing is open, is traced
                // and gives null instead of a path.
                try
                {
                    using (Workbook wb = GetActiveWorkbook())
                    {
                        return wb.Path;
                    }
                }
                catch (Exception ex)
                {
                    TraceLogger.Instance.Get(TraceCategory.Other).TraceInformation("Exception in CurrentFilePath for Excel application: " + ex.Message);
                }

                return null;
            }
        }

        public bool ExistsActiveWorksheet()
        {

            // Reports only whether an active worksheet exists; the wrapper obtained for the check
            // is disposed in finally.
            Worksheet wrap = null;
            try
            {
                if (this.TryGetActiveWorkSheet(out wrap) == true)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                if (wrap != null)
                {
                    wrap.Dispose();
                }
            }
        }

        public bool TryGetActiveWorkSheet(out Worksheet worksheet)
        {
            try
            {
                // Only NoActiveWorksheetException becomes false; COM errors from
                // GetActiveWorksheet still propagate.
                worksheet = this.GetActiveWorksheet();
                return true;
            }
            catch (NoActiveWorksheetException)
            {
                worksheet = null;
                return false;
            }
        }

        public ISheet GetActiveSheet()
        {
            // Covers both sheet kinds: worksheets become Worksheet and chart sheets Chartsheet,
            // both returned as ISheet; anything else is released and NoActiveWorksheetException
            // thrown.
            Object activeSheet = this.WrappedObject.ActiveSheet;
            if (activeSheet is Excel.Worksheet)
            {
                return (Worksheet.CreateWrapper(activeSheet as Excel.Worksheet));
            }

            if (activeSheet is Excel.Chart)
            {
                return (Chartsheet.CreateWrapper(activeSheet as Excel.Chart));
            }

            ComWrapperHelperFunctions.SafeComRelease(activeSheet);

            throw new NoActiveWorksheetException();
        }

        public Boolean TryGetActiveWorkbook(out Workbook wrap,
                                            Boolean runWorkbookCloseEventListener = false)
        {
            // Maps NoActiveWorkbookException and NullReferenceException to false with a null out
            // value; other exceptions, including COM errors, reach the caller.
            try
            {
                wrap = this.GetActiveWorkbook(runWorkbookCloseEventListener);
                return true;
            }
            catch (NoActiveWorkbookException)
            {
                wrap = null;
                return false;
            }
            catch (NullReferenceException)
            {
                wrap = null;
                return false;
            }
        }

        public Boolean TryGetNameFromActiveWorkbook(String name, out Name nameObject)
        {
            Workbook workbook;
            // Both the workbook and its Names wrapper are disposed before returning; nameObject
            // comes from Names.TryGetName and is left for the caller.
            if (this.TryGetActiveWorkbook(out workbook))
            {
                using (workbook)
                {
                    using (Names names = workbook.Names)
                    {
                        return (names.TryGetName(name, out nameObject));
                    }
                }
            }

            nameObject = null;
            return (false);
        }

        public Workbook GetActiveWorkbook(Boolean runWorkbookCloseEventListner = false)
        {
            // ActiveWorkbook is null when no workbook window is active, which becomes
            // NoActiveWorkbookException; the flag is passed straight to Workbook.CreateWrapper.
            Excel.Workbook wb = this.WrappedObject.ActiveWorkbook;

            if (wb != null)
            {
                return (Workbook.CreateWrapper(wb, runWorkbookCloseEventListner));
            }
            else
            {
                throw new NoActiveWorkbookException();
            }
        }

        public Boolean HasActiveWorkbook()
        {
            Excel.Workbook wb = this.WrappedObject.ActiveWorkbook;

            if (wb != null)
            {
                // The COM reference read for the check is handed to a wrapper that is disposed at
                // once, so HasActiveWorkbook returns nothing the caller has to release.
                using (Workbook.CreateWrapper(wb, false))
                {
                    // Hold on to this and leak or kill the entire application.
                }
                // we don't want to release this with every call ... just leave it alone.
                return true;
            }
            else
            {
                return false;
            }
        }

        public Boolean HasActiveCell()
        {
            // Same pattern as ExistsActiveWorksheet: TryGetActiveCell does the work and the Cell
            // it may produce is disposed in finally.
            Cell cell = null;
            try
            {
                if (this.TryGetActiveCell(out cell) == true)
                {
                    return true;
                }
                return false;
            }
            finally
            {
                if (cell != null)
                {
                    cell.Dispose();
                }
            }
        }

        public Range GetActiveRange()
        {
            // Selection is a variant so it should be safe to cast it.
            Excel.Range sel = this.WrappedObject.Selection as Excel.Range;

            // A Selection that is a shape, chart or other non-range object casts to null and is
            // reported as NoActiveCellException.
            if (sel != null)
            {
                return (Range.CreateWrapper(sel));
            }
            else
            {
                throw new NoActiveCellException();
            }
        }

        public Boolean TryGetActiveRange(out Range range)
        {
            // Every exception, COM errors included, is turned into false with a null range.
            try
            {
                range = this.GetActiveRange();
                return (true);
            }
            catch
            {
                range = null;
                return (false);
            }
        }

        public Cell GetActiveCell()
        {
            // ActiveCell is null when no worksheet is in front, for example with a chart sheet
            // active, and that gives NoActiveCellException.
            Excel.Range activeCell = this.WrappedObject.ActiveCell;

            if (activeCell != null)
            {
                return (Cell.CreateWrapper(activeCell));
            }
            else
            {
                throw new NoActiveCellException();
            }
        }

        public Boolean TryGetActiveCell(out Cell cell)
        {
            // Swallows any exception in the same way as TryGetActiveRange.
            try
            {
                cell = this.GetActiveCell();
                return (true);
            }
            catch
            {
                cell = null;
                return (false);
            }
        }

        public Boolean TryGetSaveAsFilename(String initialFilename, String fileFilter,
                                            Int32 filterIndex,
                                            out String fileName)
        {
            fileName = String.Empty;

            // GetSaveAsFilename only shows Excel's Save As dialog and returns the chosen name;
            // nothing is saved. A cancelled dialog returns the Boolean false.
            Object returnObj = this.WrappedObject.GetSaveAsFilename(initialFilename, fileFilter,
                                                                    filterIndex);

            if (returnObj is Boolean && ((Boolean)returnObj == false))
            {
                return (false);
            }

            // On success the result is the chosen path; on cancel fileName stays String.Empty,
            // whereas TrySaveAsFilename leaves it null.
            fileName = (String)returnObj;
            return (true);
        }

        public Boolean IsExcelEditMode
        {
            get
            {
                Boolean editMode = false;
                try
                {
                    // The command-bar check is tried first; if it throws for any reason, including
                    // a missing edit control, the Interactive-toggle probe decides instead.
                    editMode = IsExcelEditModeViaCommandBar;
                }
                catch
                {
                    editMode = IsExcelEditModeViaInteractiveProperty;
                }
                return (editMode);
            }
        }

        public Boolean IsExcelEditModeViaCommandBar
        {
            get
            {
                Boolean editMode = false;
                // Looks up the control with id 18 on the "Worksheet Menu Bar" command bar; a
                // disabled control is read as Excel being in cell edit mode.
                using (FENDALIO.OfficeWrappers.CommandBars commandBars = this.CommandBars)
                {
                    using (CommandBar commandBar = commandBars["Worksheet Menu Bar"])
                    {
                        using (
                            CommandBarControl editCommand = commandBar.FindControl(
                                ControlType.CommandControl, 18, true))
                        {
                            // A missing control throws instead of answering false, which is what
                            // makes IsExcelEditMode fall back to the Interactive probe.
                            if (editCommand == null)
                            {
                                throw new Exception(ResourceStrings.CommandBarControlMissing);
                            }


                            if (editCommand.Enabled == false)
                            {
                                editMode = true;
                            }

                            return (editMode);
                        }
                    }
                }
            }
        }

        public Boolean TryExitEditMode()
        {
            try
            {
                // Leaves cell edit mode by activating a neighbouring sheet and then the original
                // again. The previous sheet is used when there is one, otherwise the next; a
                // workbook with a single sheet, or no active worksheet, gives false.
                using (Worksheet activeSheet = this.GetActiveWorksheet())
                {
                    if (activeSheet == null)
                    {
                        return (false);
                    }

                    using (Worksheet prevSheet = activeSheet.Prev)
                    {
                        using (Worksheet nextSheet = activeSheet.Next)
                        {
                            if (prevSheet != null)
                            {
                                prevSheet.Activate();
                                // Reactivating the original sheet right after the switch leaves
                                // the user on the same sheet once edit mode has ended.
                                activeSheet.Activate();
                                return (true);
                            }
                            else if (nextSheet != null)
                            {
                                nextSheet.Activate();
                                activeSheet.Activate();
                                return (true);
                            }
                            else
                            {
                                return (false);
                            }
                        }
                    }
                }
            }
            catch (NoActiveWorksheetException)
            {
                return (false);
            }
        }

        // Applies to Office 2010
        public Boolean IsExcelEditModeViaInteractiveProperty
        {
            get
            {
                Boolean editMode = false;

                // Toggles Interactive off and on as a probe: if Excel refuses either assignment,
                // the exception is read as edit mode. When Interactive is already false no probe
                // is made and false is returned.
                try
                {
                    if (this.Interactive == true)
                    {
                        IntPtr currentWindow = User32.GetActiveWindow();
                        this.Interactive = false;
                        this.Interactive = true;
                        // The active window handle taken before the toggle is restored afterwards,
                        // so the probe leaves focus where it was.
                        User32.SetActiveWindow(currentWindow);
                    }
                }
                catch
                {
                    // Any exception at all counts as edit mode, not only a refusal tied to cell
                    // editing.
                    editMode = true;
                }

                return (editMode);
            }
        }

        public Boolean IsExcelEditModeEx
        {
            get
            {
                // Same command-bar check as IsExcelEditModeViaCommandBar, but a missing control or
                // any exception gives false instead of throwing, and there is no Interactive
                // fallback.
                try
                {
                    using (FENDALIO.OfficeWrappers.CommandBars commandBars = this.CommandBars)

                    {
                        using (CommandBar commandBar = commandBars["Worksheet Menu Bar"])
                        {
                            using (
                                CommandBarControl editCommand = commandBar.FindControl(
                                    ControlType.CommandControl, 18, true))
                            {
                                if (editCommand != null)
                                {
                                    if (editCommand.Enabled == false)
                                    {
                                        return (true);
                                    }
                                }
                            }
                        }
                    }
                }
                catch 
                {
                    return false;
                }
                return (false);
            }
        }

        public AddIns AddIns
        {
            get { return (AddIns.CreateWrapper(this.WrappedObject.AddIns)); }
        }

        public COMAddIns COMAddIns
        {
            get { return (COMAddIns.CreateWrapper(this.WrappedObject.COMAddIns)); }
        }

        public void GoTo(Range aRange)
        {
            try
            {
                // The Goto runs inside ExecuteSelectionOperation, so selection changes it causes
                // are recorded as programmatic and do not reach RangeSelectionChangeEvent; if the
                // lock is not obtained within 200 ms the jump is skipped.
                Application.ExecuteSelectionOperation(() =>
                                                      {
                                                          this.WrappedObject.Goto(
                                                              aRange.GetUnsafeRange(),
                                                              Type.Missing);
                                                      });
            }
            catch (COMException e)
            {
                // -2146827284 is 0x800A03EC written as a signed Int32; only when both the code and
                // the message prefix match is the error turned into
                // AppCannotPerformActionException, and other COM errors are rethrown.
                if (e.ErrorCode == -2146827284 && String.IsNullOrEmpty(e.Message) == false
                    && e.Message.StartsWith("Exception from HRESULT: 0x800A03EC") == true)
                {
                    throw new AppCannotPerformActionException();
                }

                throw;
            }
        }

        public Range GetRange(String address)
        {
            // Tries the address as given first; on a COMException it retries once with every
            // semicolon replaced by a comma, so "A1;C3" becomes "A1,C3". A second failure is
            // traced and gives null, and exceptions other than COMException propagate.
            try
            {
                return (Range.CreateWrapper(this.WrappedObject.Range[address]));
            }
            catch (COMException)
            {
                try
                {
                    return (Range.CreateWrapper(this.WrappedObject.Range[address.Replace(';', ',')]));
                }
                catch (COMException e)
                {
                    TraceLogger.Instance.Get(TraceCategory.Other).TraceInformation("Range:TryParse Failed: " + e.Message);
                }

                return (null);
            }
        }

        public Range Intersect(Range aRange1, Range aRange2)
        {
            try
            {
                // Excel's Intersect takes up to 30 ranges, and the 28 Type.Missing arguments fill
                // the unused ones. Excel returns null when the ranges do not overlap, which is
                // passed on as null; any COMException becomes AppCannotPerformActionException.
                Excel.Range rangeObj = this.WrappedObject.Intersect(aRange1.GetUnsafeRange(),
                                                                    aRange2.GetUnsafeRange(),
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing,
                                                                    Type.Missing, Type.Missing);

                if (rangeObj != null)
                {
                    return (Range.CreateWrapper(rangeObj));
                }
                else
                {
                    return (null);
                }
            }
            catch (COMException)
            {
                throw new AppCannotPerformActionException();
            }
        }

        public Range Intersect2(Range aRange1, Range aRange2)
        {
            // Turns a possibly multi-area range into a GDI+ Region in cell units, unioned area by
            // area: x is the first column, y the first row, width the column count and height the
            // row count.
            System.Drawing.Region RangeToRegion(Range x)
            {
                Region returnValue = null;
                foreach (Range area in x.Areas)
                {
                    using (area)
                    {
                        Rectangle rect = new Rectangle(area.Column, area.Row, area.ColumnCount, area.RowCount);
                        if (returnValue == null)
                        {
                            returnValue = new Region(rect);
                        }
                        else
                        {
                            returnValue.Union(rect);
                        }
                    }
                }
                
                return returnValue;
            }

            try
            {
                RectangleF[] rectangles;
                using (var region = RangeToRegion(aRange1))
                using (var region2 = RangeToRegion(aRange2))
                {
                    // Intersects the two regions in place and reads the result back as rectangles
                    // through GetRegionScans with an identity matrix, so coordinates stay in cell
                    // units.
                    region.Intersect(region2);
                    rectangles = region.GetRegionScans(new System.Drawing.Drawing2D.Matrix());
                }

                Range unionRange = null;
                using (var ws = aRange1.Worksheet)
                {
                    foreach (var rect in rectangles)
                    {
                        Rectangle r = Rectangle.Round(rect);
                        // Rectangle edges are exclusive, so the last row and column are Bottom - 1
                        // and Right - 1. Example: B2:D4 is (2, 2, 3, 3) and C3:E5 is (3, 3, 3, 3);
                        // their overlap (3, 3, 2, 2) gives GetRange(3, 3, 4, 4), which is C3:D4.
                        using (Range tempRange = ws.GetRange(r.Top, r.Left, r.Bottom - 1, r.Right - 1))
                        {
                            if (unionRange is null)
                            {
                                // The first rectangle is cloned because tempRange is disposed at
                                // the end of this block; later rectangles are joined through
                                // Union, which returns a new wrapper.
                                unionRange = tempRange.Clone();
                            }
                            else
                            {
                                unionRange = this.Union(unionRange, tempRange);
                            }

                        }
                    }
                }


                // Null when the regions do not overlap and no rectangles come back; otherwise the
                // result lies on aRange1's worksheet.
                return unionRange;
            }
            catch (COMException)
            {
                throw new AppCannotPerformActionException();
            }
        }

        public Range Union(Range aRange1, Range aRange2)
        {
            try
            {
                // Joins two ranges through Excel's Union, filling the other 28 of its 30 optional
                // slots with Type.Missing; any COMException becomes
                // AppCannotPerformActionException.
                Excel.Range rangeObj = this.WrappedObject.Union(aRange1.GetUnsafeRange(),
                                                                aRange2.GetUnsafeRange(),
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing,
                                                                Type.Missing, Type.Missing);

                if (rangeObj != null)
                {
                    return (Range.CreateWrapper(rangeObj));
                }
                else
                {
                    return (null);
                }
            }
            catch (COMException)
            {
                throw new AppCannotPerformActionException();
            }
        }

        public Range Union(Range aRange1, Range aRange2, Object aRange3, Object aRange4,
                           Object aRange5, Object aRange6, Object aRange7, Object aRange8,
                           Object aRange9, Object aRange10, Object aRange11, Object aRange12,
                           Object aRange13, Object aRange14, Object aRange15, Object aRange16,
                           Object aRange17, Object aRange18, Object aRange19, Object aRange20,
                           Object aRange21, Object aRange22, Object aRange23, Object aRange24,
                           Object aRange25, Object aRange26, Object aRange27, Object aRange28,
                           Object aRange29, Object aRange30)
        {
            try
            {
                // Arguments 3 to 30 may be Range wrappers, which are unwrapped to their COM
                // ranges, or any other object, which is passed through as it is, so Type.Missing
                // can fill unused slots.
                Excel.Range rangeObj = this.WrappedObject.Union(aRange1.GetUnsafeRange(),
                                                                aRange2.GetUnsafeRange(),
                                                                aRange3 is Range
                                                                    ? (aRange3 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange3,
                                                                aRange4 is Range
                                                                    ? (aRange4 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange4,
                                                                aRange5 is Range
                                                                    ? (aRange5 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange5,
                                                                aRange6 is Range
                                                                    ? (aRange6 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange6,
                                                                aRange7 is Range
                                                                    ? (aRange7 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange7,
                                                                aRange8 is Range
                                                                    ? (aRange8 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange8,
                                                                aRange9 is Range
                                                                    ? (aRange9 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange9,
                                                                aRange10 is Range
                                                                    ? (aRange10 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange10,
                                                                aRange11 is Range
                                                                    ? (aRange11 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange11,
                                                                aRange12 is Range
                                                                    ? (aRange12 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange12,
                                                                aRange13 is Range
                                                                    ? (aRange13 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange13,
                                                                aRange14 is Range
                                                                    ? (aRange14 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange14,
                                                                aRange15 is Range
                                                                    ? (aRange15 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange15,
                                                                aRange16 is Range
                                                                    ? (aRange16 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange16,
                                                                aRange17 is Range
                                                                    ? (aRange17 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange17,
                                                                aRange18 is Range
                                                                    ? (aRange18 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange18,
                                                                aRange19 is Range
                                                                    ? (aRange19 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange19,
                                                                aRange20 is Range
                                                                    ? (aRange20 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange20,
                                                                aRange21 is Range
                                                                    ? (aRange21 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange21,
                                                                aRange22 is Range
                                                                    ? (aRange22 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange22,
                                                                aRange23 is Range
                                                                    ? (aRange23 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange23,
                                                                aRange24 is Range
                                                                    ? (aRange24 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange24,
                                                                aRange25 is Range
                                                                    ? (aRange25 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange25,
                                                                aRange26 is Range
                                                                    ? (aRange26 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange26,
                                                                aRange27 is Range
                                                                    ? (aRange27 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange27,
                                                                aRange28 is Range
                                                                    ? (aRange28 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange28,
                                                                aRange29 is Range
                                                                    ? (aRange29 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange29,
                                                                aRange30 is Range
                                                                    ? (aRange30 as Range).
                                                                          GetUnsafeRange()
                                                                    : aRange30);

                if (rangeObj != null)
                {
                    return (Range.CreateWrapper(rangeObj));
                }
                else
                {
                    return (null);
                }
            }
            catch (COMException)
            {
                throw new AppCannotPerformActionException();
            }
        }


        /// <summary>
        /// Requires the user of this method to dispose of the returned Range
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Range EvaluateAsRange(String value)
        {
            // Evaluate accepts a formula or a name; only range results are wrapped, while numbers,
            // text and errors give null.
            Object evalResult = this.WrappedObject.Evaluate(value);

            var rangeObj = evalResult as Excel.Range;

            if (rangeObj != null)
            {
                return Range.CreateWrapper(rangeObj);
            }
            else
            {
                return null;
            }
        }

        public String EvaluateToString(String expression)
        {
            Object evalObj = null;
            evalObj = this.WrappedObject.Evaluate(expression);

            String returnObj = "???";
            String rangeDelimiter = "|";

            // Multi-cell ranges are joined with the | delimiter through GetRangeText, a single
            // cell uses GetCellText, null gives an empty string and other values their ToString.
            if (evalObj is Excel.Range)
            {
                // Evaluate Range
                using (Range wrapEvalRange = Range.CreateWrapper(evalObj as Excel.Range))

                {
                    if (wrapEvalRange.CellCount > 1)
                    {
                        returnObj = wrapEvalRange.GetRangeText(wrapEvalRange, rangeDelimiter);
                    }
                    else
                    {
                        returnObj = wrapEvalRange.GetCellText();
                    }
                }
            }
            else if (evalObj == null)
            {
                returnObj = "";
            }
            else if (evalObj is Int32) //Excel errors come back as Int32 codes and are raised as exceptions
            {
                Int32 ErrorNumber = (Int32)evalObj;
                // An Int32 that matches a value in ExcelFormulaEvaluationException.ErrorType
                // becomes that exception; any other Int32 is returned as its decimal digits.
                if (Enum.IsDefined(typeof (ExcelFormulaEvaluationException.ErrorType), ErrorNumber))
                {
                    throw new ExcelFormulaEvaluationException(ErrorNumber);
                }
                returnObj = ErrorNumber.ToString();
            }
            else
            {
                returnObj = evalObj.ToString();
            }
            return (returnObj);
        }

        public Boolean TryEvaluateToRange(String expression, out Range result)
        {
            result = null;

            try
            {
                result = EvaluateAsRange(expression);
                if (result != null)
                {
                    return (true);
                }
                return (false);
            }
            catch (COMException e)
            {
                // The same -2146827284 code checked in GoTo is not logged while other COM errors
                // are; both return false with a null result, and other exception types propagate.
                if (e.ErrorCode != -2146827284)
                {
                    Logger.Default.Error(e);
                }

                return (false);
            }
        }

        public Range ParseAsRange(String address)
        {
            Range ret = null;
            if (this.TryParseAsRange(address, out ret))
            {
                return ret;
            }
            else
            {
                // The message puts the address between the two resource strings, so the bad input
                // shows up in the exception text.
                throw new ArgumentException(ResourceStrings.TheAddress + address + ResourceStrings.IsInvalid);
            }
        }

        public Boolean TryParseAsRange(String address, out Range result)
        {
            Boolean ret = false;
            result = null;
            try
            {
                // GetRange already retries with commas and returns null on COM failure, and a null
                // result leaves ret false. If GetRange throws anything else, the comma retry is
                // tried once more in the catch below.
                result = this.GetRange(address);
                if (result != null)
                {
                    ret = true;
                }
            }
            catch
            {
                try
                {
                    result = Range.CreateWrapper((this.WrappedObject.Range[address.Replace(';', ',')]));
                    ret = true;
                }
                catch (COMException e)
                {
                    TraceLogger.Instance.Get(TraceCategory.Other).TraceInformation("Range:TryParse Failed: " + e.Message);
                }
            }

            return ret;
        }

        public void Run(String macro)
        {
            // Runs the named macro with no arguments; the 30 Type.Missing values fill Run's
            // optional argument slots.
            this.WrappedObject.Run(macro, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                   Type.Missing, Type.Missing);
        }

        public Boolean TrySaveAsFilename(String initialFilename, String fileFilter,
                                         Int32 filterIndex, out String fileName)
        {
            fileName = null;

            // Same dialog as TryGetSaveAsFilename, but here a cancelled dialog leaves fileName
            // null rather than empty.
            Object returnObj = this.WrappedObject.GetSaveAsFilename(initialFilename, fileFilter,
                                                                    filterIndex);

            // GetSaveAsFileName has been cancelled
            if (returnObj is Boolean && ((Boolean)returnObj == false))
            {
                return (false);
            }

            fileName = (String)returnObj;
            return (true);
        }

        public void OnUndo(String text, String procedure)
        {
            // Sets the text and the procedure Excel offers on its Undo command after the procedure
            // that makes this call.
            this.WrappedObject.OnUndo(text, procedure);
        }

        public void OnKey(String Key, Object Procedure)
        {
            this.WrappedObject.OnKey(Key, Procedure);
        }

        /// <summary>
        /// Undoes the last user action. When the undo stack is empty this call produces an error;
        /// the registered CIQKEYS_ExecuteUndo macro is run instead.
        /// </summary>
        public void Undo()
        {
            try
            {
                this.WrappedObject.Undo();
            }
            catch (OutOfMemoryException)
            {
                // Only OutOfMemoryException leads to the macro fallback; any other exception from
                // Undo, or from running the macro, reaches the caller.
                this.WrappedObject.Run("CIQKEYS_ExecuteUndo", Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                       Type.Missing, Type.Missing, Type.Missing);
            }
        }

        public void SendKeys(String keys, Boolean wait = false)
        {
            // With wait false, the default, the call returns without waiting for Excel to process
            // the keys.
            this.WrappedObject.SendKeys(keys, wait);
        }

        public Boolean IsActiveChart()
        {
            Chart aChart = null;
            try
            {
                // The chart wrapper obtained for the check is disposed in finally, and a
                // NullReferenceException is logged and read as false.
                return (this.TryGetActiveChart(out aChart));
            }
            catch (NullReferenceException e)
            {
                Logger.Default.Error(e);
                return (false);
            }
            finally
            {
                if (aChart != null)
                {
                    aChart.Dispose();
                }
            }
        }

        public Boolean IsSelectionCharts()
        {
            ShapeRange shapRange = null;
            Chart chart = null;
            try
            {
                // True when a chart is active, or when every shape in the selection is a chart;
                // the first non-chart shape gives false.
                using (Selection sel = this.Selection)
                {
                    if (this.TryGetActiveChart(out chart))
                    {
                        using (chart)
                        {
                            return true;
                        }
                    }

                    if (sel != null && sel.TryGetShapeRange(out shapRange) && shapRange.Count > 0)
                    {
                        using (shapRange)
                        {
                            foreach (Shape shape in shapRange)
                            {
                                using (shape)
                                {
                                    if (shape.Type != ExcelShapeType.Chart)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                // Also reached when there is no selection or it holds no shapes, and then the
                // result is true as well.
                return true;
            }
            catch (NullReferenceException e)
            {
                Logger.Default.Error(e);
                return (false);
            }
            finally
            {
                if (chart != null)
                {
                    chart.Dispose();
                }
                if (shapRange != null)
                {
                    shapRange.Dispose();
                }
            }
        }

        public Int32 WorkbooksCount
        {
            get
            {
                // The Workbooks wrapper is disposed after Count is read, so nothing is left for
                // the caller to release.
                using (Workbooks workbooks = this.Workbooks)
                {
                    return (workbooks.Count);
                }
            }
        }

        public Double StandardFontSize
        {
            get { return this.WrappedObject.StandardFontSize; }
        }

        public String StandardFont
        {
            get { return this.WrappedObject.StandardFont; }
        }

        public String DecimalSeparator
        {
            get
            {
                return (this.WrappedObject.DecimalSeparator);
            }
        }

        public String ThousandsSeparator
        {
            get
            {
                return (this.WrappedObject.ThousandsSeparator);
            }
        }

        public void Wait(Double seconds)
        {
            // Excel's Wait takes a time of day, so the delay becomes the clock time that many
            // seconds from now; ToLongTimeString drops fractions, so 2.5 seconds from 10:00:00
            // passes 10:00:02, formatted in the current culture.
            DateTime timeLock = DateTime.Now.AddSeconds(seconds);
            this.WrappedObject.Wait(timeLock.ToLongTimeString());
        }

        public void GoToEditMode()
        {
            // Posts an F2 key-down to Excel's main window, Excel's key for editing the active
            // cell; PostMessage only queues the message and returns at once, so edit mode starts
            // after this call has returned.
            IntPtr handle = Handle;
            const int WM_KEYDOWN = 0x0100;
            const int VK_F2 = 0x71;
            User32.PostMessage(handle, WM_KEYDOWN,
                                          new IntPtr(VK_F2),
                                          new IntPtr(0));
        }
        Boolean _softKill = false;

        public bool SendToPPT_InProgress { get; set; }

        /// <summary>
        /// Feedback requested as to whether this belongs here or in dynamic resizing public static class.
        /// </summary>
        public Int32 RowCountInWorksheet // in 2003 the excel window combo box had the max number of rows (65536) if you wanted to select the entire column.
        {                               // in 2007 the excel window combo box had 1048576
            get
            {
                int shift = 0;

                //if excel version is 2007 or later
                if ((int)MsoVersionHelper.GetMsoVersion(this.Version) > 11)
                {
                    shift = 4;
                }

                // Row limit as a power of two: shift 0 gives 1 << 16 = 65536 and shift 4 gives 1
                // << 20 = 1048576. Any MsoVersion above 11 parsed from Version selects the larger
                // value.
                return 1 << (16 + shift);
            }
        }

        /// <summary>
        /// Feedback requested as to whether this belongs here or in dynamic resizing public static class.
        /// </summary>
        public Int32 ColumnCountInWorksheet //in 2003 the excel window combo box had the max number of columns (256) if you wanted to select and entire row.
        {                                   //in 2007 the excel window combo box had 16384.
            get
            {
                int shift = 0;

                if ((int)MsoVersionHelper.GetMsoVersion(this.Version) > 11)
                {
                    shift = 6;
                }

                // Column limit: 1 << 8 = 256 for versions up to 11, and 1 << 14 = 16384 with the
                // shift of 6 for later ones.
                return 1 << (8 + shift);
            }
        }

        public MsoVersion MsoVersion
        {
            // Parsed from the Version string on every read, including the empty string Version
            // returns after a COMException.
            get { return MsoVersionHelper.GetMsoVersion(this.Version); }
        }

        #region IOfficeApplication Members

        public Int32 Hwnd
        {
            // Excel's main window handle as a plain Int32, without the RPC error handling done by
            // the Handle property.
            get { return (this.WrappedObject.Hwnd); }
        }

        #endregion

        #endregion
    }
}
