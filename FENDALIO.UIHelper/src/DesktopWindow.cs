/*
 * Provides one shared IWin32Window whose Handle is always IntPtr.Zero, created lazily the first
 * time Default is read and reused for every later read.
 */
using System;
using System.Windows.Forms;

namespace FENDALIO.UIHelper {
    public class DesktopWindow : IWin32Window {
        private static DesktopWindow _default;
        private static object _sync = new object();

        /// <summary>
        /// The outer null check skips the lock once the instance exists; the inner check stops a
        /// thread that waited on the lock from creating a second instance.
        /// </summary>
        private static void EnsureDefault() {
            if (_default == null) {
                lock (_sync) {
                    if (_default == null) {
                        var newInstance = new DesktopWindow();
                        // The barrier keeps construction from being reordered after publication,
                        // so another thread never sees a half-built instance.
                        System.Threading.Thread.MemoryBarrier();
                        _default = newInstance;
                    }
                }
            }
        }

        public static DesktopWindow Default {
            get {
                EnsureDefault();
                return _default;
            }
        }

        public IntPtr Handle {
            get {
                return IntPtr.Zero;
            }
        }
    }
}
