using System;

namespace FENDALIO.PlatformInvoke.Constants
{
    /// <summary>
    /// SWP_* flags for SetWindowPos (winuser.h).
    /// </summary>
    [Flags]
    public enum SetWindowPosFlags : uint
    {
        NoSize = 0x0001
    }
}
