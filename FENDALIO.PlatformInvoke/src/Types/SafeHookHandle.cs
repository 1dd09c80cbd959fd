using Microsoft.Win32.SafeHandles;

namespace FENDALIO.PlatformInvoke.Types
{
    /// <summary>
    /// Hook handle returned by <see cref="User32.SetWindowsHookEx"/>; releasing it unhooks.
    /// </summary>
    public sealed class SafeHookHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafeHookHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return User32.UnhookWindowsHookEx(handle);
        }
    }
}
