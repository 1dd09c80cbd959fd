/*
 * Keeps one process-wide cache that maps each running Excel process id to its Excel Application
 * object. It finds them by walking top-level Excel main windows and asking their
 * accessibility-class child windows for the native object model. BuildCache and ReleaseCache are
 * reference counted: the first build creates a lifetime manager and scans, later builds only add a
 * reference, and the release that brings the count to zero clears the map and disposes every
 * cached COM wrapper. IsFileOpen and GetWorkbook search the cached applications by file name and
 * need the cache to be built first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using PicaExcel = Microsoft.Office.Interop.Excel;
using FENDALIO.Utilities;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;

namespace FENDALIO.OfficeAutomation
{
    public class AlreadyInitializedException : Exception
    {
        public AlreadyInitializedException(string message)
            : base(message) { }
    }

    /// <summary>
    /// Thrown by IsFileOpen and GetWorkbook when they run while no cache is built.
    /// </summary>
    public class NotInitializedException : Exception
    {
        public NotInitializedException(string message)
            : base(message) { }
    }

    /// <summary>
    /// Manages a cache of currently open Excel.Application instance objects.
    /// </summary>
    public partial class OpenExcelApplicationCache
    {
        #region --- Definitions/Constants etc ---

        private readonly Guid IID_IDispatch = new Guid("{00020400-0000-0000-C000-000000000046}");

        // Constants
        private const uint OBJID_NATIVEOM = 0xFFFFFFF0;

        // Pointer for A delegate type
        public delegate bool WindowEnumProc(IntPtr hwnd, ref IntPtr lParam);
        
        // Win32 API definitions
        [DllImport("user32.dll")]
        private static extern bool EnumWindows(WindowEnumProc func, int lParam);

        /// <summary>
        /// Takes lParam by reference so the child callback receives the parent Excel main window
        /// handle, which BuildOpenApplicationCache passes this way.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc func, ref IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hwnd, StringBuilder buffer, int bufferLen);

        /// <summary>
        /// Returns an HRESULT where a negative value means failure; the callback below treats any
        /// value from zero upward as success.
        /// </summary>
        [DllImport("Oleacc.dll")]
        public static extern int AccessibleObjectFromWindow(IntPtr hwnd, uint dwObjectID, byte[] riid, out IDispatch ptr);

        /// <summary>
        /// Returns the id of the thread that created the window, or zero on failure, and writes the
        /// owning process id.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);
        
        public static string GetWindowText(IntPtr hwnd)
        {
            int textLen = GetWindowTextLength(hwnd) + 1;
            StringBuilder text = new StringBuilder(textLen);
            GetWindowText(hwnd, text, textLen);
            return text.ToString();
        }

        public static string GetClassName(IntPtr hwnd)
        {
            StringBuilder className = new StringBuilder(256);
            GetClassName(hwnd, className, 256);
            return className.ToString();
        }
        #endregion

        #region --- Properties ---

        /// <summary>
        /// The single instance, created when the class is first used; the private constructor
        /// prevents any other.
        /// </summary>
        public static OpenExcelApplicationCache Instance
        {
            get { return _instance; }
        }

        #endregion

        #region --- Member Variables ---
        /// <summary>
        /// Keyed by Excel process id, so each process contributes one Application however many
        /// workbook windows it has.
        /// </summary>
        private Dictionary<int, PicaExcel.Application> _openApplications
            = new Dictionary<int, PicaExcel.Application>();

        // Some classes for Win32 Accessible object call
        private static Dictionary<string, string> _excelMainWindowClasses
            = new Dictionary<string, string>()
        {
            {OfficeWindowClassNames.ExcelMainWindowClass, "Excel"}
        };

        /// <summary>
        /// Static while the rest of the state is per instance; with a single instance the two
        /// behave the same.
        /// </summary>
        private static int _referenceCount = 0;
        private static readonly OpenExcelApplicationCache _instance
            = new OpenExcelApplicationCache();
        #endregion

        #region --- Methods ---
        private ComObjectLifetimeManager _lifetimeManager = null;
        private OpenExcelApplicationCache() { }

        /// <summary>
        /// Only a call made while no lifetime manager exists scans the windows, but every call adds
        /// one reference. For example, two builds and one release leave the count at 1 and the
        /// cache intact; a second release brings it to 0 and empties it.
        /// </summary>
        public void BuildCache()
        {
            if (_lifetimeManager == null)
            {
                _lifetimeManager = new ComObjectLifetimeManager();

                // Build the cache of currently open Excel.Application objects by scanning [EXCEL7] child windows.
                BuildOpenApplicationCache();
            }

            _referenceCount++;
        }

        /// <summary>
        /// Scans again without changing the count. Process ids already in the map are skipped, so
        /// only newly found processes are added. The cache must be built first, because each new
        /// Application is added to the lifetime manager.
        /// </summary>
        public void RebuildCache()
        {
            BuildOpenApplicationCache();
        }

        /// <summary>
        /// Does nothing when no cache exists, and keeps the count from going below zero.
        /// </summary>
        public void ReleaseCache()
        {
            if (_lifetimeManager != null)
            {
                _referenceCount--;

                if (_referenceCount <= 0)
                {
                    _referenceCount = 0;

                    // The map is emptied before the manager is disposed, so it holds no entries
                    // once their COM objects are disposed.
                    _openApplications.Clear();

                    // Dispose of all COM wrapper objects added to the lifetime manager.
                    _lifetimeManager.Dispose();
                    _lifetimeManager = null;
                }
            }
        }

        /// <summary>
        /// True from the first BuildCache until the release that brings the count to zero.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return (_lifetimeManager != null);
            }
        }

        public bool IsAnyOpenApplications()
        {
            return _openApplications.Count > 0;
        }

        /// <summary>
        /// Throws on the first cached application found in cell edit mode; with an empty cache it
        /// returns without checking anything.
        /// </summary>
        public void CheckIfExcelReadyForAutomation()
        {
            foreach (PicaExcel.Application app in _openApplications.Values)
            {
                if (OfficeReadinessTests.IsExcelEditMode(app))
                {
                    throw new ExcelInEditModeException();
                }
            }
        }

        public bool IsFileOpen(string fullFileName)
        {
            if (_lifetimeManager == null)
            {
                throw new NotInitializedException(
                    "The open excel file cache is not initialized.  Please investigate the " + 
                    "code to ensure that you have built the cache and/or are not calling ReleaseCache before calling this function.");
            }

            // Work-around for strange issue with Excel.Application.Workbooks.Count returning 1, but not
            // being able to discover the validity of the Workbook object.
            // According to our experts, it might be caused by limitation of native Win32 API.In COM, it was 
            // said that it might be possible to map an object to automation layer, but not on the native layer.
            bool fileIsOpen = false;
            // The Workbooks collection is indexed here by file name without its folder. The full
            // path is compared afterwards to tell apart same-named files in different folders.
            string fileName = System.IO.Path.GetFileName(fullFileName);

            foreach (PicaExcel.Application excelApplication in _openApplications.Values)
            {
                // Any exception for one application, for example when no workbook of that name is
                // open there, is swallowed so the search moves on to the next application.
                try
                {
                    // The per-application manager releases the Workbooks and Workbook objects when
                    // the using block ends, including when break leaves the loop.
                    using (ComObjectLifetimeManager manager = new ComObjectLifetimeManager())
                    {
                        PicaExcel.Workbooks workbooks = excelApplication.Workbooks;
                        manager.Add(workbooks);
                        PicaExcel.Workbook workbook = workbooks[fileName];
                        manager.Add(workbook);
                        if (workbook != null)
                        {
                            string wbFullName = workbook.FullName;
                            // Case-insensitive compare. A second compare below uses the path
                            // returned by UncPathHelper.ExpandMappedSharePath, so a workbook whose
                            // FullName differs from the given path only in that form still
                            // matches.
                            if (String.Compare(fullFileName, wbFullName, true) == 0)
                            {
                                fileIsOpen = true;
                                break;
                            }
                            string wbFullNonLinkedPath = FENDALIO.Utilities.UncPathHelper.ExpandMappedSharePath(wbFullName);
                            if (String.Compare(fullFileName, wbFullNonLinkedPath, true) == 0)
                            {
                                fileIsOpen = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return fileIsOpen;
        }

        /// <summary>
        /// Returns null when no cached application has the file open; otherwise it wraps the live
        /// workbook object.
        /// </summary>
        public Workbook GetWorkbook(string fullFileName)
        {
            Workbook Workbook = null;

            PicaExcel.Workbook workbookRCW = GetWorkbookRCW(fullFileName);

            if (workbookRCW != null)
            {
                Workbook = Workbook.CreateWrapper(workbookRCW, false);
            }

            return Workbook;
        }

        /// <summary>
        /// Same search as IsFileOpen, but the matching workbook is kept out of the per-application
        /// manager so it is returned unreleased; non-matching workbooks are added and released.
        /// </summary>
        private PicaExcel.Workbook GetWorkbookRCW(string fullFileName)
        {
            if (_lifetimeManager == null)
            {
                throw new NotInitializedException(
                    "The open excel file cache is not initialized.  Please investigate the " +
                    "code to ensure that you have built the cache and/or are not calling ReleaseCache before calling this function.");
            }

            // Work-around for strange issue with Excel.Application.Workbooks.Count returning 1, but not
            // being able to discover the validity of the Workbook object.
            // According to our experts, it might be caused by limitation of native Win32 API.In COM, it was 
            // said that it might be possible to map an object to automation layer, but not on the native layer.
            PicaExcel.Workbook workbook = null;
            string fileName = System.IO.Path.GetFileName(fullFileName);

            foreach (PicaExcel.Application excelApplication in _openApplications.Values)
            {
                try
                {
                    using (ComObjectLifetimeManager manager = new ComObjectLifetimeManager())
                    {
                        PicaExcel.Workbooks workbooks = excelApplication.Workbooks;
                        manager.Add(workbooks);

                        PicaExcel.Workbook wb = workbooks[fileName];

                        if (wb != null)
                        {
                            bool added = false;

                            string wbFullName = wb.FullName;
                            if (String.Compare(fullFileName, wbFullName, true) == 0)
                            {
                                workbook = wb;
                                added = true;
                                break;
                            }
                            string wbFullNonLinkedPath = FENDALIO.Utilities.UncPathHelper.ExpandMappedSharePath(wbFullName);
                            if (String.Compare(fullFileName, wbFullNonLinkedPath, true) == 0)
                            {
                                workbook = wb;
                                added = true;
                                break;
                            }

                            // added is always false here, since both matches break out of the loop
                            // before this point.
                            if (!added)
                            {
                                manager.Add(wb);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return workbook;
        }
        #endregion

        #region --- Worker Methods ---
        /// <summary>
        /// EnumWindows receives the instance method as a delegate, so the callbacks fill this
        /// instance's map.
        /// </summary>
        private void BuildOpenApplicationCache()
        {
            // Call EnumWindows to enumerate all the top-level windows and begin the process of finding excel application windows [EXCEL7]
            EnumWindows(OnEnumerateTopLevelWindowsForExcelAutomation, 0);
        }

        private bool OnEnumerateTopLevelWindowsForExcelAutomation(IntPtr hwnd, ref IntPtr lParam)
        {
            string className = GetClassName(hwnd);

            if (_excelMainWindowClasses.ContainsKey(className))
            {
                // The main window handle is passed by reference as lParam, and the child callback
                // reads it as parentHwnd to find the owning process.
                EnumChildWindows(hwnd, OnEnumerateExcelChildWindowsForExcelAutomation, ref hwnd);
            }

            return true;
        }

        private bool OnEnumerateExcelChildWindowsForExcelAutomation(IntPtr hwnd, ref IntPtr parentHwnd)
        {
            string className = GetClassName(hwnd);

            // Only accessibility-class child windows are asked for their object model; other
            // children are skipped.
            if (className == OfficeWindowClassNames.ExcelAccessibilityWindowClass)
            {
                string windowText = GetWindowText(hwnd);

                IDispatch ptr = null;

                // Get back the COM+ native Office Accessible Object from the Window
                int ret = AccessibleObjectFromWindow(hwnd, OBJID_NATIVEOM, 
                    IID_IDispatch.ToByteArray(), out ptr);

                // A non-negative HRESULT means ptr holds the native object, which is cast to an
                // Excel Window to reach its Application.
                if (ret >= 0)
                {
                    int processId = 0;

                    // Get the process ID for the nativeWindow (just for error check)
                    int error = GetWindowThreadProcessId(parentHwnd, out processId);

                    // Goes on when either a thread id or a process id came back; processId becomes
                    // the key in the map.
                    if (error != 0  || processId != 0)
                    {
                        // Only the first window found for each process is kept; later windows of
                        // the same process add no second Application.
                        if (!_openApplications.ContainsKey(processId))
                        {
                            PicaExcel.Application app = ((PicaExcel.Window)ptr).Application;

                            // Registered with the lifetime manager so ReleaseCache disposes it
                            // when the last reference is released.
                            _lifetimeManager.Add(app);
                            _openApplications.Add(processId, app);
                        }
                    }
                }
            }

            return true;
        }
        #endregion
    }
}
