/*
 * Provides the shared Excel-side work behind a formula trace. It starts a trace from a given
 * address or from the active cell. It resolves addresses that may sit in the home workbook, in
 * another open workbook or in a closed file. It moves the selection to a traced range, first
 * revealing hidden sheets, rows and columns and later hiding them again. Subclasses supply the
 * trace result for a cell and the arrow drawing through the abstract members, while this class
 * tracks which arrows are shown. The static application must be set through InitializeTraceHelpers
 * before use, and a root trace should run first because it sets the home address that SelectRange
 * and GetRange compare against.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using MITEZA.Automators;
using MITEZA.ExcelWrappers;
using MITEZA.Localization;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.Trace.ConfirmationDialog;
using MITEZA.Trace.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MITEZA.TraceUi.Utilities;
using ExcelCalculation = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCalculation;
using ExcelSheetVisibility = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelSheetVisibility;
using XlArrangeStyle = Microsoft.Office.Interop.Excel.XlArrangeStyle;

namespace MITEZA.Trace
{
    /// <summary>
    /// Navigation state is kept per instance: the last selected address, the re-hide list and the
    /// drawn arrow address. The Excel application object is static and shared by every instance.
    /// </summary>
    public abstract class TraceHelper : ITraceHelper
    {
        #region properties
        /// <summary>
        /// Address the current trace started from, written by both public RunTraceAsRoot overloads.
        /// SelectRange and GetRange compare targets with it to decide whether they lie in another
        /// workbook, so those calls rely on a root trace having run first.
        /// </summary>
        protected ExcelAddressData _homeAddressData;
        /// <summary>
        /// This class only replaces it with an empty dictionary at each root trace and never reads
        /// it itself.
        /// </summary>
        protected Dictionary<string, IExpandable> _expandableSheetObjects;

        #endregion properties

        #region private fields

        /// <summary>
        /// Closed-external address text of the range whose arrows are currently drawn, or null when
        /// none are. ShowArrowsOnce uses it to skip redrawing the same range, and RemoveAllArrows
        /// rebuilds the range from it to clear the arrows.
        /// </summary>
        private string _arrowAddress;
        /// <summary>
        /// Key of the form Sheet!Range for the last local selection. While it matches the next
        /// request, TryFastSelectRange repeats that selection with no visibility checks. It is
        /// cleared by remote navigation and at the start of the slow path.
        /// </summary>
        private string _lastSelectedLocalAddress;
        private bool _lastSelectWasGoto;
        /// <summary>
        /// Created per instance and disposed in Dispose. GetRangeFromClosedExternalSource makes the
        /// background automator active through it before reading closed files.
        /// </summary>
        public readonly AutomationContextManager AutomationContextManager;
        /// <summary>
        /// Shared by all helpers and set only through InitializeTraceHelpers. Workbook, worksheet
        /// and range lookups and the calculation, event and screen updating switches all go through
        /// it.
        /// </summary>
        protected static Application _application;
        /// <summary>
        /// When true, navigating to a target in another workbook also arranges all Excel windows
        /// vertically after the workbook is ensured open.
        /// </summary>
        protected bool IsAdvancedTrace = true;
        /// <summary>
        /// Session answer to the open-remote-workbook prompt. notPicked asks each time, no refuses
        /// without asking, and yes opens without asking. Only a remembered choice in the prompt
        /// moves it off notPicked.
        /// </summary>
        private ExternalGotoSourceSticky _externalGotoSourcePreference = ExternalGotoSourceSticky.notPicked;
        /// <summary>
        /// Undo log of every sheet, row span and column span unhidden to reveal a target, in the
        /// order they were unhidden. ReHideAll replays and clears it, and AddRangeSpan may merge a
        /// new span into its last entry.
        /// </summary>
        private readonly List<IReHideInfo> _stuffToReHide = new List<IReHideInfo>();
        #endregion private fields

        #region abstract methods

        protected abstract string UiActionName { get; }

        /// <summary>
        /// Builds the trace result for one cell. The public overloads set the home address and
        /// reset the expandable map before calling it, and dispose the cell afterwards, so the cell
        /// is only valid during this call.
        /// </summary>
        protected abstract IExpression RunTraceAsRoot(Cell sourceCell);

        /// <summary>
        /// Draws arrows for the range. It is called only from ShowArrowsOnce with screen updating
        /// off, after canShowArrows agreed and the address differs from the one already drawn.
        /// </summary>
        protected abstract void ShowArrows(Range range);

        /// <summary>
        /// Clears arrows for the range rebuilt from the stored arrow address. It is called only
        /// from RemoveAllArrows, with screen updating off.
        /// </summary>
        protected abstract void RemoveArrows(Range range);

        /// <summary>
        /// Gate checked before drawing. Returning false leaves the stored arrow address unchanged,
        /// so a later call tries again.
        /// </summary>
        protected abstract bool canShowArrows(Range range);
        #endregion abstract methods

        /// <summary>
        /// Must run before any helper touches Excel. Calling it again swaps the application for
        /// every existing instance, because the field is static.
        /// </summary>
        public static void InitializeTraceHelpers(Application app)
        {
            _application = app;
        }
        /// <summary>
        /// Subscribes to the singleton quick key manager, which keeps a reference to this instance
        /// until Dispose removes the handler.
        /// </summary>
        public TraceHelper(bool isAdvancedTrace = true)
        {
            ExcelQuickKeyManager.Instance.KeyBindingsUpdated += PublishQKUpdated;
            AutomationContextManager = new AutomationContextManager();
            IsAdvancedTrace = isAdvancedTrace;
        }

        /// <summary>
        /// Undoes the constructor only: it removes the key binding handler and disposes the
        /// automation context manager. Drawn arrows and the re-hide list are left as they are.
        /// </summary>
        public void Dispose()
        {
            ExcelQuickKeyManager.Instance.KeyBindingsUpdated -= PublishQKUpdated;
            AutomationContextManager?.Dispose();
        }

        public bool TryParseAsRange(string address, out Range cells)
        {
            return _application.TryParseAsRange(address, out cells);
        }

        public string EvaluateToString(string formula)
        {
            return _application.EvaluateToString(formula);
        }

        /// <summary>
        /// Evaluates a formula whose result is expected to be address text, such as 'Sheet1'!A1,
        /// and goes to it. If the result does not parse as a range, nothing happens and no error is
        /// raised.
        /// </summary>
        public void ExecuteFormulaAndGotoAddress(string formula)
        {
            var result = EvaluateToString(formula);
            Range rangeResult = null;
            bool worked = _application.TryParseAsRange(result, out rangeResult);
            if (worked)
            {
                // The Range overload of SelectRange used here re-hides earlier reveals, reveals
                // this target, selects it and brings its window forward. The parsed range is
                // disposed afterwards.
                using (rangeResult)
                {
                    SelectRange(rangeResult, gotoRange: true);
                }
            }
        }

        public event VoidEventHandler QuickKeyUpdated;

        /// <summary>
        /// Relays the quick key manager's update so that anything bound to the key binding strings
        /// below can read them again.
        /// </summary>
        private void PublishQKUpdated()
        {
            QuickKeyUpdated?.Invoke();
        }

        /// <summary>
        /// True only when an add-in with this ProgId is registered, is currently connected and is
        /// enabled in the registry settings; all three must hold.
        /// </summary>
        private static bool IsLegacyMELMEFENLoaded()
        {
            using (var addins = _application.COMAddIns)
            {
                return addins.TryGetByProgId("MELMEFENAddin.Connect", out var melmefenCOMAddIn) &&
                       melmefenCOMAddIn.Connected &&
                       RegistryOfficeSettings.Default.IsMELMEFENPluginEnabled;
            }
        }

        /// <summary>
        /// Reading returns the stored preference only while the legacy add-in is loaded, and false
        /// otherwise. Writing always stores the value, whether or not the add-in is present.
        /// </summary>
        public bool ShowMelmefenAutoTraceWarning
        {
            get { return IsLegacyMELMEFENLoaded() ? CoreSettings.Instance.ShowMelmefenAutoTraceWarning : false ; }
            set { CoreSettings.Instance.ShowMelmefenAutoTraceWarning = value; }
        }

        public string RefreshTraceKeyBindingString
        {
            // Formats the refresh command's shortcut with " + " between keys and upper-cases it.
            // The boolean flags are passed through to the quick key manager unchanged.
            get { return ExcelQuickKeyManager.Instance.GetFormattedString(ExcelCommandIds.RefreshTrace, true, " + ", true).ToUpper(); }
        }

        public string FocusOnTraceUiKeyBindingString
        {
            // Same formatting as the refresh string, except the last flag is false and the result
            // is wrapped as "[ ... ]" before being upper-cased.
            get { return $@"[ {ExcelQuickKeyManager.Instance.GetFormattedString(ExcelCommandIds.FocusOnTraceUi, true, " + ", false)} ]".ToUpper(); }
        }

        /// <summary>
        /// This and the following options read and write the shared core settings directly, so a
        /// change is seen by every helper instance.
        /// </summary>
        public bool TraceOptionCloseToOrigin
        {
            get { return CoreSettings.Instance.TraceOptionCloseToOrigin; }
            set { CoreSettings.Instance.TraceOptionCloseToOrigin = value; }
        }


        public bool AutoRefreshEnabled
        {
            get { return CoreSettings.Instance.TraceOptionAutoRefresh; }
            set { CoreSettings.Instance.TraceOptionAutoRefresh = value; }
        }

        public bool AutoTraceEnabled
        {
            get { return CoreSettings.Instance.TraceOptionAutoTrace; }
            set { CoreSettings.Instance.TraceOptionAutoTrace = value; }
        }

        public bool TraceOptionGenerateHeaders
        {
            get { return CoreSettings.Instance.TraceOptionGenerateHeaders; }
            set { CoreSettings.Instance.TraceOptionGenerateHeaders = value; }
        }

        /// <summary>
        /// Set by the public SelectRange. It is true whenever the target lies in a workbook other
        /// than the home one, even if opening that workbook was refused. It is false on every local
        /// path, including when the sheet or range cannot be found.
        /// </summary>
        public bool SelectRangeOpenedExternalWorkbook { get; private set; }

        /// <summary>
        /// Resolves the address through the application and tests only its single cell. The range
        /// and the cell are both disposed before returning.
        /// </summary>
        public bool IsErrorCell(ExcelAddressData specificAddress)
        {            
            using (var range = _application.GetRange(specificAddress.ToString()))
            using (var cell = range.SingleCell)
            {
                return cell.IsErrorRange();
            }
        }

        public bool IsExcelEditMode
        {
            get { return _application.IsExcelEditMode; }
        }

        /// <summary>
        /// The home address and the empty map are set before tracing, so any GetRange call made
        /// during the trace compares against this new home.
        /// </summary>
        public IExpression RunTraceAsRoot(ExcelAddressData specificAddress)
        {
            _homeAddressData = specificAddress;
            _expandableSheetObjects = new Dictionary<string, IExpandable>();

            using (var range = _application.GetRange(specificAddress.ToString()))
            using (var cell = range.SingleCell)
            {
                return RunTraceAsRoot(cell);
            }
        }

        public IExpression RunTraceAsRoot()
        {
            // With no active cell, null is returned and the home address and map from the previous
            // trace stay in place.
            if (_application.TryGetActiveCell(out Cell cell))
            {
                using (cell)
                {
                    _homeAddressData = new ExcelAddressData(cell);
                    _expandableSheetObjects = new Dictionary<string, IExpandable>();

                    return RunTraceAsRoot(cell);
                }
            }
            else
            {
                return null; // We don't have an active address that is a cell.
            }
        }

        /// <summary>
        /// Public navigation entry point. A target in a workbook other than the home one goes to
        /// SelectRemoteRange. Otherwise the sheet is looked up by name and the range is resolved as
        /// an address or else as a defined name. It is then clipped to the used range and selected
        /// by the fast path or the slow visibility-restoring path.
        /// </summary>
        public void SelectRange(ExcelAddressData addressData, bool gotoRange, TraceUIPerformanceLoggingManager performanceLoggerManager = null)
        {
            if (_homeAddressData.IsDifferentWorkbook(addressData))
            {
                SelectRemoteRange(addressData, gotoRange, performanceLoggerManager);
                SelectRangeOpenedExternalWorkbook = true;
                // Remote navigation can change the active workbook and its visibility state, so
                // the cached local key can no longer be trusted for the fast path.
                _lastSelectedLocalAddress = null;
                return;
            }

            Worksheet worksheet = null;
            using (var worksheets = _application.Worksheets)
            {
                // Sheet names arrive with quotes doubled as in formula text, for example Q1''s for
                // a sheet named Q1's, so the pair is collapsed to one quote before the lookup.
                var scrubbedName = addressData.WorksheetName;
                if (scrubbedName.Contains("''"))
                {
                    scrubbedName = scrubbedName.Replace("''", "'");
                }

                // If no sheet by that name exists, the block is skipped and the method only resets
                // the flag, selecting nothing.
                if (worksheets.TryGetSheetByName(scrubbedName, out worksheet))
                {
                    using (worksheet)
                    {
                        Range namedRange = null;
                        try
                        {
                            // If we can't get the range, it must be Named.
                            try
                            {
                                // A plain address resolves here. When GetRange throws, the text is
                                // tried as a workbook-level and then a sheet-scoped defined name
                                // in the active workbook.
                                namedRange = worksheet.GetRange(addressData.RangeAddress);
                            }
                            catch
                            {
                                namedRange = TryGetNamedRange(addressData);
                            }

                            // Neither an address nor a resolvable name, so nothing is selected and
                            // the cached key is left as it was.
                            if (namedRange == null)
                            {
                                SelectRangeOpenedExternalWorkbook = false;
                                return;
                            }

                            // If IntersectWithUsedRange yields null, the ?? fallbacks use the
                            // unclipped range instead. The clipped and unclipped objects are
                            // disposed separately.
                            using (var trimmedToUsedRange = namedRange?.IntersectWithUsedRange())
                            {
                                // Fast path: range on current worksheet and same as last- no visiblity work needed
                                if (TryFastSelectRange(trimmedToUsedRange ?? namedRange, addressData, gotoRange)) 
                                {
                                    SelectRangeOpenedExternalWorkbook = false;
                                    return;
                                }

                                InternalSelectRange(trimmedToUsedRange ?? namedRange, gotoRange, performanceLoggerManager);
                            }
                        }
                        finally
                        {
                            namedRange?.Dispose();
                        }
                    }
                }
            }

            SelectRangeOpenedExternalWorkbook = false;
        }

        /// <summary>
        /// Fast path for navigating to the same range on the same visible worksheet
        /// </summary>
        private bool TryFastSelectRange(Range range, ExcelAddressData addressData, bool gotoRange)
        {
            // Check if navigating to same address as last time
            var currentLocalAddress = $"{addressData.WorksheetName}!{addressData.RangeAddress}";
            // A key match repeats the previous selection with no visibility checks and without
            // publishing a selection change. The key here comes from the requested WorksheetName
            // and RangeAddress, so a key stored by InternalSelectRange matches only when its sheet
            // name and RangePart give the same text.
            if (currentLocalAddress == _lastSelectedLocalAddress)
            {
                if (gotoRange)
                {
                    ForceGoToRange(range);
                }
                else
                {
                    range.SelectWithoutGoTo(true);
                }
                return true;
            }

            // Check if it's a single cell (simple case)
            if (!range.IsRangeASingleCell)
            {
                // Multi-cell targets always take the slow path, which checks hidden rows and
                // columns across the whole range.
                return false; // Use slow path for ranges
            }

            // Check if edit mode - can't navigate at all in edit mode
            if (_application.IsExcelEditMode)
            {
                return false; // Can't navigate in edit mode on local worksheet
            }

            // Quick checks using the same pattern as NeedsVisibilityWork
            using (var cell = range.SingleCell)
            using (var sheet = range.Worksheet)
            {
                // Check if worksheet is visible
                if (sheet.Visible != ExcelSheetVisibility.xlSheetVisible)
                {
                    return false; // Need visibility work
                }

                // Check if row or column is hidden
                using (var row = cell.EntireRow)
                using (var column = cell.EntireColumn)
                {
                    if (row.Hidden || column.Hidden)
                    {
                        return false; // Need visibility work
                    }
                }

                // Check if there's stuff to re-hide (edge case)
                if (_stuffToReHide.Count > 0)
                {
                    // Earlier reveals still waiting in the list must be hidden again, and only the
                    // slow path does that before selecting.
                    return false; // Need to re-hide first
                }

                // All checks passed - safe to do pure select
                if (gotoRange)
                {
                    ForceGoToRange(range); // Use full goto
                }
                else
                {
                    range.SelectWithoutGoTo(true); // Just select
                }

                // Track for next time
                _lastSelectedLocalAddress = currentLocalAddress;
                _lastSelectWasGoto = gotoRange;
                // This publish happens only on a checked fast-path success. The repeat branch
                // above returns without publishing.
                TraceEventManager.PublishRangeSelectionChange(range, true);

                return true; // Fast path succeeded
            }
        }

        /// <summary>
        /// Original slow path - handles visibility, hidden rows/columns, etc.
        /// </summary>
        private void InternalSelectRange(Range range, bool gotoRange, TraceUIPerformanceLoggingManager performanceLoggerManager = null)
        {
            // Clear cache since we're doing visibility work
            _lastSelectedLocalAddress = null;

            // Evaluated before anything is re-hidden. A non-empty re-hide list alone makes it
            // true, so pending re-hides always run with the switched modes below.
            bool needsVisibilityWork = NeedsVisibilityWork(range);

            // The three settings are captured before any change, so the finally block restores
            // exactly these values.
            ExcelCalculation originalCalcMode = _application.Calculation;
            bool originalEventMode = _application.EnableEvents;
            bool originalScreenUpdatingMode = _application.ScreenUpdating;
            bool changedModes = false;

            try
            {
                // Events, screen updating and automatic calculation are switched off only when
                // there is visibility work and at least one of them is not already in that state.
                // This way toggling sheets, rows and columns does not fire event handlers, repaint
                // or recalculate on each change.
                if (needsVisibilityWork)
                {
                    // Save modes while processing
                    if (_application.EnableEvents ||
                        _application.ScreenUpdating ||
                        _application.Calculation != ExcelCalculation.xlCalculationManual)
                    {
                        _application.EnableEvents = false;
                        _application.ScreenUpdating = false;
                        _application.Calculation = ExcelCalculation.xlCalculationManual;
                        changedModes = true;
                    }
                }

                // Re-hide previous if any
                if (_stuffToReHide.Count > 0)
                {
                    // Because a non-empty list already made needsVisibilityWork true, this re-hide
                    // always runs inside the switched modes.
                    ReHideAll();
                }

                // Only do expensive visibility checks if needed
                if (needsVisibilityWork)
                {
                    EnsureTokenTargetVisibleOptimized(range, performanceLoggerManager);
                }
            }
            catch (OperationCanceledException) // User cancelled the operation - they don't want to go to the selec range after all
            {
                // Returning here still runs the finally block, so the modes are restored, but
                // nothing is selected, published or cached.
                return;
            }
            finally
            {
                // Only restore if we changed, and always restore core settings
                if (changedModes)
                {
                    _application.EnableEvents = originalEventMode;
                    _application.ScreenUpdating = originalScreenUpdatingMode;
                    _application.Calculation = originalCalcMode;
                }
            }

            // Select the range
            if (gotoRange)
            {
                ForceGoToRange(range);
            }
            else
            {
                range.SelectWithoutGoTo(true);
            }

            // Listeners are notified only after the settings have been put back.
            TraceEventManager.PublishRangeSelectionChange(range, true);

            // Track for next time
            try
            {
                using (var sheet = range.Worksheet)
                {
                    // The key is built from the resolved sheet name and the range part of the
                    // address. A later request whose text matches it takes the fast repeat branch.
                    var address = range.Address;
                    _lastSelectedLocalAddress = $"{sheet.Name}!{address.RangePart}";
                    _lastSelectWasGoto = gotoRange;
                }
            }
            catch
            {
                // If we can't track it, just don't track it
                _lastSelectedLocalAddress = null;
            }
        }

        /// <summary>
        /// Selects the range, then forces the main window of the application that owns the range's
        /// workbook to the foreground through a Win32 call. The window handle comes from the
        /// range's own workbook, not from the static application.
        /// </summary>
        private void ForceGoToRange(Range range)
        {
            range.Select();

            using (var sheet = range.Worksheet)
            using (var targetWorkbook = sheet.Workbook)
            using (var app = targetWorkbook.Application)
            {
                User32.ForceSetForegroundWindow(app.Handle);
            }
        }

        /// <summary>
        /// Looks the text up in the active workbook, first as a workbook-level name and then as a
        /// sheet-scoped Sheet!Name. It returns null when neither exists, when a found name's
        /// RefersToRange throws, or when anything else fails.
        /// </summary>
        private Range TryGetNamedRange(ExcelAddressData addressData)
        {
            try
            {
                // Try local named range first
                using (var localWorkbook = _application.GetActiveWorkbook(false))
                using (var localNames = localWorkbook.Names)
                {
                    var rangeAddress = addressData.RangeAddress;
                    // A match here returns even when RefersToRange fails, so the sheet-scoped
                    // lookup is skipped in that case.
                    if (localNames.TryGetName(rangeAddress, out var tryLocalName))
                    {
                        using (tryLocalName)
                        {
                            try
                            {
                                return tryLocalName.RefersToRange;
                            }
                            catch
                            {
                                return null;
                            }
                        }
                    }

                    // Try sheet-scoped named range
                    string fullName = $"{addressData.WorksheetName}!{rangeAddress}";
                    if (localNames.TryGetName(fullName, out var trySheetName))
                    {
                        using (trySheetName)
                        {
                            try
                            {
                                // Wrap the COM call - this is the problematic one
                                return trySheetName.RefersToRange; // Could be null for external refs
                            }
                            catch
                            {
                                return null; // Handle the COM exception gracefully
                            }
                        }
                    }
                }
            }
            catch
            {
                // Ignore all other issues - just return null
            }

            return null;
        }

        /// <summary>
        /// True if the sheet is not fully visible, if the single cell's row or column is hidden, if
        /// a multi-cell range has any hidden row or column, or if earlier reveals are still waiting
        /// to be hidden again. A null range needs no work.
        /// </summary>
        private bool NeedsVisibilityWork(Range range)
        {
            if (range == null) return false;

            // Quick visibility checks
            using (var sheet = range.Worksheet)
            {
                // Any state other than xlSheetVisible counts here, so both hidden and very hidden
                // sheets need visibility work.
                if (sheet.Visible != ExcelSheetVisibility.xlSheetVisible)
                    return true;
            }

            // Check hidden rows/columns
            if (range.IsRangeASingleCell)
            {
                using (var cell = range.SingleCell)
                using (var row = cell.EntireRow)
                using (var column = cell.EntireColumn)
                {
                    if (row.Hidden || column.Hidden)
                        return true;
                }
            }
            else
            {
                // For ranges, check if any rows/columns are hidden
                if (range.HasHiddenRows || range.HasHiddenColumns)
                    return true;
            }

            // Check if stuff to re-hide
            return _stuffToReHide.Count > 0;
        }

        /// <summary>
        /// Reveals the target and records how to undo each change. A hidden sheet is made visible.
        /// Then, unless the sheet is protected, the hidden rows and then columns reported for the
        /// target are unhidden area by area. Each change is added to the re-hide list so that
        /// ReHideAll can put it back later.
        /// </summary>
        public void EnsureTokenTargetVisibleOptimized(Range targetRange, TraceUIPerformanceLoggingManager performanceLoggerManager = null)
        {
            using (var targetSheet = targetRange.Worksheet)
            {
                // Handle sheet visibility first
                if (targetSheet.Visible != ExcelSheetVisibility.xlSheetVisible)
                {
                    // The record gets its own clone of the sheet, since targetSheet is disposed
                    // when this method ends. The sheet's previous visibility is stored for
                    // restoring.
                    _stuffToReHide.Add(new SheetReHideInfo(targetSheet.Clone(), targetSheet.Visible));
                    targetSheet.Visible = ExcelSheetVisibility.xlSheetVisible;
                }

                // Only proceed if not protected
                if (targetSheet.IsProtected) return;

                // Check visibility using cell-based checks
                bool rowsHidden = false;
                bool columnsHidden = false;

                // A protected sheet has already returned above, so its hidden rows and columns
                // stay hidden and at most the sheet's visibility changed. A single cell checks its
                // own row and column, while larger ranges use the range-wide checks.
                if (targetRange.IsRangeASingleCell)
                {
                    using (var cell = targetRange.SingleCell)
                    using (var row = cell.EntireRow)
                    using (var column = cell.EntireColumn)
                    {
                        rowsHidden = row.Hidden;
                        columnsHidden = column.Hidden;
                    }
                }
                else
                {
                    rowsHidden = targetRange.HasHiddenRows;
                    columnsHidden = targetRange.HasHiddenColumns;
                }

                // Only get hidden ranges if something is actually hidden
                if (!rowsHidden && !columnsHidden)
                {
                    // Nothing is hidden around the target, so the costly hidden-area lookups below
                    // are skipped.
                    return;
                }

                // Local delegate with validation and protection
                void AddRangeSpan(int start, int end, RangeSpanReHideInfo.SpanMode mode)
                {
                    // Spans are inclusive, so a start equal to the end is one row or column. A
                    // start above the end adds nothing.
                    if (start > end) return; // Skip invalid ranges

                    var newInfo = new RangeSpanReHideInfo(targetSheet.Clone(), start, end, mode);

                    // Attempt to merge with the most recent entry
                    var last = _stuffToReHide.Count > 0
                        ? _stuffToReHide[_stuffToReHide.Count - 1] as RangeSpanReHideInfo
                        : null;

                    // Only the newest entry is considered. If that entry is a sheet record, the
                    // as-cast gives null and a new span is added. Otherwise a span such as rows 5
                    // to 7 followed by rows 8 to 9 is combined when CanMerge accepts it.
                    if (last != null && last.CanMerge(newInfo))
                    {
                        last.Merge(newInfo);
                        return; // Merged, no need to add new item
                    }

                    _stuffToReHide.Add(newInfo);
                }

                // Local function to process hidden areas
                void ProcessHiddenArea(Range hidden, RangeSpanReHideInfo.SpanMode mode)
                {
                    // Each area of a multi-area result is handled separately and disposed after
                    // its span is recorded and unhidden.
                    hidden.ForEachArea(area =>
                    {
                        using (area)
                        {
                            int start, end;

                            if (mode == RangeSpanReHideInfo.SpanMode.Rows)
                            {
                                start = area.Row;
                                // For example, an area starting at row 12 with 3 rows gives the
                                // inclusive span 12 to 14.
                                end = start + area.RowCount - 1;
                                // The span is recorded before the rows are unhidden, so the record
                                // exists even if unhiding throws.
                                AddRangeSpan(start, end, mode);

                                // Unhide the entire row span
                                using (var entireRow = area.EntireRow)
                                {
                                    entireRow.Hidden = false;
                                }
                            }
                            else
                            {
                                start = area.Column;
                                // Same arithmetic for columns: an area at column 4 with 2 columns
                                // gives the span 4 to 5. Entire columns are then unhidden, not
                                // only the cells of the area.
                                end = start + area.ColumnCount - 1;
                                AddRangeSpan(start, end, mode);

                                // Unhide the entire column span
                                using (var entireCol = area.EntireColumn)
                                {
                                    entireCol.Hidden = false;
                                }
                            }
                        }
                    });
                }

                if (rowsHidden)
                {
                    // Hidden rows are fetched from the target sheet relative to the target range.
                    // A null result means nothing is unhidden.
                    using (var hiddenRows = targetSheet.GetHiddenRowsColumnsOnActiveSheetWhenGroupesExpanded(RowsColumnsMode.Rows, false, targetRange))
                    {
                        if (hiddenRows != null)
                        {
                            ProcessHiddenArea(hiddenRows, RangeSpanReHideInfo.SpanMode.Rows);
                        }
                    }
                }

                // Process hidden columns
                if (columnsHidden)
                {
                    // Columns are processed after rows, so their records follow the row records in
                    // the re-hide list.
                    using (var hiddenColumns = targetSheet.GetHiddenRowsColumnsOnActiveSheetWhenGroupesExpanded(RowsColumnsMode.Columns, false, targetRange))
                    {
                        if (hiddenColumns != null)
                        {
                            ProcessHiddenArea(hiddenColumns, RangeSpanReHideInfo.SpanMode.Columns);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Replays every recorded reveal in the order recorded, then empties the list. In Excel
        /// edit mode nothing is replayed but the list is still cleared, so those sheets, rows and
        /// columns stay visible.
        /// </summary>
        public void ReHideAll()
        {
            if (_stuffToReHide.Count > 0 && !_application.IsExcelEditMode)
            {
                _stuffToReHide.ForEach(x =>
                {
                    x.RehideRowsAndColumns();
                });
            }
            _stuffToReHide.Clear();
        }

        /// <summary>
        /// Makes sure the target workbook is open, asking the user if needed, and optionally
        /// arranges the windows. It then resolves the address, or else a defined name in the
        /// matching workbook, and passes the range to the Range overload of SelectRange.
        /// </summary>
        private void SelectRemoteRange(ExcelAddressData addressData, bool gotoRange, TraceUIPerformanceLoggingManager performanceLoggerManager = null)
        {
            using (_application.GetActiveWorkbook(false))
            {
                if (!EnsureExternalWbOpenInForeground(addressData, performanceLoggerManager))
                {
                    return;
                }

                if (IsAdvancedTrace)
                {
                    using (var others = _application.Windows)
                    {
                        others.Arrange(XlArrangeStyle.xlArrangeStyleVertical, false, false, false);
                    }
                }

                // The address text is URL-unescaped first, so a path containing %20 reaches Excel
                // with a space in its place.
                Range namedRange = _application.GetRange(Uri.UnescapeDataString(addressData.ToString()));
                try
                {
                    // If we can't get the range, it must be Named.
                    if (namedRange == null || string.IsNullOrEmpty(addressData.WorksheetName))
                    {
                        // An address with no sheet name is also tried as a workbook-level defined
                        // name in the matching open workbook.
                        namedRange = TryGetNamedRangeFromExternalWorkbook(addressData);
                    }

                    if (namedRange != null)
                    {
						// The Range overload always switches the three settings, re-hides and
						// reveals, and does not use the local key cache.
						SelectRange(namedRange, gotoRange, performanceLoggerManager);
					}
                }
                finally
                {
                    namedRange?.Dispose();
                }
            }
        }

        /// <summary>
        /// Try to get a named range from external workbooks
        /// </summary>
        private Range TryGetNamedRangeFromExternalWorkbook(ExcelAddressData addressData)
        {
            // Scans the open workbooks for one matching by unescaped full path or by plain name,
            // and looks up RangeAddress as a name there. A matching workbook without the name does
            // not stop the scan. The first one that has the name returns its range, or null if
            // RefersToRange throws.
            using (var workbooks = _application.Workbooks)
            {
                foreach (Workbook wb in workbooks)
                {
                    using (wb)
                    {
                        if (wb.FullName == Uri.UnescapeDataString(addressData.FullPathName) ||
                            wb.Name == addressData.WorkbookName)
                        {
                            using (var names = wb.Names)
                            {
                                if (names.TryGetName(addressData.RangeAddress, out var name))
                                {
                                    using (name)
                                    {
                                        try
                                        {
                                            return name.RefersToRange;
                                        }
                                        catch
                                        {
                                            return null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when the target workbook can be used: either it is already open, or it is
        /// opened here after the user agreed. A path not starting with http that does not exist on
        /// disk fails with an error toast before any prompt.
        /// </summary>
        private bool EnsureExternalWbOpenInForeground(ExcelAddressData addressData, TraceUIPerformanceLoggingManager performanceLoggerManager = null)
        {
            if (IsWorkbookOpen(addressData))
            {
                return true;
            }

            if (!addressData.FullPathName.StartsWith("http") && !File.Exists(addressData.FullPathName))
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.SourceWorkBookNotFoundError, ToastNotificationType.Error);
                return false;
            }

            // A remembered no refuses silently, without a toast.
            if (_externalGotoSourcePreference == ExternalGotoSourceSticky.no)
            {
                return false;
            }

            if (_externalGotoSourcePreference == ExternalGotoSourceSticky.notPicked)
            {
                // The performance logger is paused around the modal prompt, so the wait on the
                // user stays outside the logged time.
                performanceLoggerManager?.PausePerformanceLogger();

                var tryOpenExternal = DoNotShowAgainPrompt.Show(ResourceStrings.Excel_Trace_OpenRemoteWorkbookPrompt, ResourceStrings.Excel_Trace_RememberMyChoice);

                performanceLoggerManager?.ResumePerformanceLogger();

                // ok opens this time only and keeps asking later. The remembered yes opens now and
                // stops asking. The remembered no refuses now and later. notChecked refuses this
                // time only.
                switch (tryOpenExternal)
                {
                    case DoNotShowAgainResult.ok:
                        break;

                    case DoNotShowAgainResult.dontShowAgainAnswerNo:
                        _externalGotoSourcePreference = ExternalGotoSourceSticky.no;
                        return false;

                    case DoNotShowAgainResult.notChecked:
                        return false;

                    case DoNotShowAgainResult.dontShowAgainAnswerYes:
                        _externalGotoSourcePreference = ExternalGotoSourceSticky.yes;
                        break;
                }
            }

            // Success means Open returned a workbook. The reference is disposed at once, since
            // SelectRemoteRange resolves the target again through the application.
            try
            {
                using (var workbooks = _application.Workbooks)
                using (var workbook = workbooks.Open(addressData.FullPathName))
                {
                    return (workbook != null);
                }
            }
            catch (Workbooks.WorkbookWithSameNameAlreadyOpenException)
            {
                // Another open workbook with the same file name blocks the open, and the user is
                // asked to close it.
                var errorMsg = string.Format(string.Format(ResourceStrings.CloseAnotherWorkBookToRefresh, addressData.FullPathName));
                ToastNotificationManager.Instance.Show(errorMsg, ToastNotificationType.Error);

                return false;
            }
        }

        /// <summary>
        /// Probes whether the target can be resolved in an open workbook. Any range found is only
        /// used for the test and is disposed in the finally block.
        /// </summary>
        public bool IsWorkbookOpen(ExcelAddressData addressData)
        {
            Range _ = null;
            try
            {
                return TryGetRangeFromOpenWorkbook(addressData, out _);
            }
            finally
            {
                _?.Dispose();
            }
        }

        /// <summary>
        /// With no stored answer, the dialog is shown. Yes continues and No stops, each stored only
        /// when the box is ticked, while any other result stops without storing. A stored false
        /// stops and a stored true continues, both without asking.
        /// </summary>
        private static bool PromptContinueTrace()
        {
            if (!CoreSettings.Instance.TraceBigRangeContinueAnyway.HasValue)
            {
                var alert = new BigRangeWarningConfirmationDialog(ResourceStrings.Trace_Alert_LargeRangeSelection_Title,
                        ResourceStrings.Trace_Alert_LargeRangeSelection,
                        ResourceStrings.Trace_Alert_DoNotAskAgain);

                var vm = alert.DataContext as BigRangeWarningViewModel;
                var result = alert.ShowOfficeDialog();

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    if (vm.CheckboxValue)
                    {
                        CoreSettings.Instance.TraceBigRangeContinueAnyway = true;
                    }

                    return true;
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    if (vm.CheckboxValue)
                    {
                        CoreSettings.Instance.TraceBigRangeContinueAnyway = false;
                    }

                    return false;
                }
                return false; //cancel
            }
            else if (!CoreSettings.Instance.TraceBigRangeContinueAnyway.Value)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Show on Excel.
        /// </summary>
        private void SelectRange(Range range, bool gotoRange, TraceUIPerformanceLoggingManager performanceLoggerManager = null)
        {
            // Unlike InternalSelectRange, this always switches calculation, events and screen
            // updating and always re-hides and reveals. It has no fast path and does not update
            // the cached local key.
            var originalCalcMode = _application.Calculation;
            var originalEventMode = _application.EnableEvents;
            var originalScreenUpdatingMode = _application.ScreenUpdating;

            //Restore previously hidden rows and columns
            try
            {
                _application.EnableEvents = false;
                _application.ScreenUpdating = false;
                _application.Calculation = ExcelCalculation.xlCalculationManual;

                // Earlier reveals are undone before this target is revealed, so outside edit mode
                // only the current target's sheet, rows and columns stay open.
                ReHideAll();
                EnsureTokenTargetVisibleOptimized(range, performanceLoggerManager);
            }
            catch (OperationCanceledException) //user cancelled the operation
            {
                // Returning here skips the selection, but the finally block still restores the
                // three settings.
                return;
            }
            finally
            {
                _application.EnableEvents = originalEventMode;
                _application.ScreenUpdating = originalScreenUpdatingMode;
                _application.Calculation = originalCalcMode;
            }

            if (gotoRange)
            {
                range.Select();

                using (var sheet = range.Worksheet)
                using (var targetWorkbook = sheet.Workbook)
                using (var app = targetWorkbook.Application)
                {
                    User32.ForceSetForegroundWindow(app.Handle);
                }
            }
            else
            {
                range.SelectWithoutGoTo(true);
            }

            TraceEventManager.PublishRangeSelectionChange(range, true);
        }

        #region show arrows

        /// <summary>
        /// ShowArrows removes again before drawing, so the second removal normally finds nothing
        /// stored and does nothing.
        /// </summary>
        public void RefreshTraceArrowsOnActiveCell()
        {
            RemoveAllArrows();
            ShowArrows();
        }

        /// <summary>
        /// Clears first, so the duplicate check in ShowArrowsOnce normally cannot block a redraw.
        /// With no active cell, null is passed on and nothing is drawn.
        /// </summary>
        public void ShowArrows()
        {
            RemoveAllArrows();

            Cell activeCell = null;
            _application.TryGetActiveCell(out activeCell);
            using (activeCell)
            {
                ShowArrowsOnce(activeCell, showForDifferentWorkbook: true);
            }
        }

        /// <summary>
        /// Draws for a range given as address text. If GetRange returns null, nothing is drawn.
        /// </summary>
        public void ShowArrows(string fullAddress)
        {
            Range singleRange = null;
            singleRange = _application.GetRange(fullAddress);
            using (singleRange)
            {
                ShowArrowsOnce(singleRange, showForDifferentWorkbook: true);
            }
        }

        /// <summary>
        /// Draws for rng only when canShowArrows agrees and its closed external address differs
        /// from the stored one, which it then replaces. With showForDifferentWorkbook false, ranges
        /// outside the home workbook are skipped. Screen updating is forced back on in the finally
        /// block, whatever its earlier value was.
        /// </summary>
        private void ShowArrowsOnce(Range rng, bool showForDifferentWorkbook)
        {
            try
            {
                _application.ScreenUpdating = false;
                if (rng != null)
                {
                    var address = rng.Address;
                    var addressAsString = address.ToStringAsClosedExternal(); // Closed, no brackets.
                    // Both callers pass true, and || short-circuits, so the home address is not
                    // read and arrows can be drawn before any trace.
                    if (showForDifferentWorkbook || address.WorkbookName == _homeAddressData.WorkbookName)
                    {
                        // don't show more if we haven't actually changed
                        if (canShowArrows(rng) && _arrowAddress != addressAsString)
                        {
                            ShowArrows(rng);
                            _arrowAddress = addressAsString;
                        }
                    }
                }
            }
            finally
            {
                _application.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Clears arrows only for the single stored address. If that address no longer resolves,
        /// the stored text is kept, and it is reset to null only after RemoveArrows returns.
        /// </summary>
        public void RemoveAllArrows()
        {
            if (_arrowAddress != null)
            {
                using (var range = _application.GetRange(_arrowAddress))
                {
                    if (range != null)
                    {
                        try
                        {
                            _application.ScreenUpdating = false;
                            RemoveArrows(range);
                            _arrowAddress = null;
                        }
                        finally
                        {
                            _application.ScreenUpdating = true;
                        }
                    }
                }
            }
        }

        #endregion show arrows

        #region protected methods

        /// <summary>
        /// With no sheet name, the first loop pass delegates to the named-range search and returns
        /// its result. Otherwise the first workbook whose path or name matches is searched for the
        /// sheet and range. That result is returned with range left for the caller to dispose, or
        /// false when no workbook matches.
        /// </summary>
        private bool TryGetRangeFromOpenWorkbook(ExcelAddressData excelAddressData, out Range range)
        {
            range = null;

            // Check if the source workbook is open already
            using (var workbooks = _application.Workbooks)
            {
                foreach (Workbook workbook in workbooks)
                {
                    using (workbook)
                    {
                        var sheetQuery = excelAddressData.WorksheetName;
                        if (string.IsNullOrEmpty(sheetQuery))
                        {
                            range = TryGetNamedRangeFromExternalWorkbook(excelAddressData);
                            return range != null;
                        }

                        if (sheetQuery.Contains("''"))
                        {
                            sheetQuery = sheetQuery.Replace("''", "'");
                        }

                        // This if has no braces, so it governs only the using statement below.
                        // Non-matching workbooks skip it and the loop moves on.
                        if (workbook.FullName == Uri.UnescapeDataString(excelAddressData.FullPathName) ||
                            workbook.Name == excelAddressData.WorkbookName)


                        using (var sheet = workbook.GetWorksheetByName(sheetQuery))
                        {
                            return sheet.TryGetRange(excelAddressData.RangeAddress, out range);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a RangeContext for a parsed address. A missing sheet name gives an empty context.
        /// For another workbook, an open copy is used when found, otherwise the file is read
        /// through a background Excel. For the home workbook the flags are always false and true,
        /// with the range or null.
        /// </summary>
        protected RangeContext GetRange(ExcelAddressData excelAddressData)
        {
            if (string.IsNullOrEmpty(excelAddressData.WorksheetName))
            {
                return new RangeContext(null, false, false, null);
            }

            RangeContext rangeContext = null;
            Range range = null;

            if (_homeAddressData.IsDifferentWorkbook(excelAddressData))
            {
                TryGetRangeFromOpenWorkbook(excelAddressData, out range);

                if (range != null)
                {
                    // Check byauto
                    IAutomationContext context = null;
                    // Set only when an active automation context exists, has an automator, and
                    // that automator reports this file as automated. It becomes the negated third
                    // argument.
                    var isByAuto = AutomationContextProvider.Instance.TryGetActive(out context)
                     && context.Automator != null
                     && context.Automator.IsFileAutomated(excelAddressData.FullPathName);

                    rangeContext = new RangeContext(range, true, !isByAuto, null);
                }
                else
                {
                    rangeContext = GetRangeFromClosedExternalSource(excelAddressData);
                }
            }
            else
            {
                TryGetRangeFromOpenWorkbook(excelAddressData, out range);

                if (range != null)
                {
                    rangeContext = new RangeContext(range, false, true, null);
                }
                else
                {
                    rangeContext = new RangeContext(null, false, true, null);
                }
            }

            // updated range info with actual opened Excel
            if (rangeContext != null && rangeContext.Range != null && !excelAddressData.IsComplete())
            {
                // When IsComplete reports false, the path, workbook name and sheet name are filled
                // in from the workbook that actually supplied the range. This changes the caller's
                // address object.
                using (var sheet = rangeContext.Range.Worksheet)
                using (var workbook = sheet.Workbook)
                {
                    excelAddressData.PathName = workbook.Path;
                    excelAddressData.WorkbookName = workbook.Name;
                    excelAddressData.WorksheetName = sheet.Name;
                }
            }

            return rangeContext;
        }

        /// <summary>
        /// Open a background Excel and get the range of the given ExcelAddressData.
        /// </summary>
        private RangeContext GetRangeFromClosedExternalSource(ExcelAddressData excelAddressData)
        {
            // BuildCache is paired with ReleaseCache in the outer finally, so the cache is
            // released on every return path, including the error ones.
            OpenExcelApplicationCache.Instance.BuildCache();
            try
            {
                IAutomationContext context = null;
                // The background automator is made active first. That context is then read back
                // and attached to every RangeContext returned from the inner block.
                AutomationContextManager.SetActiveFor(typeof(BackGroundExcelComAutomator));
                AutomationContextProvider.Instance.TryGetActive(out context);
                try
                {
                    // URLs are detected by a case-insensitive http prefix, while
                    // EnsureExternalWbOpenInForeground uses a case-sensitive check.
                    var isUrl = excelAddressData.FullPathName.StartsWith("http", StringComparison.OrdinalIgnoreCase);
                    var newlyOpened = false;
                    // newlyOpened reports whether this call opened the file, and it becomes the
                    // third RangeContext argument.
                    var wb = BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(excelAddressData.FullPathName, out newlyOpened, isUrl);
                    var sheetName = excelAddressData.WorksheetName;
                    if (!string.IsNullOrEmpty(sheetName) && sheetName.Contains("''"))
                    {
                        sheetName = sheetName.Replace("''", "'");
                    }

                    using (var sheet = wb.GetWorksheetByName(sheetName))
                    {
                        // The range belongs to the background instance's worksheet. Only the sheet
                        // reference is disposed here, and the range goes to the caller inside the
                        // context.
                        return new RangeContext(sheet.GetRange(excelAddressData.RangeAddress), true, newlyOpened, context);
                    }
                }
                catch (FileNotFoundException)
                {
                    var errorMsg = string.Format(ResourceStrings.FileNotFound, excelAddressData.FullPathName);
                    ToastNotificationManager.Instance.Show(errorMsg, ToastNotificationType.Error);

                    return new RangeContext(null, true, false, context);
                }
                catch (Workbooks.WorkbookWithSameNameAlreadyOpenException)
                {
                    var errorMsg = string.Format(ResourceStrings.CloseAnotherWorkBookToRefresh, excelAddressData.FullPathName);
                    ToastNotificationManager.Instance.Show(errorMsg, ToastNotificationType.Error);

                    return new RangeContext(null, true, false, context);
                }
                catch (COMException comEx) when (comEx.ErrorCode == unchecked((int)0x800A03EC) &&
                                                 !string.IsNullOrEmpty(comEx.Message) &&
                                                 comEx.Message.Contains("cannot access the file "))
                {
                    // This is a locked file exception, handle it accordingly
                    var errorMsg = string.Format(ResourceStrings.FileNotFound, excelAddressData.FullPathName);
                    // This COM error code, together with a message saying the file cannot be
                    // accessed, is reported with the file-not-found text rather than logged.
                    ToastNotificationManager.Instance.Show(errorMsg, ToastNotificationType.Error);

                    return new RangeContext(null, true, false, context);
                }
                catch (COMException comEx)
                {
                    // Other COM errors are logged without a toast, and an empty context still
                    // carries the automation context.
                    Logger.Default.Error(comEx);
                    return new RangeContext(null, true, false, context);
                }
            }
            catch (Exception)
            {
                // Any other failure, including one while activating the context, returns an empty
                // context with no automation context attached.
                return new RangeContext(null, true, false, null);
            }
            finally
            {
                OpenExcelApplicationCache.Instance.ReleaseCache();
            }
        }

        #endregion protected methods

        #region Static methods
        /// <summary>
        /// Builds a placeholder BasicCell for an address that could not be read. It parses
        /// displayAddress for its parts and passes start and originalStr through. Blank or
        /// whitespace text gives null.
        /// </summary>
        protected static IExpression GetTraceModelFromUnavailableRange(string displayAddress, int start, string originalStr)
        {
            IExpression sourceModel = null;

            if (!string.IsNullOrWhiteSpace(displayAddress))
            {
                var FakExcelAddressData = ExcelAddressParser.Parse(displayAddress);
                sourceModel = new BasicCell(displayAddress, FakExcelAddressData, start, originalStr);
            }

            return sourceModel;
        }

        #endregion Static methods
        /// <summary>
        /// Returns the range part of the address where the entire column of lookupRange.Columns at
        /// index 0 crosses lookupRange, which is that column's cells within the lookup range. Every
        /// intermediate object is disposed.
        /// </summary>
        public string FindLookupColumn(Range lookupRange)
        {
            using (var columns = lookupRange.Columns)
            using (var firstColumn = columns[0])
            using (var entireColumn = firstColumn.EntireColumn)
            using (var lookupColumnRange = Range.Intersect(entireColumn, lookupRange))
                return lookupColumnRange.Address.RangePart;
        }

    }
}
