using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Structs;

namespace FENDALIO.WindowsHelper
{
    /// <summary>
    /// Provides access and interop for an <see langword="IntPtr"/> that was subclassed by
    /// utilizing the Microsoft specific implementation of SetWindowSubclass from ComCtl32.dll
    /// </summary>
    /// <remarks>
    /// Default behavior:
    /// Upon instantiation, maintains the following class level constants which represents 
    /// the minimal set of messages that this class represents:
    /// <see cref="FENDALIO.PlatformInvoke.Constants.WindowMessage.WM_SETCURSOR"/>
    /// <see cref="FENDALIO.PlatformInvoke.Constants.WindowMessage.WM_NCPAINT"/>
    /// <see cref="FENDALIO.PlatformInvoke.Constants.WindowMessage.WM_ACTIVATE"/>
    /// <see cref="FENDALIO.PlatformInvoke.Constants.WindowMessage.WM_SIZE"/>
    /// </remarks>
    public class SubclassedWindow : IDisposable
    {
        #region Public Events
        /// <summary>
        /// The events are raised from inside the window procedure on the window's thread, before
        /// the message reaches the default procedure.
        /// </summary>
        public event EventHandler Activated;
        public event EventHandler SetCursor;
        public event EventHandler NonClientPaint;
        public event EventHandler LeftMouseButtonDown;
        public event EventHandler PostLeftMouseButtonDown;
        public event EventHandler RightMouseButtonDown;
        public event EventHandler LeftMouseButtonUp;
        public event EventHandler RightMouseButtonUp;
        public event EventHandler SizeChanged;
        public event ChildWindowEventHandler MessageReceived;
        public event EventHandler VisibilityChanged;
        public event EventHandler Closed;
        public event EventHandler Destroyed;
        public event EventHandler SizeOrPositionchanged;
        public event EventHandler Painted;
        public event ChildWindowEventHandler ChildAdded;
        public event ChildWindowEventHandler ChildRemoved;
        #endregion

        public delegate void ChildWindowEventHandler(
            IntPtr childHwnd, WindowMessage childMsg);
        /// <summary>
        /// The delegate is kept in a field so that the garbage collector cannot collect it while
        /// native code still holds the subclass callback.
        /// </summary>
        private IntPtr _windowHandle;
        private ComCtl32.Win32SubClassProc _winProc;
        private GCHandle _selfHandle;
        private static int _nextSubclassId = 0;
        private int _subclassId;
        private bool _disposed;
        private List<IntPtr> _messagesToSuppress = new List<IntPtr>();

        /// <summary>
        /// Constructor
        /// </summary>
        protected SubclassedWindow()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hWnd"><see langword="IntPtr"/> representing the Handle of the window to subclass.</param>
        public SubclassedWindow(IntPtr hWnd)
        {
            AssignHandle(hWnd);
        }

        /// <summary>
        /// Assigns the subclassed window to the given <paramref name="hWnd"/>
        /// </summary>
        /// <param name="hWnd"><see langword="IntPtr"/> representing the Handle of the window to subclass.</param>
        protected void AssignHandle(IntPtr hWnd)
        {
            // Each instance gets a new process-wide id, so several subclasses on the same window
            // can be told apart. The increment is not atomic.
            _subclassId = _nextSubclassId = _nextSubclassId + 1;
            _windowHandle = hWnd;
            _winProc = new ComCtl32.Win32SubClassProc(WinProc);
            ComCtl32.SetWindowSubclass(hWnd, _winProc,
                new IntPtr(_subclassId), IntPtr.Zero);
            if (!_selfHandle.IsAllocated)
                _selfHandle = GCHandle.Alloc(this);
        }

        /// <summary>
        /// Gets the <see langword="IntPtr"/> representing the Handle of the <see cref="SubclassedWindow"/>.
        /// </summary>
        public IntPtr WindowHandle
        {
            get { return _windowHandle; }
        }

