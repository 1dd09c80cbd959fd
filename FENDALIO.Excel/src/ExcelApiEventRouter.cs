/*
 * Turns workbook, sheet and selection events from the wrapped Excel application into API events
 * published on the "excel/selection" channel. Initialize subscribes four handlers once. Dispose
 * removes them and drops the application reference, so Initialize must not be called after
 * Dispose. Activation and open events only refresh the copy-validity event, while stable selection
 * changes also publish a selected or deselected range. The only state kept between events is
 * whether a range was last reported as selected, which stops deselection from being published
 * again and again.
 */
using System;
using System.Diagnostics;

using FENDALIO.Events;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;

using Worksheet = FENDALIO.ExcelWrappers.Worksheet;

namespace FENDALIO.Excel
{
    public class ExcelApiEventRouter : IDisposable
    {
        private const string ExcelSelectionClipboardName = "excel/selection";
        private const string RangeSelectionEventId = "rangeSelected";
        private const string RangeDeselectedEventId = "rangeDeselected";
        private const string CopySelectionChangedEventId = "copySelectionChanged";
        private const string SheetChangeEventId = "sheetChanged";

        #region Private Fields
        private bool _initialized;
        private Application _application;
        /// <summary>
        /// Set when a non-null target has been published, so that a later null target publishes
        /// exactly one deselection.
        /// </summary>
        private bool _rangeSelected;
        #endregion

        public ExcelApiEventRouter(Application application)
        {
            _application = application;
        }

        ~ExcelApiEventRouter()
        {
            Dispose(false);
        }

        public void Initialize()
        {
            // This guard makes repeated calls harmless; without it each handler would be attached
            // again and fire twice per event.
            if (_initialized)
            {
                return;
            }

            _application.SheetActivateEvent += OnSheetActivate;
            _application.WorkbookActivateEvent += OnWorkbookActivate;
            _application.WorkbookOpenEvent += OnWorkbookOpen;
            _application.StableSelectionChangeEvent += OnStableSelectionChange;
            _initialized = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Handlers are detached only if Initialize attached them, and the order is the reverse
            // of subscription; the application reference is cleared either way.
            if (_initialized)
            {
                _application.StableSelectionChangeEvent -= OnStableSelectionChange;
                _application.WorkbookOpenEvent -= OnWorkbookOpen;
                _application.WorkbookActivateEvent -= OnWorkbookActivate;
                _application.SheetActivateEvent -= OnSheetActivate;
                _initialized = false;
            }

            _application = null;
        }

        #region Event Handlers
        private void OnSheetActivate(object worksheet)
        {
            // Activation of anything that is not an interop worksheet is reported as an invalid
            // copy selection, because no workbook is passed.
            if (worksheet is Microsoft.Office.Interop.Excel.Worksheet)
            {
                // Both wrappers are disposed as soon as the copy-validity event has been
                // published.
                using (Worksheet wrappedWorksheet = Worksheet.CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)worksheet))
                {
                    using (Workbook wb = wrappedWorksheet.Workbook)
                    {
                        PublishCopySelectionChanged(wb);
                    }
                }
            }
            else
            {
                PublishCopySelectionChanged();
            }
        }

        private void OnStableSelectionChange(Worksheet worksheet, Range target)
        {
            Trace.WriteLine("=============  ExcelApiEventRouter.OnStableSelectionChange Called.");

            OnSelectionChangeHelper(worksheet, target);
        }

        private void OnWorkbookOpen(Workbook workbook)
        {
            PublishCopySelectionChanged(workbook);
        }

        private void OnWorkbookActivate(Workbook workbook)
        {
            PublishCopySelectionChanged(workbook);
        }

        private void OnSelectionChangeHelper(Worksheet worksheet, Range target)
        {
            // Example: selecting A1:B3 publishes rangeSelected and then copySelectionChanged. A
            // following null target publishes rangeDeselected once, and further null targets
            // publish nothing because _rangeSelected is already false.
            if (target != null)
            {
                using (Workbook wb = worksheet.Workbook)
                {
                    _rangeSelected = true;
                    PublishSelectedRange(target);
                    PublishCopySelectionChanged(wb);
                }
            }
            else if (_rangeSelected)
            {
                _rangeSelected = false;
                PublishDeselectedRange();
                PublishCopySelectionChanged();
            }
        }
        #endregion

        /// <summary>
        /// To help determine if Copy functionality should be enabled.
        /// </summary>
        private static void PublishCopySelectionChanged(Workbook workbook = null)
        {
            try
            {
                // A null workbook short-circuits to false without asking ExcelLinkManager.
                bool valid = workbook != null &&
                             ExcelLinkManager.IsSelectionValidForCopy(workbook);

                // publish api event
                ApiEventPublisher.Instance.PublishApiEvent(
                    ExcelApiEventRouter.ExcelSelectionClipboardName,
                    ExcelApiEventRouter.CopySelectionChangedEventId,
                    false,
                    new ApiEventArg("isValid", valid));
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so no copySelectionChanged event is sent for
                // that call.
                Logger.Default.Error($"Error determining IsSelectionValidForCopy: {ex}");
            }
        }

        private static void PublishSelectedRange(Range target)
        {
            try
            {
                using (Range rowRange = target.Rows)
                {
                    using (Range columnRange = target.Columns)
                    {
                        // Example: a target of A1:B3 publishes rowCount 3 and columnCount 2, both
                        // read through CountLarge on the Rows and Columns ranges.
                        ApiEventPublisher.Instance.PublishApiEvent(
                            ExcelApiEventRouter.ExcelSelectionClipboardName,
                            ExcelApiEventRouter.RangeSelectionEventId,
                            false,
                            new ApiEventArg("address", target.Address.ToString()),
                            new ApiEventArg("rowCount", rowRange.CountLarge),
                            new ApiEventArg("columnCount", columnRange.CountLarge));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here is treated as the range having gone away before it could be
                // read, so it is only traced at information level.
                string methodName = "PublishSelectedRange";
                string exceptionText = "Exception in " + methodName + ": " + ex.Message;
                TraceLogger.Instance.Get(TraceCategory.BridgeManager)
                    .TraceInformation("Catch expected - range no longer exists. " + exceptionText);
            }
        }

        private static void PublishDeselectedRange()
        {
            // Unlike the other publishers this call has no catch, so an exception reaches the
            // selection-change handler.
            ApiEventPublisher.Instance.PublishApiEvent(
                ExcelApiEventRouter.ExcelSelectionClipboardName,
                ExcelApiEventRouter.RangeDeselectedEventId,
                false);
        }
    }
}
