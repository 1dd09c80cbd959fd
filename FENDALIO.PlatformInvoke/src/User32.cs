using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Structs;
using FENDALIO.PlatformInvoke.Types;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// user32.dll: windows, focus, hooks, keyboard and clipboard.
    /// </summary>
    public static class User32
    {
        private const string User32Dll = "user32.dll";

        #region Delegates

        /// <summary>
        /// Callback of a WH_KEYBOARD / WH_MOUSE hook.
        /// </summary>
        public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// EnumWindows / EnumChildWindows callback used with an int lParam.
        /// </summary>
        public delegate bool WindowEnumProc(IntPtr hwnd, IntPtr lParam);

        /// <summary>
        /// EnumWindows / EnumChildWindows callback used with an IntPtr lParam.
        /// </summary>
        public delegate bool EnumThreadWindowsCallback(IntPtr hWnd, IntPtr lParam);

        #endregion

        #region Windows

        /// <summary>
        /// Returns IntPtr.Zero when no window matches. A null argument matches any class or title.
        /// </summary>
        [DllImport(User32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport(User32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Returning false from the callback stops the enumeration early.
        /// </summary>
        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumWindows(WindowEnumProc lpEnumFunc, int lParam);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumWindows(EnumThreadWindowsCallback lpEnumFunc, IntPtr lParam);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hWndParent, WindowEnumProc lpEnumFunc, int lParam);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumThreadWindowsCallback lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Returns the number of characters copied, or 0 on failure.
        /// </summary>
        [DllImport(User32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Class name of a window (at most 256 characters, the Win32 limit).
        /// </summary>
        public static string GetClassName(IntPtr hWnd)
        {
            // A longer class name is cut to fit the buffer.
            StringBuilder className = new StringBuilder(256);
            GetClassName(hWnd, className, className.Capacity);
            return className.ToString();
        }

        [DllImport(User32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport(User32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// Caption of a window, read with a buffer of the length the window reports.
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            // The +1 leaves room for the terminating null: a 5-character title needs a 6-character
            // buffer. If the title grows between the two calls, it comes back truncated.
            return GetWindowText(hWnd, GetWindowTextLength(hWnd) + 1);
        }

        /// <summary>
        /// Caption of a window, read with a buffer of <paramref name="maxLength"/> characters.
        /// </summary>
        public static string GetWindowText(IntPtr hWnd, int maxLength)
        {
            // maxLength counts the terminating null, so at most maxLength - 1 characters come
            // back.
            StringBuilder text = new StringBuilder(maxLength);
            GetWindowText(hWnd, text, maxLength);
            return text.ToString();
        }

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// Screen bounds of a window; throws <see cref="Win32Exception"/> when the handle is not a window.
        /// </summary>
        public static Rectangle GetWindowRectangle(IntPtr hWnd)
        {
            RECT rect;
            // SetLastError on the import makes GetLastWin32Error report this call's error.
            if (!GetWindowRect(hWnd, out rect))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            // FromLTRB turns edges into a size: (10, 20, 110, 70) gives width 100 and height 50.
            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }

        /// <summary>
        /// Returns the previous parent, or IntPtr.Zero on failure.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Whether the window is minimized (iconic).
        /// </summary>
        public static bool IsWindowMinimized(IntPtr hWnd)
        {
            return IsIconic(hWnd);
        }

        /// <summary>
        /// nCmdShow is an SW_* value. The result tells whether the window was visible before the
        /// call, not whether the call succeeded.
        /// </summary>
        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport(User32Dll)]
        public static extern IntPtr GetAncestor(IntPtr hwnd, GetAncestorFlags gaFlags);

        /// <summary>
        /// Returns the creating thread's id; the process id comes back through the ref argument.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, ref int lpdwProcessId);

        /// <summary>
        /// Id of the process that created the window (0 when the handle is no window).
        /// </summary>
        public static int GetWindowProcessId(IntPtr hWnd)
        {
            // Stays 0 when the call fails, so a handle that is no window yields 0.
            int processId = 0;
            GetWindowThreadProcessId(hWnd, ref processId);
            return processId;
        }

        /// <summary>
        /// Only one window can be locked at a time; pass IntPtr.Zero to unlock.
        /// </summary>
        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool UpdateWindow(IntPtr hWnd);

        /// <summary>
        /// Blocks until the target window's thread has processed the message; PostMessage only
        /// queues it.
        /// </summary>
        [DllImport(User32Dll, CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport(User32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Each DC from GetDC must be released on the same window it came from.
        /// </summary>
        [DllImport(User32Dll)]
        public static extern DCSafeHandle GetDC(IntPtr hWnd);

        [DllImport(User32Dll)]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        #endregion

        #region Activation and focus

        [DllImport(User32Dll)]
        public static extern IntPtr GetForegroundWindow();

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport(User32Dll)]
        public static extern IntPtr GetActiveWindow();

        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr SetActiveWindow(IntPtr hWnd);

        [DllImport(User32Dll)]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// Works only for windows whose thread shares input with the calling thread. Returns the
        /// previously focused window, or IntPtr.Zero.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport(User32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool AttachThreadInput(int idAttach, int idAttachTo, [MarshalAs(UnmanagedType.Bool)] bool fAttach);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool BringWindowToTop(IntPtr hWnd);

        /// <summary>
        /// Brings a window to the foreground even when another thread owns the foreground: the input of
        /// this thread is attached to the foreground window's thread for the duration of the call.
        /// </summary>
        public static void ForceSetForegroundWindow(IntPtr hWnd)
        {
            IntPtr foregroundWindow = GetForegroundWindow();
            // Nothing to do when the window already holds the foreground.
            if (foregroundWindow == hWnd)
            {
                return;
            }

            int processId = 0;
            // The thread id is 0 when there is no foreground window; no attach happens then.
            int foregroundThreadId = GetWindowThreadProcessId(foregroundWindow, ref processId);
            int currentThreadId = Kernel32.GetCurrentThreadId();
            // Windows lets a thread change the foreground under limited conditions, one of which
            // is sharing input with the foreground thread. Attaching provides that. A thread
            // cannot attach to itself, hence the id check.
            bool attached = foregroundThreadId != 0 && foregroundThreadId != currentThreadId &&
                            AttachThreadInput(currentThreadId, foregroundThreadId, true);
            try
            {
                // Results of these two calls are not checked, so the caller gets no report of
                // whether the window came forward.
                BringWindowToTop(hWnd);
                SetForegroundWindow(hWnd);
            }
            finally
            {
                // Detaching in finally keeps the two threads' input joined no longer than this
                // call, even when a call throws.
                if (attached)
                {
                    AttachThreadInput(currentThreadId, foregroundThreadId, false);
                }
            }
        }

        #endregion

        #region Hooks and keyboard

        /// <summary>
        /// Keep a reference to lpfn while the hook is installed, or Windows calls freed code. For a
        /// hook on one thread of this process, hMod may be IntPtr.Zero with dwThreadId set.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern SafeHookHandle SetWindowsHookEx(WindowsHook idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool UnhookWindowsHookEx(IntPtr hhk);

        /// <summary>
        /// Hook procedures pass each event on with this call and return its result, so later hooks
        /// in the chain still see it.
        /// </summary>
        [DllImport(User32Dll)]
        public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The high bit, seen as a negative return, means the key is down at the time of the call.
        /// </summary>
        [DllImport(User32Dll)]
        public static extern short GetAsyncKeyState(int vKey);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetKeyboardState(byte[] lpKeyState);

        /// <summary>
        /// Returns the character count, 0 when the key types nothing, or a negative value for a
        /// dead key. The call can also change the layout's pending dead-key state.
        /// </summary>
        [DllImport(User32Dll, CharSet = CharSet.Unicode)]
        public static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState,
            [Out, MarshalAs(UnmanagedType.LPWStr, SizeParamIndex = 4)] StringBuilder pwszBuff, int cchBuff, uint wFlags);

        [DllImport(User32Dll, CharSet = CharSet.Unicode)]
        private static extern short VkKeyScan(char ch);

        /// <summary>
        /// The text a key types on the current keyboard layout with Shift and/or AltGr (Ctrl+Alt) held;
        /// empty when the key types nothing.
        /// </summary>
        public static string GetCharsFromKeys(Keys keys, bool shift, bool altGr)
        {
            StringBuilder buffer = new StringBuilder(256);
            byte[] keyboardState = new byte[256];
            if (shift)
            {
                // Only the high bit (0x80) of a state byte marks a key as pressed; 0xff includes
                // it.
                keyboardState[(int)Keys.ShiftKey] = 0xff;
            }
            if (altGr)
            {
                // AltGr is reported as Ctrl plus Alt, and Keys.Menu is the Alt key.
                keyboardState[(int)Keys.ControlKey] = 0xff;
                keyboardState[(int)Keys.Menu] = 0xff;
            }
            int count = ToUnicode((uint)keys, 0, keyboardState, buffer, buffer.Capacity, 0);
            // A negative count, as for a dead key, also yields the empty string. Math.Min keeps
            // ToString within what the buffer actually holds.
            return count > 0 ? buffer.ToString(0, Math.Min(count, buffer.Length)) : string.Empty;
        }

        /// <summary>
        /// The virtual key that types <paramref name="character"/> on the current keyboard layout, or
        /// <see cref="Keys.None"/> when no key types it.
        /// </summary>
        public static Keys ConvertCharToLocalizedVirtualKey(char character)
        {
            // The low byte is the virtual key and the high byte the shift state (1 Shift, 2 Ctrl,
            // 4 Alt). -1 means no key types the character.
            short vkKeyScan = VkKeyScan(character);
            if (vkKeyScan == -1)
            {
                return Keys.None;
            }
            // The shift state is dropped. On a US layout 'A' scans to 0x0141 and comes back as
            // Keys.A (0x41), without Shift.
            return (Keys)(vkKeyScan & 0xff);
        }

        #endregion

        #region Clipboard

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsClipboardFormatAvailable(uint format);

        /// <summary>
        /// Only one window can hold the clipboard open at a time. Each successful OpenClipboard
        /// needs a CloseClipboard, or other applications cannot use the clipboard.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool OpenClipboard(IntPtr hWndNewOwner);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseClipboard();

        /// <summary>
        /// Works only while the clipboard is open.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool EmptyClipboard();

        /// <summary>
        /// The clipboard keeps ownership of the returned handle. Do not free it, and use it only
        /// before CloseClipboard.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr GetClipboardData(uint uFormat);

        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr GetClipboardViewer();

        /// <summary>
        /// Returns the next viewer in the chain. The caller keeps it to pass to
        /// ChangeClipboardChain later.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);

        [DllImport(User32Dll, SetLastError = true)]
        public static extern int SetClipboardViewer(int hWndNewViewer);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr GetClipboardOwner();

        [DllImport(User32Dll, SetLastError = true)]
        public static extern IntPtr GetOpenClipboardWindow();

        /// <summary>
        /// Pass 0 to get the first format, then each result to get the next; 0 ends the list.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        public static extern uint EnumClipboardFormats(uint format);

        /// <summary>
        /// The window then receives WM_CLIPBOARDUPDATE. Remove it before the window is destroyed.
        /// </summary>
        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool AddClipboardFormatListener(IntPtr hwnd);

        [DllImport(User32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RemoveClipboardFormatListener(IntPtr hwnd);

        #endregion
    }
}