        /// <summary>
        /// Allows specific message handling to be suppressed. Any messages handled by any attached event
        /// handlers will still be invoked, but further message handling will be stopped for certain specified
        /// Win32 messages.  Any messages not specified will be processed by the default Win32 message procedure.
        /// </summary>
        /// <param name="messages"></param>
        public void SuppressMessages(params IntPtr[] messages)
        {
            // Replaces the whole suppression set instead of adding to it. Calling this with no
            // arguments turns suppression off.
            _messagesToSuppress.Clear();
            _messagesToSuppress.AddRange(messages);
        }

        #region Process Messages Loop
        /// <summary>
        /// Win32 Platform invoke method signature for the IWin32WinProcedure
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="uIdSubclass"></param>
        /// <param name="dwRefData"></param>
        /// <returns></returns>
        protected virtual int WinProc(
            IntPtr hWnd, IntPtr msg, IntPtr wParam, IntPtr lParam,
            IntPtr uIdSubclass, IntPtr dwRefData)
        {
            try
            {
                // Handler exceptions are caught and logged, so they never unwind into native code.
                // Message processing then carries on as usual.
                if (MessageReceived != null)
                    MessageReceived(hWnd, (WindowMessage)(int)msg);
                switch ((WindowMessage)(int)msg)
                {
                    case WindowMessage.WM_SETCURSOR:
                        OnSetCursor();
                        break;
                    case WindowMessage.WM_NCPAINT:
                        OnNonClientPaint();
                        break;
                    case WindowMessage.WM_ACTIVATE:
                        OnActivated();
                        break;
                    case WindowMessage.WM_SIZE:
                        OnSizeChanged();
                        OnSizeOrPositionchanged();
                        break;
                    case WindowMessage.WM_SHOWWINDOW:
                        OnVisibilityChanged();
                        break;
                    case WindowMessage.WM_MOVE:
                        OnSizeOrPositionchanged();
                        break;
                    case WindowMessage.WM_WINDOWPOSCHANGED:
                        OnSizeOrPositionchanged();
                        break;
                    case WindowMessage.WM_PARENTNOTIFY:
                        // Only the low word of wParam (the event) is matched, so
                        // only create and destroy notifications reach the child events. lParam
                        // carries the child handle for those notifications.
                        OnChildMessageReceived(
                           (WindowMessage)(wParam.ToInt32() & 0xFFFF),
                           wParam.ToInt32() >> 16,
                           lParam);
                        break;
                    case WindowMessage.WM_PAINT:
                        OnPainted();
                        break;
                    case WindowMessage.WM_CLOSE:
                        OnClosed();
                        break;
                    case WindowMessage.WM_LBUTTONDOWN:
                        OnLeftMouseButtonDown();
                        break;
                    case WindowMessage.WM_RBUTTONDOWN:
                        OnRightMouseButtonDown();
                        break;
                    case WindowMessage.WM_LBUTTONUP:
                        OnLeftMouseButtonUp();
                        break;
                    case WindowMessage.WM_RBUTTONUP:
                        OnRightMouseButtonUp();
                        break;
                    case WindowMessage.WM_DESTROY:
                        OnDestroyed();
                        break;
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex);
            }
            // A suppressed message still raises its events but is not passed down the subclass
            // chain, and 0 is returned.
            if (_messagesToSuppress.Contains(msg))
                return 0;
            int result = ComCtl32.DefSubclassProc(hWnd, msg, wParam, lParam);
            WindowMessage message = (WindowMessage)(int)msg;
            // PostLeftMouseButtonDown runs only after the default procedure has handled the click,
            // so handlers see the resulting window state.
            try
            {
                if (message == WindowMessage.WM_LBUTTONDOWN)
                    OnPostLeftMouseButtonDown();
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex);
            }
            return result;
        }

