/*
 * Supplies one lazily created, shared IWin32Window whose Handle is always IntPtr.Zero, usable
 * wherever an IWin32Window is required without naming a real window.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    public class DesktopWindow : IWin32Window
    {
        static object _sync = new object();
        static DesktopWindow _default;

        static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    // The second null check inside the lock stops two threads from each creating
                    // an instance. The memory barrier keeps the new object from being published to
                    // other threads before its construction is complete.
                    if (_default == null)
                    {
                        var temp = new DesktopWindow();
                        Thread.MemoryBarrier();
                        _default = temp;
                    }
                }
            }
        }

        public static DesktopWindow Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        public IntPtr Handle => IntPtr.Zero;
    }
}
