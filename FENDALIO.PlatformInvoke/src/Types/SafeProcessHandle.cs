using Microsoft.Win32.SafeHandles;

namespace FENDALIO.PlatformInvoke.Types
{
    /// <summary>
    /// Kernel handle (a process token from <see cref="Advapi32.OpenProcessToken"/>); releasing it calls CloseHandle.
    /// </summary>
    public sealed class SafeProcessHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafeProcessHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return Kernel32.CloseHandle(handle);
        }
    }
}
