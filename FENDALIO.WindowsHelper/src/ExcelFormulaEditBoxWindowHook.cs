using System;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using FENDALIO.Utilities.Enums;

namespace FENDALIO.WindowsHelper
{
    /// <summary>
    /// Provides acces and interop for the Excel edit box window handle that is dynamically created and remains active
    /// for the duration of when a user is actually editing a cell's contents
    /// </summary>
    public sealed class ExcelFormulaEditBoxWindowHook : ExcelEditModeSubclassedWindow
    {
        #region Construction & Initialization ///////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xlApplicationHwnd"><see langword="IntPtr"/> representing the Handle of the
        /// <see langword="Excel"/> application window that contains the edit box for which to submclass</param>
        public ExcelFormulaEditBoxWindowHook(IntPtr xlApplicationHwnd)
            : base(xlApplicationHwnd)
        {
        }
        #endregion Construction & Initialization ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Gets the <see langword="IntPtr"/> representing the Handle of the edit box window
        /// </summary>
        /// <returns></returns>
        protected override IntPtr FindWindowHandle()
        {
            // Looks up the first child window of class "EXCEL<" directly under the Excel
            // application window, and accepts any caption. The lookup returns a zero handle when
            // no cell is being edited.
            return User32.FindWindowEx(ExcelApplicationHwnd, IntPtr.Zero, "EXCEL<", String.Empty);
        }
    }
}
