/*
 * Checks whether Office applications are in a state that allows automation, and reports each
 * blocking condition by throwing a subclass of OfficeReadinessException. One path enumerates
 * top-level windows whose class is in the currently selected set. It rejects disabled windows and
 * searches the children of Excel main windows for class names that mark print preview, the
 * file-menu window, or cell editing. The other path walks the COM running object table, binds to
 * each registered Excel workbook file, and asks its application about protected view and edit
 * mode. All state is static: a Test*WindowsEnabled method must choose _activeWindowClasses before
 * the enumeration, and the callbacks share _windowName and the public flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using FENDALIO.Utilities;

namespace FENDALIO.WindowsHelper
{
    /// <summary>
    /// Common base for every readiness failure in this file, so callers can catch all of them with
    /// one handler. Each subclass fixes its message from a localized resource string.
    /// </summary>
    public class OfficeReadinessException : Exception
    {
        public OfficeReadinessException(string message)
            : base(message)
        {
        }
    }
    public class ExcelInEditModeException : OfficeReadinessException
    {
        /// <summary>
        /// Property string ResourceStrings.Office_Readiness_Error_Edit_Mode
        /// </summary>		
        public ExcelInEditModeException(string windowName)
            : base(MITEZA.Localization.ResourceStrings.Office_Readiness_Error_Edit_Mode)
        {
        }
    }

    public class ExcelGroupedSheetsException : OfficeReadinessException
    {
        /// <summary>
        /// Property string ResourceStrings.Office_Readiness_Error_Grouped_Sheets
        /// </summary>		
        public ExcelGroupedSheetsException(string windowName)
            : base(MITEZA.Localization.ResourceStrings.Office_Readiness_Error_Grouped_Sheets)
        {
        }
    }

    public class ExcelInProtectedViewModeException : OfficeReadinessException
    {
        public ExcelInProtectedViewModeException(string windowName)
            : base(MITEZA.Localization.ResourceStrings.Office_Readiness_Error_Protected_View)
        {
        }
    }

    public class PrintPreviewModeException : OfficeReadinessException
    {
        /// <summary>
        /// Property string ResourceStrings.Office_Readiness_Print_Preview_Mode
        /// </summary>		
        public PrintPreviewModeException(string windowName)
            : base(MITEZA.Localization.ResourceStrings.Office_Readiness_Print_Preview_Mode)
        {
        }
    }

    public class ExcelFileMenuWindowException : OfficeReadinessException
    {
        /// <summary>
        /// Property string ResourceStrings.Office_Readiness_Excel_File_Menu_Window
        /// </summary>		
        public ExcelFileMenuWindowException(string windowName)
            : base(MITEZA.Localization.ResourceStrings.Office_Readiness_Excel_File_Menu_Window)
        {
        }
    }

    public class OfficeWindowDisabledException : OfficeReadinessException
    {
        /// <summary>
        /// Property string ResourceStrings.Office_Readiness_Dialog_Box
        /// </summary>		
        public OfficeWindowDisabledException(string windowName)
            : base(MITEZA.Localization.ResourceStrings.Office_Readiness_Dialog_Box)
        {
        }

    }

    /// <summary>
    /// This class contains a set of static methods that implement tests for a 
    /// variety of dialog boxes and transient modes that may be active in an 
    /// Office application.
    /// </summary>
    public class OfficeReadinessTests
    {
        #region Win32 DLL Imports

        /// <summary>
        /// Raw user32 imports. The two that fill a StringBuilder are wrapped by the public
        /// GetWindowText and GetClassName overloads at the end of the class.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumWindows(
            WindowEnumProc func, int lParam);
        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hwnd,
           WindowEnumProc func, int lParam);
        [DllImport("user32.dll")]
        private static extern int GetClassName(
            IntPtr hwnd, System.Text.StringBuilder buffer, int bufferLen);
        [DllImport("user32.dll")]
        private static extern bool IsWindowEnabled(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hwnd);
        [DllImport("user32.dll")]
        private static extern int GetWindowText(
            IntPtr hwnd, StringBuilder buffer, int bufferLen);
        #endregion

        #region Callback delegates

        /// <summary>
        /// Callback shape for EnumWindows and EnumChildWindows. Returning true continues the
        /// enumeration and false stops it.
        /// </summary>
        public delegate bool WindowEnumProc(IntPtr hwnd, IntPtr lParam);
        #endregion

        /// <summary>
        /// Reset to true at the start of each TestExcelAutomationPossible call. It is set to false
        /// only when a workbook's application is found in edit mode; protected view leaves it true.
        /// </summary>
        public static bool ExcelAutomationPossible = true;
        /// <summary>
        /// Set to true by the child-window scan just before it throws. Nothing in this class sets
        /// this flag or ExcelPrintPreview back to false.
        /// </summary>
        public static bool Excel2010FileMenu = false;
        public static bool ExcelPrintPreview = false;
        /// <summary>
        /// Class-name sets for the window tests. The enumeration callbacks look up only the keys.
        /// </summary>
        private static Dictionary<string, string> _officeWindowClasses
          = new Dictionary<string, string>() { 
            { "XLMAIN", "Excel" }, 
            { "OpusApp", "Word" }, 
            { "PPTFrameClass", "PowerPoint" }, 
            { "PP12FrameClass", "PowerPoint" },
            { "PP9FrameClass", "PowerPoint" }
         };
        private static Dictionary<string, string> _excelWindowClasses
          = new Dictionary<string, string>() { 
            { "XLMAIN", "Excel" }
         };
        private static Dictionary<string, string> _wordWindowClasses
          = new Dictionary<string, string>() { 
            { "OpusApp", "Word" }
         };
        private static Dictionary<string, string> _powerPointWindowClasses
          = new Dictionary<string, string>() { 
            { "PPTFrameClass", "PowerPoint" }, 
            { "PP12FrameClass", "PowerPoint" },
            { "PP11FrameClass", "PowerPoint" },
         };
        /// <summary>
        /// Compared case-insensitively with each moniker's extension, so "Book1.XLSX" qualifies
        /// while a name with no extension does not.
        /// </summary>
        private static List<string> _excelFileExtensions
          = new List<string>() {
            ".xlsx", ".xlsm", ".xls"
         };
        /// <summary>
        /// The set read by OnEnumerateTopLevelWindow. It is null until a Test*WindowsEnabled method
        /// assigns one, so that public callback needs one of them to have run first.
        /// </summary>
        private static Dictionary<string, string> _activeWindowClasses
            = null;

        /// <summary>
        /// Set to the title of the matching top-level window and passed to the exceptions thrown
        /// while that window's children are scanned.
        /// </summary>
        private static string _windowName = "";
        private static string _className = "";
        /// <summary>
        /// Lowest major version at which protected view windows are checked. For example,
        /// app.Version "16.0" gives 16, which is at least 14, so the check runs.
        /// </summary>
        private const int APP_VERSION = 14;


        /// <summary>
        /// The window scan runs first; if it throws, the running-object-table scan is skipped.
        /// </summary>
        public static void RunAllReadinessTests()
        {
            TestOfficeWindowsEnabled();
            TestExcelAutomationPossible();
        }

        public static void TestExcelAutomationPossible()
        {
            IRunningObjectTable prot;
            IBindCtx ctx = null;
            try
            {
                ExcelAutomationPossible = true;
                // A nonzero HRESULT means no table was obtained, and the method returns without
                // checking any workbook.
                int hr = Ole32.GetRunningObjectTable(out prot);

                // Only monikers whose class id equals this value are considered, and their display
                // names are treated as file paths.
                Guid classID = new Guid("00000303-0000-0000-c000-000000000046");

                //  Look for running Excel processes
                if (hr == 0)
                {
                    IntPtr pFetched = IntPtr.Zero;
                    // One-element buffer: Next(1, ...) returns 0 while it fetched a moniker, so
                    // the loop ends at the first nonzero result. pFetched is null, so no fetched
                    // count is written back.
                    IMoniker[] monikers = new IMoniker[1];

                    // Enumerate all running server moniker
                    prot.EnumRunning(out IEnumMoniker enumMoniker); // enumerate all registered moniker
                    enumMoniker.Reset();
                    while (enumMoniker.Next(1, monikers, pFetched) == 0)
                    {
                        try
                        {
                            string fileName;
                            Guid nClassID;
                            monikers[0].GetClassID(out nClassID);
                            if (nClassID == classID)
                            {
                                Ole32.CreateBindCtx(0, out ctx);
                                // Retrieve the actual file name as reported within the current moniker
                                monikers[0].GetDisplayName(ctx, null, out fileName);
                                // GetExtension keeps the dot, e.g. ".xlsm" for "Book.xlsm", which
                                // matches the form of the list entries.
                                string extension = Path.GetExtension(fileName);
                                if (_excelFileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                                {
                                    Excel.Workbook mk = null;
                                    Excel.Application app = null;
                                    try
                                    {
                                        // Bind to the current moniker
                                        mk = (Excel.Workbook)Marshal.BindToMoniker(fileName);
                                        // Binding to the display name yields the workbook open in
                                        // that running instance, and its Application is what both
                                        // mode tests query.
                                        app = mk.Application;
                                        // Protected view is tested first and throws without
                                        // clearing ExcelAutomationPossible. The finally block
                                        // still releases both COM references as the exception
                                        // leaves.
                                        if (isExcelProtectedViewMode(app))
                                            throw new ExcelInProtectedViewModeException(app.Caption);
                                        if (IsExcelEditMode(app))
                                        {
                                            ExcelAutomationPossible = false;
                                            throw new ExcelInEditModeException(app.Caption);
                                        }
                                    }
                                    finally
                                    {
                                        //  Cleanup
                                        if (mk != null)
                                        {
                                            // Releases each runtime-callable wrapper so this
                                            // method keeps no COM reference to the workbook or the
                                            // application.
                                            Marshal.ReleaseComObject(mk);
                                            mk = null;
                                        }
                                        if (app != null)
                                        {
                                            Marshal.ReleaseComObject(app);
                                            app = null;
                                        }
                                    }
                                }
                            }
                        }
                        catch (NotImplementedException)
                        {
                        }
                    }
                }
            }
            catch (InvalidCastException ice)
            {
                // An InvalidCastException ends the whole scan, not just the current moniker, and
                // is only logged. A NotImplementedException from one moniker only skips that
                // moniker.
                Logger.Default.Error(ice);
                /*
                ** this usually means an object was disposed while trying to 
                ** use it; we can ignore this since calling this method means
                ** that we're trying to detect the opposite state anyway
                */
            }
        }

        /// <summary>
        /// Detects cell editing by setting Interactive off and then on again; any exception from
        /// either assignment is taken as edit mode. When Interactive is already false the toggle is
        /// skipped and false is returned.
        /// </summary>
        public static bool IsExcelEditMode(Excel.Application app)
        {
            bool result = false;

            if (app.Interactive)
            {
                try
                {
                    app.Interactive = false;
                    app.Interactive = true;
                }
                catch
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// True only when the major version is at least APP_VERSION and the application reports one
        /// or more protected view windows. Lower versions always yield false.
        /// </summary>
        public static bool isExcelProtectedViewMode(Excel.Application app)
        {
            bool result = false;

            if (Version(app) >= APP_VERSION)
            {
                if (HasProtectedViewWindows(app))
                {
                    result = true;
                }
            }

            return result;
        }

        private static bool HasProtectedViewWindows(Excel.Application app)
        {
            // The null check runs before Count is read, and an empty collection yields false.
            return app.ProtectedViewWindows != null && app.ProtectedViewWindows.Count > 0;
        }

        public static int Version(Excel.Application app)
        {
            // Takes the text before the first dot, so "15.0" gives 15. If that part is not an
            // integer, int.Parse throws FormatException.
            return int.Parse(app.Version.Split('.')[0]);
        }

        /// <summary>
        /// Each Test*WindowsEnabled method only selects the class set; the shared enumeration does
        /// the checking.
        /// </summary>
        public static void TestOfficeWindowsEnabled()
        {
            _activeWindowClasses = _officeWindowClasses;
            TestTopLevelWindows();
        }

        public static void TestExcelWindowsEnabled()
        {
            _activeWindowClasses = _excelWindowClasses;
            TestTopLevelWindows();
        }

        public static void TestWordWindowsEnabled()
        {
            _activeWindowClasses = _wordWindowClasses;
            TestTopLevelWindows();
        }

        public static void TestPowerPointWindowsEnabled()
        {
            _activeWindowClasses = _powerPointWindowClasses;
            TestTopLevelWindows();
        }

        private static void TestTopLevelWindows()
        {
            // Clears the shared name fields, so a scan that matches no window leaves them empty.
            _windowName = "";
            _className = "";
            // Each top-level window is passed to OnEnumerateTopLevelWindow, which reports a
            // failure only by throwing.
            EnumWindows(new WindowEnumProc(OnEnumerateTopLevelWindow), 0);
        }

        public static bool OnEnumerateTopLevelWindow(IntPtr hwnd, IntPtr lParam)
        {
            _className = GetClassName(hwnd);
            // Windows of other classes are skipped. A matching window records its title before any
            // check, so the exceptions can carry it.
            if (_activeWindowClasses.ContainsKey(_className))
            {
                _windowName = GetWindowText(hwnd);
                // A disabled main window raises OfficeWindowDisabledException before any child
                // scan.
                if (!IsWindowEnabled(hwnd))
                    throw new OfficeWindowDisabledException(_windowName);
                // Only Excel main windows get the child scan for preview, file-menu and edit-mode
                // windows.
                if (_className == "XLMAIN")
                {
                    WindowEnumProc childCallback = new WindowEnumProc(
                        OnEnumerateExcelMainChildWindows);
                    EnumChildWindows(hwnd, childCallback, 0);
                }
            }
            // Returning true keeps the enumeration going, so every matching window is checked
            // until one throws.
            return true;
        }

        /// <summary>
        /// Matches children of an Excel main window by class name. EXCELB raises the print-preview
        /// exception, FullpageUIHost raises the file-menu exception, and XLDESK is searched further
        /// for edit-mode windows. Each flag is set before its exception is thrown.
        /// </summary>
        public static bool OnEnumerateExcelMainChildWindows(IntPtr hwnd, IntPtr lParam)
        {
            string className = GetClassName(hwnd);
            if (className == "EXCELB")
            {
                ExcelPrintPreview = true;
                throw new PrintPreviewModeException(_windowName);
            }
            else if (className == "FullpageUIHost")
            {
                Excel2010FileMenu = true;
                throw new ExcelFileMenuWindowException(_windowName);
            }
            else if (className == "XLDESK")
            {
                WindowEnumProc childCallback = new WindowEnumProc(
                    OnEnumerateExcelDesktopChildWindows);
                EnumChildWindows(hwnd, childCallback, 0);
            }
            return true;
        }

        /// <summary>
        /// Within XLDESK, a child of class EXCELG or EXCELF raises ExcelInEditModeException, and
        /// children of other classes are ignored.
        /// </summary>
        public static bool OnEnumerateExcelDesktopChildWindows(IntPtr hwnd, IntPtr lParam)
        {
            string className = GetClassName(hwnd);
            if (className == "EXCELG"
                 || className == "EXCELF")
            {
                throw new ExcelInEditModeException(_windowName);
            }
            return true;
        }

        public static string GetWindowText(IntPtr hwnd)
        {
            // The reported length excludes the terminating null, so one is added to leave room for
            // it; a 5-character title gets a buffer of 6.
            int size = GetWindowTextLength(hwnd) + 1;
            StringBuilder sb = new StringBuilder(size);
            GetWindowText(hwnd, sb, size);
            return sb.ToString();
        }

        public static string GetClassName(IntPtr hwnd)
        {
            // Fixed 256-character buffer, and the call writes at most that many characters, null
            // included.
            StringBuilder buf = new StringBuilder(256);
            GetClassName(hwnd, buf, 256);
            return buf.ToString();
        }
    }
}
