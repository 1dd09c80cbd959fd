using System;
using System.Windows.Forms;

namespace FENDALIO.InputHandling
{
    /// <summary>
    /// WindowHandle is the window the hook reported the message for. Setting EatMouse to true makes
    /// the hook swallow the message.
    /// </summary>
    public class MouseEventArgsFENDALIO : MouseEventArgs
    {
        private readonly IntPtr _windowHandle;
        private bool _eatMouse;
        public MouseEventArgsFENDALIO(IntPtr windowHandle, MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
            _windowHandle = windowHandle;
        }
        public IntPtr WindowHandle
        {
            get { return _windowHandle; }
        }

        public bool EatMouse
        {
            get { return _eatMouse; }
            set { _eatMouse = value; }
        }
    }
}