        private void OnLeftMouseButtonDown()
        {
            if (LeftMouseButtonDown != null)
                LeftMouseButtonDown(this, null);
        }

        private void OnPostLeftMouseButtonDown()
        {
            if (PostLeftMouseButtonDown != null)
                PostLeftMouseButtonDown(this, null);
        }

        private void OnRightMouseButtonDown()
        {
            if (RightMouseButtonDown != null)
                RightMouseButtonDown(this, null);
        }

        private void OnLeftMouseButtonUp()
        {
            if (LeftMouseButtonUp != null)
                LeftMouseButtonUp(this, null);
        }

        private void OnRightMouseButtonUp()
        {
            if (RightMouseButtonUp != null)
                RightMouseButtonUp(this, null);
        }

        private void OnClosed()
        {
            if (Closed != null)
                Closed(this, null);
        }

        private void OnSizeChanged()
        {
            if (SizeChanged != null)
                SizeChanged(this, null);
        }

        private void OnActivated()
        {
            if (Activated != null)
                Activated(this, EventArgs.Empty);
        }

        private void OnSetCursor()
        {
            if (SetCursor != null)
                SetCursor(this, EventArgs.Empty);
        }

        private void OnNonClientPaint()
        {
            if (NonClientPaint != null)
                NonClientPaint(this, EventArgs.Empty);
        }

        private void OnVisibilityChanged()
        {
            if (VisibilityChanged != null)
                VisibilityChanged(this, null);
        }

        private void OnDestroyed()
        {
            if (Destroyed != null)
                Destroyed(this, null);
        }

        private void OnSizeOrPositionchanged()
        {
            if (SizeOrPositionchanged != null)
                SizeOrPositionchanged(this, null);
        }

        private void OnPainted()
        {
            if (Painted != null)
                Painted(this, null);
        }

        private void OnChildMessageReceived(
           WindowMessage childMsg, int wParamHI, IntPtr lParam)
        {
            switch (childMsg)
            {
                case WindowMessage.PARENTNOTIFY_CREATE:
                    if (ChildAdded != null)
                        ChildAdded(lParam, childMsg);
                    break;
                case WindowMessage.PARENTNOTIFY_DESTROY:
                    if (ChildRemoved != null)
                        ChildRemoved(lParam, childMsg);
                    break;
            }
        }
        #endregion

        private void ReleaseHandle()
        {
            if (_windowHandle != IntPtr.Zero)
            {
                // Removal uses the same callback and id that were registered, because the subclass
                // is identified by that pair.
                ComCtl32.RemoveWindowSubclass(_windowHandle,
                    _winProc, new IntPtr(_subclassId));
                _windowHandle = IntPtr.Zero;
                _winProc = null;
                if (_selfHandle.IsAllocated)
                    _selfHandle.Free();
            }
        }

        /// <summary>
        /// Determines whether the specified <see langword="object"/> is equal to the 
        /// current <see cref="SubclassedWindow"/>.
        /// </summary>
        /// <param name="obj">The <see langword="object"/> to compare with the2 current 
        /// <see cref="SubclassedWindow"/>.</param>
        /// <returns>True if the specified <see langword="object"/> is equal to the 
        /// current <see cref="SubclassedWindow"/>.</returns>
        public override bool Equals(object obj)
        {
            SubclassedWindow that = obj as SubclassedWindow;
            // Equality and the hash depend only on the window handle, which becomes zero after
            // disposal. A disposed instance in a hash set therefore changes hash.
            return that != null && that._windowHandle == this._windowHandle;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// <para><see cref="GetHashCode"/> is suitable for use in hashing algorithms and 
        /// data structures like a hash table.</para>
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return (int)_windowHandle;
        }

        ~SubclassedWindow()
        {
            // The finalizer also removes the subclass, because otherwise the native side would
            // keep calling a delegate that no longer exists.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                ReleaseHandle();
                _disposed = true;
            }
        }
    }
}
