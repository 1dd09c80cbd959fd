/*
 * Checks that Office is in a state where automation can run, and throws an
 * OfficeReadinessException subclass with a localized, window-specific message when it is not.
 * There are two separate checks. The window check walks every top-level window whose class is in
 * the chosen table, failing on a disabled window and, under the Excel main window, on print
 * preview, the file menu or a page layout header editor. The automation check walks the running
 * object table, binds each open Excel workbook and fails on protected view or cell edit mode. The
 * window callbacks share state through static fields, so the class table must be chosen before
 * enumeration starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using FENDALIO.PlatformInvoke;

using ExcelCustom = Microsoft.Office.Interop.Excel;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using MITEZA.Localization;

namespace FENDALIO.OfficeAutomation
{
    /// <summary>
    /// Base type of every readiness failure here; OfficeAutomationAction shows its message as a
    /// toast.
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
        public ExcelInEditModeException()
            : base(ResourceStrings.Excel_Readiness_Exception_Edit_Mode)
        {
        }
    }

    public class ExcelGroupedSheetsException : OfficeReadinessException
    {
        public ExcelGroupedSheetsException(string windowName)
            : base(String.Format(ResourceStrings.Excel_Readiness_Exception_Grouped_Worksheets, windowName))
        {
        }
    }

    public class ExcelInProtectedViewModeException : OfficeReadinessException
    {
        public ExcelInProtectedViewModeException(string windowName)
            : base(String.Format(ResourceStrings.Excel_Readiness_Exception_Protected_Mode, windowName))
        {
        }
    }

    public class PrintPreviewModeException : OfficeReadinessException
    {
        public PrintPreviewModeException(string windowName)
            : base(String.Format(ResourceStrings.Excel_Readiness_Exception_Print_Preview_Mode, windowName))
        {
        }
    }

    public class ExcelFileMenuWindowException : OfficeReadinessException 
    {
        public ExcelFileMenuWindowException(string windowName)
            : base(String.Format(ResourceStrings.Excel_Readiness_Exception_File_Menu, windowName))
        {
        }
    }

    public class OfficeWindowDisabledException : OfficeReadinessException
    {
        public OfficeWindowDisabledException(string windowName)
            : base(String.Format(ResourceStrings.Excel_Readiness_Exception_Open_Dialogue, windowName))
        {
        }
    }

    public class WorkbookNotSavedException : OfficeReadinessException
    {
        public WorkbookNotSavedException(string windowName)
            : base(String.Format(ResourceStrings.ExcelCleanUpUnsavedWorkbookError, windowName))
        {
        }
    }

    /// <summary>
    /// 
    /// Builds up a chage of tests to execute before attemept to run an operation on Office files.
    /// 
    /// </summary>
    public class OfficeReadinessTests
    {
        /// <summary>
        /// Reset to true at the start of each automation check, and set to false only when an Excel
        /// instance is found in edit mode.
        /// </summary>
        public static bool ExcelAutomationPossible = true;
        /// <summary>
        /// Each of these flags is set to true just before the matching exception is thrown during
        /// the window walk.
        /// </summary>
        public static bool Excel2010FileMenu = false;
        public static bool ExcelPrintPreview = false;

        /// <summary>
        /// All runs the window check and then the automation check, and ExcelAutomationEnabled runs
        /// only the automation check. Any other scope, such as None, runs nothing.
        /// </summary>
        public static void RunReadinessTests(OfficeReadinessTestScope scope)
        {
            if (scope == OfficeReadinessTestScope.All)
            {
                TestOfficeWindowsEnabled();
                TestExcelAutomationPossible();
            }
            else if (scope == OfficeReadinessTestScope.ExcelAutomationEnabled)
            {
                TestExcelAutomationPossible();
            }
        }

        #region -- Public Test Operations ---

        public static void RunAllReadinessTests()
        {
            TestOfficeWindowsEnabled();
            TestExcelAutomationPossible();
        }

        /// <summary>
        /// If GetRunningObjectTable fails, the scan is skipped and automation stays marked
        /// possible. An InvalidCastException anywhere in the scan ends it and is only logged, while
        /// readiness exceptions propagate to the caller.
        /// </summary>
        public static void TestExcelAutomationPossible()
        {
            try
            {
                ExcelAutomationPossible = true;

                // Gain an interface to the current processes' ROT.
                IRunningObjectTable runningObjectTable;
                int hres = Ole32.GetRunningObjectTable(out runningObjectTable);

                // Prepare the IMoniker array.
                Guid excelClassId = new Guid("00000303-0000-0000-c000-000000000046");

                // Enter the enumeration of running Excel moniker instances.
                if (hres == (int)HResult.S_OK)
                {
                    IntPtr numReturned = IntPtr.Zero;
                    IMoniker[] excelMonikers = new IMoniker[1];
                    IEnumMoniker enumMoniker;
                    runningObjectTable.EnumRunning(out enumMoniker);
                    enumMoniker.Reset();
                    // Fetches one moniker per call and stops as soon as Next returns anything
                    // other than zero, which happens when the table has no more entries. A zero
                    // count pointer is allowed because only one element is requested.
                    while (enumMoniker.Next(1, excelMonikers, numReturned) == 0)
                    {
                        // A NotImplementedException from one moniker is swallowed by the catch
                        // below, so the scan goes on with the next entry.
                        try
                        {
                            /*
                             * This next statement will cause an interface method exception when we open a sheet in the "Protected Mode".  The clean way to deal with this would be
                             * to actually query and see each sheet and then see if it is an Excel IWorkbook or IWorkSheet or other supported document type.  But this doesn't 
                             * work for OB that is emitted as a Excel.Sheet.8 object.  So we want to wrap the following with a Try/Catch for NotImplementedException.  We will
                             * still see the protected mode view but we don't do anything.
                             */

                            // Match with Excel class instances
                            string displayName;
                            Guid pCompareMonikerCLSID;
                            excelMonikers[0].GetClassID(out pCompareMonikerCLSID);
                            // Only entries whose class id equals the fixed identifier above are
                            // treated as Excel instances; others are skipped.
                            if (pCompareMonikerCLSID == excelClassId)
                            {
                                // This is one instance of Excel.
                                IBindCtx bindContext = null;
                                Ole32.CreateBindCtx(0, ref bindContext);
                                excelMonikers[0].GetDisplayName(bindContext, null, out displayName);

                                // Check if it's an Excel file.
                                bool isExcelFile = _excelFileExtensions.Exists(ext => String.Equals(ext, Path.GetExtension(displayName), StringComparison.OrdinalIgnoreCase));

                                // The display name's extension is matched case-insensitively
                                // against _excelFileExtensions. For a name ending in Book1.XLSX,
                                // ".XLSX" matches ".xlsx"; a name with no extension gives an empty
                                // string and matches nothing.
                                if (isExcelFile)
                                {
                                    // Held in locals so the finally block can release every COM
                                    // object obtained, whether the checks pass or throw.
                                    ExcelCustom.Application excelApplicationObject = null;
                                    ExcelCustom.Window activeWindow = null;
                                    ExcelCustom.Workbook activeBook = null;
                                    ExcelCustom.Sheets selectedSheets = null;
                                    try
                                    {
                                        // Bind the display name to a workbook object through the public API.
                                        activeBook = (ExcelCustom.Workbook)Marshal.BindToMoniker(displayName);

                                        // This operation on excel object causes COM+ exception on Protected Mode and
                                        // does not cuase an exception on Normal or File Edit Mode
                                        excelApplicationObject = activeBook.Application;                                        

                                        // Protected view is checked before edit mode, so a
                                        // workbook in protected view reports protected view.
                                        if (isExcelProtectedViewMode(excelApplicationObject))
                                        {
                                           throw new ExcelInProtectedViewModeException(excelApplicationObject.Caption);
                                        }

                                        if (IsExcelEditMode(excelApplicationObject))
                                        {
                                            // Cleared before throwing so code reading the flag
                                            // sees that automation is blocked.
                                            ExcelAutomationPossible = false;
                                            activeWindow = excelApplicationObject.ActiveWindow;
                                            selectedSheets = activeWindow.SelectedSheets;

                                            // More than one selected sheet means grouped
                                            // worksheets, which is reported with the application
                                            // caption instead of the generic edit mode error.
                                            if (selectedSheets.Count > 1)
                                            {
                                                throw new ExcelGroupedSheetsException(excelApplicationObject.Caption);
                                            }

                                            throw new ExcelInEditModeException();
                                        }
                                    }
                                    finally
                                    {
                                        if (selectedSheets != null)
                                        {
                                            Marshal.ReleaseComObject(selectedSheets);
                                            selectedSheets = null;
                                        }

                                        if (activeBook != null)
                                        {
                                            Marshal.ReleaseComObject(activeBook);
                                            activeBook = null;
                                        }

                                        if (activeWindow != null)
                                        {
                                            Marshal.ReleaseComObject(activeWindow);
                                            activeWindow = null;
                                        }

                                        if (excelApplicationObject != null)
                                        {
                                            Marshal.ReleaseComObject(excelApplicationObject);
                                            excelApplicationObject = null;
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.NotImplementedException) 
                        {
                            // this exception is catched on Protected Mode
                        } 
                    }
                }
            }
            catch (InvalidCastException e)
            {
                Logger.Default.Error(e);
            }
        }

        /// <summary>
        /// Detects edit mode by trying to turn Interactive off and back on. The write fails while a
        /// cell is being edited; on success the two writes restore the original true value. If
        /// Interactive is already false, nothing is written and false is returned.
        /// </summary>
        public static bool IsExcelEditMode(ExcelCustom.Application app)
        {
            bool isInEditMode = false;

            if (app.Interactive)
            {
                try
                {
                    app.Interactive = false;
                    app.Interactive = true;
                }
                catch 
                {
                    isInEditMode = true;
                }
            }

            return isInEditMode;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so ActiveProtectedViewWindow is read only when the major
        /// version is at least APP_VERSION.
        /// </summary>
        public static bool isExcelProtectedViewMode(ExcelCustom.Application app)
        {
            bool isInProtectedMode = false;

            // Check if this is a protected mode.
            if (OfficeReadinessTests.Version(app) >= APP_VERSION && HasProtectedViewWindows(app))
            {
                isInProtectedMode = true;
            }

            return isInProtectedMode;
        }

        private static bool HasProtectedViewWindows(ExcelCustom.Application app)
        {
            return app.ActiveProtectedViewWindow != null;
        }

        public static int Version(ExcelCustom.Application app)
        {
            // Takes the text before the first dot, so a Version of "14.0" gives 14; a version
            // string that does not start with a number makes int.Parse throw FormatException.
            return int.Parse(app.Version.Split('.')[0]);
        }

        private const int APP_VERSION = 14;

        /// <summary>
        /// Each of these four methods picks a class table and then walks the windows. The table
        /// must be set first, because the callback reads it from the static field.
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

        /// <summary>
        /// Every callback returns true to keep enumerating, so a check can report failure only by
        /// throwing from inside a callback. The name fields are reset before each walk.
        /// </summary>
        private static void TestTopLevelWindows()
        {
            // Held in a local so the delegate stays reachable for the whole native EnumWindows
            // call.
            User32.WindowEnumProc callback = new User32.WindowEnumProc(OnEnumerateTopLevelWindow);

            _windowName = "";
            _className = "";

            User32.EnumWindows(callback, 0);
        }

        public static bool OnEnumerateTopLevelWindow(IntPtr hwnd, IntPtr lParam)
        {
            // _windowName is static so the child window callbacks can put the Excel main window's
            // caption in their exception messages.
            _className = GetClassName(hwnd);

            if (_activeWindowClasses.ContainsKey(_className))
            {
                // Determine whether it's enabled
                _windowName = GetWindowText(hwnd);

                if (!User32.IsWindowEnabled(hwnd))
                {
                    throw new OfficeWindowDisabledException(_windowName);
                }

                // If this is the main Excel window, enumerate the child windows.
                if (_className == OfficeWindowClassNames.ExcelMainWindowClass)
                {
                    // Only the descendants of the Excel main window are inspected; Word and
                    // PowerPoint windows are only checked for being enabled.
                    User32.WindowEnumProc callback = new User32.WindowEnumProc(OnEnumerateExcelMainChildWindows);

                    User32.EnumChildWindows(hwnd, callback, 0);
                }
            }

            return true;
        }

        public static bool OnEnumerateExcelMainChildWindows(IntPtr hwnd, IntPtr lParam)
        {
            string className = GetClassName(hwnd);

            if (className == OfficeWindowClassNames.ExcelPrintPreviewWindowClass)
            {
                ExcelPrintPreview = true;
                throw new PrintPreviewModeException(_windowName);
            }

            if (className == OfficeWindowClassNames.Excel2010FileMenuWindow)
            {
                Excel2010FileMenu = true;
                throw new ExcelFileMenuWindowException(_windowName);
            }

            // EnumChildWindows already visits all descendants, so windows under the desktop window
            // are seen by this callback too. The nested walk adds the page layout header checks
            // that only the desktop callback makes.
            if (className == OfficeWindowClassNames.ExcelDesktopWindowClass)
            {
                User32.WindowEnumProc callback = new User32.WindowEnumProc(OnEnumerateExcelDesktopChildWindows);

                User32.EnumChildWindows(hwnd, callback, 0);
            }

            return true;
        }

        public static bool OnEnumerateExcelDesktopChildWindows(IntPtr hwnd, IntPtr lParam)
        {
            // Either page layout header class found under the desktop window counts as edit mode.
            string className = GetClassName(hwnd);

            // Excel 2007 Edit Window or Excel 2010 Edit Window ?
            if (className == OfficeWindowClassNames.Excel2007PageLayoutHeaderWindowClass ||
                className == OfficeWindowClassNames.Excel2010PageLayoutHeaderWindowClass)
            {
                throw new ExcelInEditModeException();
            }

            return true;
        }

        public static string GetWindowText(IntPtr hwnd)
        {
            // Adds one for the terminating null, so a 13-character caption gets a 14-character
            // buffer.
            int textLen = User32.GetWindowTextLength(hwnd) + 1;
            StringBuilder text = new StringBuilder(textLen);

            User32.GetWindowText(hwnd, text, textLen);
            return text.ToString();
        }

        public static string GetClassName(IntPtr hwnd)
        {
            // Class names longer than 255 characters are cut to fit the 256-character buffer.
            StringBuilder className = new StringBuilder(256);

            User32.GetClassName(hwnd, className, 256);
            return className.ToString();
        }

        #endregion

        #region Worker Methods

        /// <summary>
        /// Only the keys are consulted, through ContainsKey; the values are not read here.
        /// </summary>
        private static Dictionary<string, string> _officeWindowClasses = new Dictionary<string, string>()
        {
            {OfficeWindowClassNames.ExcelMainWindowClass, "Excel"},
            {OfficeWindowClassNames.WordMainWindowClass, "Word"},
            {OfficeWindowClassNames.PowerPoint2010MainWindowClass, "PowerPoint"},
            {OfficeWindowClassNames.PowerPoint2007MainWindowClass, "PowerPoint"},
            {OfficeWindowClassNames.PowerPoint2000MainWindowClass, "PowerPoint"}
        };

        private static Dictionary<string, string> _excelWindowClasses = new Dictionary<string, string>()
        {
            {OfficeWindowClassNames.ExcelMainWindowClass, "Excel"}
        };

        private static Dictionary<string, string> _wordWindowClasses = new Dictionary<string, string>()
        {
            {OfficeWindowClassNames.WordMainWindowClass, "Word"}
        };

        private static Dictionary<string, string> _powerPointWindowClasses = new Dictionary<string, string>()
        {
            {OfficeWindowClassNames.PowerPoint2010MainWindowClass, "PowerPoint"},
            {OfficeWindowClassNames.PowerPoint2007MainWindowClass, "PowerPoint"},
            {OfficeWindowClassNames.PowerPoint2003MainWindowClass, "PowerPoint"}
        };

        /// <summary>
        /// Compared case-insensitively with Path.GetExtension of each display name; files with
        /// other extensions, such as .csv, are never bound.
        /// </summary>
        private static List<string> _excelFileExtensions = new List<string>() { ".xlsx", ".xlsm", ".xls" };
        /// <summary>
        /// Set by the Test...WindowsEnabled methods and read by the top-level callback; it stays
        /// null until one of them runs.
        /// </summary>
        private static Dictionary<string, string> _activeWindowClasses = null;
        private static string _windowName = "";
        private static string _className = "";

        #endregion
    }
}
