namespace FENDALIO.PlatformInvoke.Constants
{
    /// <summary>
    /// Win32 window message ids (winuser.h). PARENTNOTIFY_* are the event codes that
    /// WM_PARENTNOTIFY carries in the low word of wParam.
    /// </summary>
    public enum WindowMessage
    {
        /// <summary>
        /// PARENTNOTIFY_* values overlap the WM_* ids. They are read from the low word of
        /// WM_PARENTNOTIFY's wParam and are not message ids.
        /// </summary>
        PARENTNOTIFY_CREATE = 0x0001,
        PARENTNOTIFY_DESTROY = 0x0002,
        /// <summary>
        /// Shares 0x0002 with PARENTNOTIFY_DESTROY, so Enum.ToString on this value can return
        /// either name. Compare values, not names.
        /// </summary>
        WM_DESTROY = 0x0002,
        WM_MOVE = 0x0003,
        WM_SIZE = 0x0005,
        WM_ACTIVATE = 0x0006,
        WM_PAINT = 0x000F,
        WM_CLOSE = 0x0010,
        WM_SHOWWINDOW = 0x0018,
        WM_SETCURSOR = 0x0020,
        WM_WINDOWPOSCHANGED = 0x0047,
        WM_NCPAINT = 0x0085,
        WM_NCLBUTTONDOWN = 0x00A1,
        WM_NCLBUTTONUP = 0x00A2,
        WM_NCLBUTTONDBLCLK = 0x00A3,
        WM_NCRBUTTONDOWN = 0x00A4,
        WM_NCRBUTTONUP = 0x00A5,
        WM_NCRBUTTONDBLCLK = 0x00A6,
        WM_NCMBUTTONDOWN = 0x00A7,
        WM_NCMBUTTONUP = 0x00A8,
        WM_NCMBUTTONDBLCLK = 0x00A9,
        WM_MOUSEMOVE = 0x0200,
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONUP = 0x0202,
        WM_LBUTTONDBLCLK = 0x0203,
        WM_RBUTTONDOWN = 0x0204,
        WM_RBUTTONUP = 0x0205,
        WM_RBUTTONDBLCLK = 0x0206,
        WM_MBUTTONDOWN = 0x0207,
        WM_MBUTTONUP = 0x0208,
        WM_MBUTTONDBLCLK = 0x0209,
        WM_MOUSEWHEEL = 0x020A,
        WM_PARENTNOTIFY = 0x0210
    }
}
