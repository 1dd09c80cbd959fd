using System;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;

namespace FENDALIO.InputHandling
{
    /// <summary>
    /// Singleton wrapper over a thread-local WH_KEYBOARD hook. Only the thread that calls
    /// StartListening receives callbacks, and it must pump messages for them to arrive.
    /// </summary>
    public class KeyboardListener : IDisposable
    {      
        private const int HC_ACTION = 0;
        private const int KF_UP = 0x8000;
        private SafeHookHandle _keyboardHook;
        /// <summary>
        /// Held in a static field so the delegate passed to native code is never collected while
        /// the hook is installed.
        /// </summary>
        private static readonly User32.HookProc KeyboardProcDelegate = KeyboardHookProc;
        public static KeyboardListener Instance = new KeyboardListener();

        private KeyboardListener()
        {
        }

        /// <summary>
        /// A key has been pressed down.
        /// </summary>
        public event EventHandler<KeyEventArgsFENDALIO> KeyDown;

        /// <summary>
        /// A key has been released.
        /// </summary>
        public event EventHandler<KeyEventArgsFENDALIO> KeyUp;        

        public void Dispose()
        {
            StopListening();
        }

        /// <summary>
        /// The finalizer removes the hook if Dispose was never called.
        /// </summary>
        ~KeyboardListener()
        {
            Dispose();
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms644984(v=vs.85).aspx
        /// </summary>
        public void StartListening()
        {
            // Calling this a second time leaves the existing hook in place rather than installing
            // another one.
            if (_keyboardHook == null)
            {
                int threadId = Kernel32.GetCurrentThreadId();
                _keyboardHook = User32.SetWindowsHookEx(WindowsHook.WH_KEYBOARD, KeyboardProcDelegate, IntPtr.Zero, threadId);
            }
        }

        public void StopListening()
        {
            if (_keyboardHook != null)
            {
                _keyboardHook.Dispose();
                _keyboardHook = null;
            }
        }

        private static IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (HC_ACTION != nCode)
            {
                return User32.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
            }

            // Bit 31 of lParam is the transition flag: KF_UP (0x8000) shifted left by 16 gives
            // 0x80000000, and a clear bit means the key is going down.
            var down = (lParam.ToInt64() & (KF_UP << 16)) == 0;


            var e = new KeyEventArgsFENDALIO(wParam, lParam);
            if (down)
            {
                Instance.OnKeyDown(e);
            }
            else
            {
                Instance.OnKeyUp(e);
            }

            // A non-zero return stops the keystroke from reaching the next hook and the target
            // window. Otherwise the chain continues.
            return e.EatKey ?
                new IntPtr(1) :
                User32.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
        }

        private void OnKeyUp(KeyEventArgsFENDALIO e)
        {

            if(null != KeyUp)
            {
                KeyUp(null, e);
            }
        }

        private void OnKeyDown(KeyEventArgsFENDALIO e)
        {

            if (null != KeyDown)
            {
                KeyDown(null, e);
            }
        }
    }
}
