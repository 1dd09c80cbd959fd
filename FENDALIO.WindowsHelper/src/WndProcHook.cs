using System.Windows.Forms;

namespace FENDALIO.WindowsHelper
{
    /// <summary>
    /// Handles a message sent to a hooked window; returns true when the message was handled and
    /// must not reach the window.
    /// </summary>
    public delegate bool WndProc(ref Message m);

    /// <summary>
    /// Hooks a window's message loop (see <see cref="OfficeApplicationWindow.HookWindow"/>) and hands
    /// each message to the hook procedure first.
    /// </summary>
    public class WndProcHook : NativeWindow
    {
        private readonly WndProc _proc;

        public WndProcHook(IWin32Window window, WndProc proc)
        {
            _proc = proc;
            AssignHandle(window.Handle);
        }

        protected override void WndProc(ref Message m)
        {
            if (!_proc(ref m))
            {
                base.WndProc(ref m);
            }
        }
    }
}
