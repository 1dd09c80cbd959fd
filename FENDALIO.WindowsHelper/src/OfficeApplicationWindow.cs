using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Enums;
using FENDALIO.Utilities.Helper;
using FENDALIO.SystemConfiguration;


namespace FENDALIO.WindowsHelper
{
    /// <summary>
    /// Resolves and caches the main window handle of the host Office application, and exposes
    /// lookups for the Excel, Word and PowerPoint frame windows.
    /// </summary>
    public class OfficeApplicationWindow : IWin32Window
    {
        private static OfficeApplicationWindow _default = new OfficeApplicationWindow();
        private static readonly Dictionary<string, string> _excelMainWindowClasses = new Dictionary<string, string>()
		{
			{"XLMAIN", "XLMAIN"},
		};
        private IntPtr _windowHandle;
        private IntPtr _requestedExcelMainWindow = IntPtr.Zero;
        private int _requestedExcelProcessId;

        private OfficeApplicationWindow() { }

        public static OfficeApplicationWindow Default
        {
            get
            {
                // For the console, BdcVba and SDK plugin types, and for the Excel plugin on Office
                // 2013 or later, the cached handle is looked up again on every access. For any
                // other type, the handle is resolved once and then kept.
                switch (RegistryOfficeSettings.Default.PluginType)
                {
                    case OfficeApplicationId.ExcelConsole:
                        _default.RefreshHandle();
                        break;
                    case OfficeApplicationId.BdcVba:
                    case OfficeApplicationId.SdkUnknownDocument:
                        _default.RefreshHandle();
                        break;
                    case OfficeApplicationId.ExcelPlugin:
                        if (IsOffice2013OrHigher)
                            _default.RefreshHandle();
                        break;
                }
                return _default;
            }
        }

        /// <summary>
        /// Optional delegate that can be assigned to provide a callback to report the current 
        /// window handle to the office application in cases where the plugin is not currently 
        /// loaded into the office application (ie. receiving SharePoint Imprint event).
        /// </summary>
        public delegate IntPtr GetWindowHandleDelegate();

        /// <summary>
        /// Optional delegate that can be assigned to provide a callback to report the current 
        /// window handle to the office application in cases where the plugin is not currently 
        /// loaded into the office application (ie. receiving SharePoint Imprint event).
        /// </summary>
        public static GetWindowHandleDelegate GetWindowHandleCallback
        { get; set; }

        /// <summary>
        /// Creates a hook on the current default window. The handle is resolved at the moment of
        /// the call.
        /// </summary>
        public static WndProcHook HookWindow(WndProc proc)
        {
            return new WndProcHook(Default, proc);
        }

        /// <summary>
        /// Gets the bounds of the office application window, looking the main window up again
        /// when the current handle is no longer valid.
        /// </summary>
        public static Rectangle GetWindowRect()
        {
            // Tries three lookups in turn: the cached handle, a freshly resolved handle, and
            // finally a search for the XLMAIN window owned by this process.
            try
            {
                return User32.GetWindowRectangle(Default.Handle);
            }
            catch (Exception)
            {
                Logger.Default.Error("**Window Not Found Exception - WindowRect 1400 Error :  Getting a new Main Window Handle**");
                // The freshly resolved handle is not written back to the cache, so Handle still
                // returns the old value.
                IntPtr handle = Default.GetHandle();
                try
                {
                    return User32.GetWindowRectangle(handle);
                }
                catch (Exception)
                {
                    return User32.GetWindowRectangle(Default.FindExcelMainWindowForProcess(Process.GetCurrentProcess().Id));
                }
            }
        }

        public IntPtr Handle
        {
            get
            {
                // Resolves the handle lazily on first use. A zero result is looked up again on the
                // next access.
                if (_windowHandle == IntPtr.Zero)
                    AssignHandle();
                return _windowHandle;
            }
        }

        private IntPtr GetHandle()
        {
            // A handle supplied by the callback takes priority. A zero from the callback falls
            // through to the lookup by plugin type.
            IntPtr handle = IntPtr.Zero;
            if (GetWindowHandleCallback != null)
                handle = GetWindowHandleCallback();

            if (handle != IntPtr.Zero)
                return handle;

            switch (RegistryOfficeSettings.Default.PluginType)
            {
                case OfficeApplicationId.ExcelPlugin:
                    // On Office 2013 and later, Excel can have one XLMAIN window per workbook, so
                    // the window is matched by the process's main window title. When that title is
                    // null, FindWindow matches any XLMAIN window.
                    if (IsOffice2013OrHigher)
						return User32.FindWindow("XLMAIN", getWindowTitle());
                    else
                        return FindExcelMainWindowForProcess(Process.GetCurrentProcess().Id);
                case OfficeApplicationId.ExcelConsole:
                default:
                    // Any plugin type not listed here also uses the process's main window.
                    return Process.GetCurrentProcess().MainWindowHandle;
            }


        }

