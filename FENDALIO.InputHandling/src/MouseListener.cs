using System;
using System.Runtime.InteropServices;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;
using System.Windows.Forms;

namespace FENDALIO.InputHandling
{
    /// <summary>
    /// Thread-local WH_MOUSE hook. All of its state is static, so every instance shares one hook
    /// and one set of handlers.
    /// </summary>
    public class MouseListener
    {
        /// <summary>
        /// Static field keeps the delegate alive for as long as native code may call it.
        /// </summary>
        private static readonly User32.HookProc MouseProcDelegate = MouseHookProc;
        public static MouseListener Instance = new MouseListener();
        public MouseListener(){}

        private static SafeHookHandle _mouseHook = null;
        private static EventHandler<MouseEventArgsFENDALIO> _mouseDown = null;
        private static EventHandler<MouseEventArgsFENDALIO> _mouseUp = null;
        public static EventHandler<MouseEventArgsFENDALIO> _mouseMove = null;
        public static EventHandler<MouseEventArgsFENDALIO> _mouseWheel = null;

        public void StartListening()
        {
            EnsureMouseHookInstalled();
        }

        public void StopListening()
        {
            if (_mouseHook != null)
            {
                _mouseHook.Dispose();
                _mouseHook = null;
            }
        }

        private static void EnsureMouseHookInstalled()
        {
            if (_mouseHook == null)
            {
                int threadId = Kernel32.GetCurrentThreadId();
                _mouseHook = User32.SetWindowsHookEx(WindowsHook.WH_MOUSE, MouseProcDelegate, IntPtr.Zero, threadId);
            }
        }

        /// <summary>
        /// Removes the hook only once all four handler lists are empty. Calling StopListening
        /// directly removes it regardless of which subscribers remain.
        /// </summary>
        private static void UninstallMouseHookIfNeeded()
        {
            if (_mouseHook != null && _mouseDown == null && _mouseUp == null && _mouseMove == null && _mouseWheel == null)
            {
                    _mouseHook.Dispose();
                _mouseHook = null;
            }
        }

        public static bool IsKeyPressed(Keys key)
        {
            return IsKeyPressed((int)key);
        }

        public static bool IsKeyPressed(int nVirtKey)
        {
            // Checking the most significant bit of the key state
            short s = User32.GetAsyncKeyState(nVirtKey);
            // The mask is 1 << 15, the sign bit of the short, which GetAsyncKeyState sets while
            // the key is held down.
            int keyState = s & (1 << (Marshal.SizeOf(typeof(short)) * 8 - 1));

            if (keyState != 0)
                return true;
            return false;
        }

        /// <summary>
        /// The button state is read asynchronously when the event is built, not taken from the
        /// message.
        /// </summary>
        public static MouseButtons PressedMouseButtons
        {
            get
            {
                var result = MouseButtons.None;
                if (IsKeyPressed(Keys.LButton)) result |= MouseButtons.Left;
                if (IsKeyPressed(Keys.RButton)) result |= MouseButtons.Right;
                if (IsKeyPressed(Keys.MButton)) result |= MouseButtons.Middle;
                if (IsKeyPressed(Keys.XButton1)) result |= MouseButtons.XButton1;
                if (IsKeyPressed(Keys.XButton2)) result |= MouseButtons.XButton2;
                return result;
            }            
        }

        private static bool IsPostWin2K
        {
            get
            {
                var os = Environment.OSVersion;
                // The wheel data in the extended structure is read only on NT-family systems at
                // major version 5 or later.
                return os.Platform != PlatformID.Win32Windows && os.Version.Major >= 5;
            }
        }

        private static IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode < 0)
            {
                return User32.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
            }

