using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// advapi32.dll: process tokens and SIDs.
    /// </summary>
    public static class Advapi32
    {
        private const string Advapi32Dll = "advapi32.dll";

        /// <summary>
        /// Returns false on failure. Read Marshal.GetLastWin32Error right after, before another
        /// P/Invoke call overwrites it.
        /// </summary>
        [DllImport(Advapi32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool OpenProcessToken(IntPtr ProcessHandle, TokenAccessLevels DesiredAccess, out SafeProcessHandle TokenHandle);

        /// <summary>
        /// When the size is unknown, call first with length 0 to get the needed size in
        /// ReturnLength. Then allocate that much and call again.
        /// </summary>
        [DllImport(Advapi32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetTokenInformation(SafeProcessHandle TokenHandle, TokenInformationClass TokenInformationClass,
            IntPtr TokenInformation, int TokenInformationLength, out int ReturnLength);

        /// <summary>
        /// CharSet.Auto binds the Unicode entry point on current Windows.
        /// </summary>
        [DllImport(Advapi32Dll, CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ConvertSidToStringSid(IntPtr pSID, [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref string pStringSid);
    }
}
