namespace FENDALIO.WindowsHelper
{
    using System;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;

    /// <summary>
    /// Represents an Excel window responsible for indicating (via winproc) that the *cell editing* window is entering or leaving
    ///   edit
    ///   mode.
    /// </summary>
    public sealed class ExcelCellEditControlWindowHook : ExcelEditModeSubclassedWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCellEditControlWindowHook"/> class.
        /// Creates a new Sublcassing Window using a backing window that is responsible for knowing
        ///   when it has entered or exiited edit mode.
        /// </summary>
        /// <param name="xlApplicationHwnd">Handle of the window representing the excel application.</param>
        public ExcelCellEditControlWindowHook(IntPtr xlApplicationHwnd)
            : base(xlApplicationHwnd)
        {
        }

        /// <summary>
        /// Finds the window to subclass; returns <see cref="IntPtr.Zero"/> when it is not found.
        /// </summary>
        /// <returns>Handle of the window to subclass.</returns>
        protected override IntPtr FindWindowHandle()
        {
            // find the XLDESK window excel child window
            IntPtr parent = User32.FindWindowEx(this.ExcelApplicationHwnd, IntPtr.Zero, "XLDESK", string.Empty);

            // Zero is returned when either level is missing, which makes InitObservation throw.
            IntPtr testExcelWindow = IntPtr.Zero;

            // If the parent was found then look for the Excelwindow
            if (parent != IntPtr.Zero)
            {
                // then find the "EXCEL6" window which has the magic  messages
                testExcelWindow = User32.FindWindowEx(parent, IntPtr.Zero, "EXCEL6", string.Empty);
            }

            return testExcelWindow;
        }
    }
}