            // The mouse hook's lParam points to a MOUSEHOOKSTRUCT, and wParam holds the mouse
            // message id.
            var mouseHook = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
            var windowMessage = (WindowMessage)wParam.ToInt32();
            switch (windowMessage)
            {
                case WindowMessage.WM_MOUSEMOVE:
                    var moveArg = new MouseEventArgsFENDALIO(mouseHook.hwnd, PressedMouseButtons, 0, mouseHook.pt.X, mouseHook.pt.Y, 0);
                    OnMouseMove(moveArg);
                    if (moveArg.EatMouse)
                    {
                        return new IntPtr(1);
                    }
                    break;
                case WindowMessage.WM_MOUSEWHEEL:
                    // On older systems the wheel message is swallowed outright and never reaches
                    // the chain.
                    if (!IsPostWin2K)
                    {
                        return new IntPtr(1);
                    }
                    var exData = (MouseHookStructEx)Marshal.PtrToStructure(lParam, typeof(MouseHookStructEx));
                    // The wheel delta sits in the high word of mouseData. A zero high word means
                    // there is no rotation to report, so the message is swallowed.
                    if ((exData.mouseData & 0xFFFF0000) == 0)
                    {
                        return new IntPtr(1);
                    }
                    // The arithmetic shift keeps the sign, so a backward scroll gives a negative
                    // delta, for example -120 for one notch.
                    int delta = (exData.mouseData >> 16);
                    if (delta == 0)
                    {
                        return new IntPtr(1);
                    }
                    var wheelArg = new MouseEventArgsFENDALIO(exData.hwnd, PressedMouseButtons, 0, exData.pt.X, exData.pt.Y, delta);
                    OnMouseWheel(wheelArg);
                    if (wheelArg.EatMouse)
                    {
                        return new IntPtr(1);
                    }
                    break;
                case WindowMessage.WM_LBUTTONDOWN:
                case WindowMessage.WM_LBUTTONDBLCLK:
                case WindowMessage.WM_RBUTTONDOWN:
                case WindowMessage.WM_RBUTTONDBLCLK:
                case WindowMessage.WM_MBUTTONDOWN:
                case WindowMessage.WM_MBUTTONDBLCLK:
                case WindowMessage.WM_NCLBUTTONDOWN:
                case WindowMessage.WM_NCLBUTTONDBLCLK:
                case WindowMessage.WM_NCRBUTTONDOWN:
                case WindowMessage.WM_NCRBUTTONDBLCLK:
                case WindowMessage.WM_NCMBUTTONDOWN:
                case WindowMessage.WM_NCMBUTTONDBLCLK:
                    // Double-clicks and non-client presses map to the same button as a plain press
                    // and raise MouseDown with a click count of 1.
                    var button = MouseButtons.Left;
                    windowMessage = (WindowMessage)wParam.ToInt32();
                    switch (windowMessage)
                    {
                        case WindowMessage.WM_LBUTTONDOWN:
                            button = MouseButtons.Left;
                            break;
                        case WindowMessage.WM_RBUTTONDOWN:
                            button = MouseButtons.Right;
                            break;
                        case WindowMessage.WM_MBUTTONDOWN:
                            button = MouseButtons.Middle;
                            break;
                        case WindowMessage.WM_LBUTTONDBLCLK:
                            button = MouseButtons.Left;
                            break;
                        case WindowMessage.WM_RBUTTONDBLCLK:
                            button = MouseButtons.Right;
                            break;
                        case WindowMessage.WM_MBUTTONDBLCLK:
                            button = MouseButtons.Middle;
                            break;
                        case WindowMessage.WM_NCLBUTTONDOWN:
                            button = MouseButtons.Left;
                            break;
                        case WindowMessage.WM_NCRBUTTONDOWN:
                            button = MouseButtons.Right;
                            break;
                        case WindowMessage.WM_NCMBUTTONDOWN:
                            button = MouseButtons.Middle;
                            break;
                        case WindowMessage.WM_NCLBUTTONDBLCLK:
                            button = MouseButtons.Left;
                            break;
                        case WindowMessage.WM_NCRBUTTONDBLCLK:
                            button = MouseButtons.Right;
                            break;
                        case WindowMessage.WM_NCMBUTTONDBLCLK:
                            button = MouseButtons.Middle;
                            break;
                        case WindowMessage.WM_LBUTTONUP:
                            break;
                        case WindowMessage.WM_RBUTTONUP:
                            break;
                        case WindowMessage.WM_MBUTTONUP:
                            break;
                        case WindowMessage.WM_NCLBUTTONUP:
                            break;
                        case WindowMessage.WM_NCRBUTTONUP:
                            break;
                        case WindowMessage.WM_NCMBUTTONUP:
                            break;
                    }
                    var eventArg = new MouseEventArgsFENDALIO(mouseHook.hwnd, button, 1, mouseHook.pt.X, mouseHook.pt.Y, 0);
                    OnMouseDown(eventArg);
                    if (eventArg.EatMouse)
                    {
                        return new IntPtr(1);
                    }
                    break;
                case WindowMessage.WM_LBUTTONUP:
                case WindowMessage.WM_RBUTTONUP:
                case WindowMessage.WM_MBUTTONUP:
                case WindowMessage.WM_NCLBUTTONUP:
                case WindowMessage.WM_NCRBUTTONUP:
                case WindowMessage.WM_NCMBUTTONUP:
                    // Reuses the button variable declared in the press case above, since both
                    // cases share one switch scope.
                    button = MouseButtons.Left;
                    windowMessage = (WindowMessage)wParam.ToInt32();
                    switch (windowMessage)
                    {
                        case WindowMessage.WM_LBUTTONUP:
                            button = MouseButtons.Left;
                            break;
                        case WindowMessage.WM_RBUTTONUP:
                            button = MouseButtons.Right;
                            break;
                        case WindowMessage.WM_MBUTTONUP:
                            button = MouseButtons.Middle;
                            break;
                        case WindowMessage.WM_NCLBUTTONUP:
                            button = MouseButtons.Left;
                            break;
                        case WindowMessage.WM_NCRBUTTONUP:
                            button = MouseButtons.Right;
                            break;
                        case WindowMessage.WM_NCMBUTTONUP:
                            button = MouseButtons.Middle;
                            break;
                    }
                    var upEventArg = new MouseEventArgsFENDALIO(mouseHook.hwnd, button, 1, mouseHook.pt.X, mouseHook.pt.Y, 0);
                    OnMouseUp(upEventArg);
                    if (upEventArg.EatMouse)
                    {
                        return new IntPtr(1);
                    }
                    break;
            }
            // Messages that are not handled, and any that no handler ate, are passed on to the
            // next hook.
            return User32.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
        }

        public static event EventHandler<MouseEventArgsFENDALIO> MouseDown
        {
            add
            {
                // Subscribing installs the hook on the subscribing thread, so subscribe from the
                // thread whose mouse input should be watched.
                EnsureMouseHookInstalled();
                _mouseDown += value;
            }
            remove
            {
                _mouseDown -= value;
                UninstallMouseHookIfNeeded();
            }
        }

        public static event EventHandler<MouseEventArgsFENDALIO> MouseUp
        {
            add
            {
                EnsureMouseHookInstalled();
                _mouseUp += value;
            }
            remove
            {
                _mouseUp -= value;
                UninstallMouseHookIfNeeded();
            }
        }

        public static event EventHandler<MouseEventArgsFENDALIO> MouseMove
        {
            add
            {
                EnsureMouseHookInstalled();
                _mouseMove += value;
            }
            remove
            {
                _mouseMove -= value;
                UninstallMouseHookIfNeeded();
            }
        }

        public static event EventHandler<MouseEventArgsFENDALIO> MouseWheel
        {
            add
            {
                EnsureMouseHookInstalled();
                _mouseWheel += value;
            }
            remove
            {
                _mouseWheel -= value;
                UninstallMouseHookIfNeeded();
            }
        }

        static void OnMouseMove(MouseEventArgsFENDALIO e)
        {
            // The handler is copied to a local first so that a concurrent unsubscribe cannot null
            // it out between the check and the call.
            var handler = _mouseMove;
            if (handler != null) handler(null, e);
        }

        static void OnMouseWheel(MouseEventArgsFENDALIO e)
        {
            var handler = _mouseWheel;
            if (handler != null) handler(null, e);
        }

        static void OnMouseUp(MouseEventArgsFENDALIO e)
        {
            var handler = _mouseUp;
            if (handler != null) handler(null, e);
        }

        static void OnMouseDown(MouseEventArgsFENDALIO e)
        {
            var handler = _mouseDown;
            if (handler != null) handler(null, e);
        }
    }
}
