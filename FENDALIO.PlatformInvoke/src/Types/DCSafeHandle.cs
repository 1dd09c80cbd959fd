using Microsoft.Win32.SafeHandles;

namespace FENDALIO.PlatformInvoke.Types
{
    /// <summary>
    /// Device context returned by <see cref="User32.GetDC"/> for the screen; releasing it calls ReleaseDC.
    /// </summary>
    public sealed class DCSafeHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private DCSafeHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return User32.ReleaseDC(System.IntPtr.Zero, handle) != 0;
        }
    }
}
