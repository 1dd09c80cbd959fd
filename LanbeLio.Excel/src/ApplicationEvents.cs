using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using XL = Microsoft.Office.Interop.Excel;

namespace LanbeLio.Excel
{
    /// <summary>
    /// Excel's selection and window events, handed on with the wrappers of their sheet, range,
    /// workbook and window. The wrappers are disposed when the handlers return.
    /// </summary>
    public class ApplicationEvents : IDisposable
    {
        public delegate void SheetSelectionChangeDelegate(Worksheet sheet, Range target);

        public delegate void WindowActivateDelegate(Workbook workbook, Window window);

        public delegate void WindowActivateNativeDelegate(Application application, Window window);

        private readonly Application _application;
        private readonly XL.Application _excel;

        public ApplicationEvents(Application application)
        {
            _application = application;
            // Handlers attach to the raw Excel application; Dispose must detach them from this
            // same object.
            _excel = application.GetUnsafeApplication();
            _excel.SheetSelectionChange += OnSheetSelectionChange;
            _excel.WindowActivate += OnWindowActivate;
            _excel.WindowDeactivate += OnWindowDeactivate;
        }

        public event SheetSelectionChangeDelegate SheetSelectionChangeEvent;

        public event WindowActivateDelegate WindowActivateEvent;

        public event WindowActivateDelegate WindowDeactivateEvent;

        /// <summary>
        /// Raised by a native window hook on activations that Excel reports to no add-in
        /// (switching windows with the keyboard).
        /// </summary>
        public event WindowActivateNativeDelegate WindowActivateNativeEvent;

        private void OnSheetSelectionChange(object sh, XL.Range target)
        {
            // Copies the delegate so that an unsubscribe between the check and the call cannot
            // leave it null.
            var handler = SheetSelectionChangeEvent;
            if (handler == null)
                return;
            try
            {
                // sh is cast with as, so a sheet that is not a worksheet reaches CreateWrapper as
                // null. Both wrappers are disposed when the handler returns, so handlers must not
                // keep them.
                using (var sheet = Worksheet.CreateWrapper(sh as XL.Worksheet))
                using (var range = Range.CreateWrapper(target))
                    handler(sheet, range);
            }
            catch (Exception ex)
            {
                // Logged and not rethrown, so a failing handler does not propagate into Excel's
                // event call.
                Logger.Default.Error(ex);
            }
        }

        private void OnWindowActivate(XL.Workbook wb, XL.Window wn)
        {
            Raise(WindowActivateEvent, wb, wn);
        }

        private void OnWindowDeactivate(XL.Workbook wb, XL.Window wn)
        {
            Raise(WindowDeactivateEvent, wb, wn);
        }

        /// <summary>
        /// Takes the handler by value, which acts as a snapshot of the event.
        /// </summary>
        private static void Raise(WindowActivateDelegate handler, XL.Workbook wb, XL.Window wn)
        {
            if (handler == null)
                return;
            try
            {
                using (var workbook = Workbook.CreateWrapper(wb))
                using (var window = Window.CreateWrapper(wn))
                    handler(workbook, window);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
        }

        /// <summary>
        /// Only detaches the handlers.
        /// </summary>
        public void Dispose()
        {
            _excel.SheetSelectionChange -= OnSheetSelectionChange;
            _excel.WindowActivate -= OnWindowActivate;
            _excel.WindowDeactivate -= OnWindowDeactivate;
        }
    }
}
