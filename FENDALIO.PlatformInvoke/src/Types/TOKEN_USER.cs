using System;
using System.Runtime.InteropServices;

namespace FENDALIO.PlatformInvoke.Types
{
    /// <summary>
    /// Win32 SID_AND_ATTRIBUTES.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SID_AND_ATTRIBUTES
    {
        public IntPtr Sid;
        public int Attributes;
    }

    /// <summary>
    /// Win32 TOKEN_USER, returned by GetTokenInformation(TokenUser).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TOKEN_USER
    {
        public SID_AND_ATTRIBUTES user;
    }
}