        public IntPtr WordHandle
        {
            get { return User32.FindWindow("OpusApp", null); }
        }

        public IntPtr ExcelHandle
        {
            get { return User32.FindWindow("XLMAIN", null); }
        }

        public IntPtr PowerPointHandle
        {
            get
            {
                var hwndResult = IntPtr.Zero;
                // Office versions without a case below get a zero handle.
                switch (RegistryOfficeSettings.Default.MsoVersion)
                {
                    case MsoVersion.MSO12:
                        hwndResult = User32.FindWindow("PP12FrameClass", null);
                        break;
                    case MsoVersion.MSO14:
                    case MsoVersion.MSO15:
                    case MsoVersion.MSO16:
                        hwndResult = User32.FindWindow("PPTFrameClass", null);
                        break;
                }
                return hwndResult;
            }
        }

        /// <summary>
        /// Not reentrant. The target process id and the result are kept in fields that the
        /// enumeration callback reads and writes. The previous result is not reset, so when no
        /// window matches, the handle from an earlier call is returned.
        /// </summary>
        private IntPtr FindExcelMainWindowForProcess(int requestedExcelProcessId)
        {
            _requestedExcelProcessId = requestedExcelProcessId;
            User32.EnumWindows(OnEnumerateTopLevelWindowsForExcelAutomation, IntPtr.Zero);
            return _requestedExcelMainWindow;
        }
        private bool OnEnumerateTopLevelWindowsForExcelAutomation(IntPtr hwnd, IntPtr lParam)
        {
            string className = User32.GetClassName(hwnd);
            if (_excelMainWindowClasses.ContainsKey(className))
            {
                int processId = 0;
                // Accepts the window if either the thread id or the process id came back non-zero.
                // The process id comparison below then does the real filtering.
                if (User32.GetWindowThreadProcessId(hwnd, ref processId) != 0 || processId != 0)
                {
                    if (processId == _requestedExcelProcessId)
                    {
                        _requestedExcelMainWindow = hwnd;
                        // Returning false stops EnumWindows at the first matching window.
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Only for Excel versions before 2013, where workbooks are EXCEL7 children of XLDESK. On
        /// 2013 and later, this always returns zero.
        /// </summary>
        public static IntPtr FindWorkbookWinHandle2010(IntPtr xlMainHandle, string wbName)
        {
            if (!IsOffice2013OrHigher)
            {
                IntPtr xlDeskHandle = User32.FindWindowEx(xlMainHandle, IntPtr.Zero, "XLDESK", String.Empty);
                IntPtr excel7WinHandle = User32.FindWindowEx(xlDeskHandle, IntPtr.Zero, "EXCEL7", wbName);
                if (excel7WinHandle != IntPtr.Zero)
                {
                    return excel7WinHandle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Sets the parent of the target window to appear as a child to the workbook
        /// window to which the containing file is in focus.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="xlMain"></param>
        /// <param name="wbName"></param>
        public static void SetParentTo2010WorkbookWindow(Form target, IntPtr xlMain, string wbName)
        {
            IntPtr excel7WinHandle = FindWorkbookWinHandle2010(xlMain, wbName);
            if (excel7WinHandle != IntPtr.Zero)
            {
                User32.SetParent(target.Handle, excel7WinHandle);
                // The form is redrawn after each move while it is a child window. The handler is
                // added again every time this method succeeds.
                target.Move += delegate { target.Refresh(); };
                // Move the embedded taskpane to the top left corner, keeping its size
                if (target.Dock == DockStyle.None)
                    User32.SetWindowPos(target.Handle, IntPtr.Zero, 0, 0, 0, 0,
                                                   SetWindowPosFlags.NoSize);
            }
        }

        /// <summary>
        /// Gets the <see langword="true"/> if this Office plugin is running in an Office 2013 version
        /// </summary>
        public static bool IsOffice2013OrHigher
        {
            get
            {
                return RegistryOfficeSettings.Default.MsoVersion >= MsoVersion.MSO15;
            }
        }

        /// <summary>
        /// Gets the <see langword="true"/> if this Office plugin is running in an Office 2010 version
        /// </summary>
        public static bool IsOffice2010OrHigher
        {
            get
            {
                return RegistryOfficeSettings.Default.MsoVersion >= MsoVersion.MSO14;
            }
        }

        private void AssignHandle()
        {
            _windowHandle = GetHandle();
        }

        private void RefreshHandle()
        {
            AssignHandle();
        }

        // Returns the current window title.
        private string getWindowTitle()
        {
            string title = null;
			try
			{
				using (Process process = Process.GetCurrentProcess())
				{
					title = process.MainWindowTitle;

					// Titles that are still in the "Opening" state, or that are empty, are treated
					// as unknown, so that FindWindow does not match against a temporary caption.
					if (title.StartsWith("Opening") || string.IsNullOrEmpty(title))
						title = null;
				}
			}
            catch (Exception)
            {
                title = null;
            }

            return title;
        }
    }
}
