using System.Runtime.InteropServices;

namespace FENDALIO.PlatformInvoke.Types
{
    /// <summary>
    /// Win32 OSVERSIONINFOEXW, filled by <see cref="Kernel32.GetVersionEx"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OSVERSIONINFOEX
    {
        /// <summary>
        /// Field order and sizes must match the native struct. That is 5 ints (20 bytes), 128
        /// UTF-16 chars (256), 3 ushorts (6) and 2 bytes, 284 bytes in all.
        /// </summary>
        public int dwOSVersionInfoSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szCSDVersion;
        public ushort wServicePackMajor;
        public ushort wServicePackMinor;
        public ushort wSuiteMask;
        public byte wProductType;
        public byte wReserved;

        /// <summary>
        /// Sets dwOSVersionInfoSize, which GetVersionEx requires before the call.
        /// </summary>
        public void Initialize()
        {
            // Sizing with Marshal.SizeOf keeps this value equal to the layout above if the fields
            // change.
            dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
        }
    }
}
