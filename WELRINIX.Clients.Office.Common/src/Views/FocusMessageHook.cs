/*
 * Watches the window messages of the thread that creates it and turns three of them into .NET
 * events: a left button press taken from the message queue raises Focus, a WM_SETFOCUS delivered
 * to a window procedure raises WindowFocus, and a window about to be destroyed raises Destroy. The
 * constructor installs three thread-local hooks, each backed by a delegate kept alive by a
 * GCHandle. Each callback reads its native data, raises its event, then passes the call down the
 * hook chain. Dispose or the finalizer removes the hooks.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Views
{
    public class FocusMessageHook : IDisposable
    {
        private bool disposed;
        private IntPtr messageHookHandle;
        /// <summary>
        /// Roots the message hook delegate so it stays reachable while the native hook holds a
        /// pointer to it; the window and CBT roots below do the same for their hooks.
        /// </summary>
        private GCHandle messageHookRoot;
        private readonly HookProc messageHookProcedure;
        private IntPtr windowHookHandle;
        private GCHandle windowHookRoot;
        private readonly HookProc windowHookProcedure;
        private IntPtr cbtHookHandle;
        private GCHandle cbtHookRoot;
        private readonly HookProc cbtHookProcedure;

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, HandleRef hInstance, int threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool UnhookWindowsHookEx(HandleRef idHook);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr CallNextHookEx(HandleRef idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern int GetWindowThreadProcessId(HandleRef hWnd, out int lpdwProcessId);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetActiveWindow();

        [DllImport("kernel32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern int GetCurrentThreadId();

        public event EventHandler<FocusEventArgs> Focus;
        public event EventHandler<DestroyEventArgs> Destroy;
        public event EventHandler<WindowFocusEventArgs> WindowFocus;

        public FocusMessageHook()
        {
            GC.KeepAlive(this);

            // Create and set the message hook
            messageHookProcedure = MessageHookProc;
            messageHookRoot = GCHandle.Alloc(messageHookProcedure);
            // A null module handle with the current thread id installs a hook local to this
            // thread, so only messages of the thread that constructs the object are seen; a failed
            // call leaves the handle zero, which Dispose then skips.
            messageHookHandle = SetWindowsHookEx(NativeConstants.WH_GETMESSAGE, messageHookProcedure, new HandleRef(), GetCurrentThreadId());

            // Create and set the window hook
            windowHookProcedure = WindowHookProc;
            windowHookRoot = GCHandle.Alloc(windowHookProcedure);
            windowHookHandle = SetWindowsHookEx(NativeConstants.WH_CALLWNDPROC, windowHookProcedure, new HandleRef(), GetCurrentThreadId());

            // Create and set the computer based training hook
            cbtHookProcedure = CBTHookProc;
            cbtHookRoot = GCHandle.Alloc(cbtHookProcedure);
            cbtHookHandle = SetWindowsHookEx(NativeConstants.WH_CBT, cbtHookProcedure, new HandleRef(), GetCurrentThreadId());
        }

        ~FocusMessageHook()
        {
            // Runs the same unhooking as Dispose, so the hooks are removed even when Dispose is
            // never called.
            Dispose(false);
        }

        /// <summary>
        /// Laid out in the order of the native MSG structure so Marshal.PtrToStructure can read the
        /// lParam a WH_GETMESSAGE hook receives.
        /// </summary>
        private struct MSG
        {
            internal IntPtr hwnd;
            internal uint message;
            internal IntPtr wParam;
            internal IntPtr lParam;
            internal uint time;
            internal POINT pt;
        }

        private struct POINT
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// Fields follow the native CWPSTRUCT order (lParam, wParam, message, hwnd), which the
        /// WH_CALLWNDPROC hook receives through lParam.
        /// </summary>
        private struct CWPSTRUCT
        {
            internal IntPtr lParam;
            internal IntPtr wParam;
            internal uint message;
            internal IntPtr hwnd;
        }

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private IntPtr MessageHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            GC.KeepAlive(this);
            // if nCode is less than zero, we must immediately return the result of calling CallNextHookEx without further processing
            if (nCode >= 0 && wParam.ToInt32() != 0)
            {
                // Reached only for non-negative codes with a nonzero wParam, which for
                // WH_GETMESSAGE means the message is being removed from the queue, so a message
                // that is only peeked at is not reported.
                var message = (MSG)Marshal.PtrToStructure(lParam, typeof(MSG));
                // Check for the left mouse button down message
                if (message.message == NativeConstants.WM_LBUTTONDOWN)
                {
                    // Raise the focus event
                    NotifyFocus(message.hwnd);
                }
            }

            // Call the next hook
            return CallNextHookEx(new HandleRef(this, messageHookHandle), nCode, wParam, lParam);
        }

        private IntPtr WindowHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            GC.KeepAlive(this);
            //// if nCode is less than zero, we must immediately return the result of calling CallNextHookEx without further processing
            if (nCode >= 0)
            {
                // For WM_SETFOCUS the message's wParam names the window losing focus, possibly
                // zero, so the event gets the receiving window and that handle.
                var cwp = (CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(CWPSTRUCT));
                // Check for the set focus message:
                if (cwp.message == NativeConstants.WM_SETFOCUS)
                {
                    // Raise the window focus event
                    NotifyWindowFocus(cwp.hwnd, cwp.wParam);
                }
            }

            // Call the next hook
            return CallNextHookEx(new HandleRef(this, windowHookHandle), nCode, wParam, lParam);
        }

        private IntPtr CBTHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            GC.KeepAlive(this);
            // For HCBT_DESTROYWND the hook's wParam is the window about to be destroyed; the hook
            // runs before destruction, so handlers still get a valid handle.
            if (nCode >= 0 && nCode == NativeConstants.HCBT_DESTROYWND)
            {
                NotifyDestroy(wParam);
            }

            // Every path forwards to CallNextHookEx, so other hooks on the thread still see the
            // call.
            return CallNextHookEx(new HandleRef(this, cbtHookHandle), nCode, wParam, lParam);
        }

        /// <summary>
        /// Handlers run synchronously inside the hook callback, before the call goes down the
        /// chain, so slow handlers hold up the message being processed.
        /// </summary>
        private void NotifyFocus(IntPtr handle)
        {
            if (Focus != null)
            {
                Focus(this, new FocusEventArgs(handle));
            }
        }

        private void NotifyDestroy(IntPtr handle)
        {
            if (Destroy != null)
            {
                Destroy(this, new DestroyEventArgs(handle));
            }
        }

        private void NotifyWindowFocus(IntPtr gainingFocusHandle, IntPtr lostFocusHandle)
        {
            if (WindowFocus != null)
            {
                WindowFocus(this, new WindowFocusEventArgs(gainingFocusHandle, lostFocusHandle));
            }
        }

        /// <summary>
        /// Each hook is removed before its GCHandle is freed, so the native side stops calling the
        /// delegate before it can be collected; handles are zeroed and the disposed flag set,
        /// making later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            GC.KeepAlive(this);
            if (!disposed)
            {
                if (cbtHookHandle != IntPtr.Zero)
                {
                    bool retCbt = UnhookWindowsHookEx(new HandleRef(this, cbtHookHandle));
                    cbtHookRoot.Free();
                    cbtHookHandle = IntPtr.Zero;
                }

                if (messageHookHandle != IntPtr.Zero)
                {
                    bool retMessage = UnhookWindowsHookEx(new HandleRef(this, messageHookHandle));
                    messageHookRoot.Free();
                    messageHookHandle = IntPtr.Zero;
                }

                if (windowHookHandle != IntPtr.Zero)
                {
                    bool retWindow = UnhookWindowsHookEx(new HandleRef(this, windowHookHandle));
                    windowHookRoot.Free();
                    windowHookHandle = IntPtr.Zero;
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
