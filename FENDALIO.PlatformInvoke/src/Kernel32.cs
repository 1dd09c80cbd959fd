using System;
using System.Runtime.InteropServices;
using FENDALIO.PlatformInvoke.Types;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// kernel32.dll.
    /// </summary>
    public static class Kernel32
    {
        private const string Kernel32Dll = "kernel32.dll";

        /// <summary>
        /// Native thread id, not Thread.ManagedThreadId. It is the id GetWindowThreadProcessId
        /// returns and AttachThreadInput expects.
        /// </summary>
        [DllImport(Kernel32Dll)]
        public static extern int GetCurrentThreadId();

        /// <summary>
        /// Returns a pseudo-handle for the calling process that needs no CloseHandle.
        /// </summary>
        [DllImport(Kernel32Dll)]
        public static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// Call OSVERSIONINFOEX.Initialize first; with dwOSVersionInfoSize unset the call fails.
        /// </summary>
        [DllImport(Kernel32Dll, CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        /// <summary>
        /// Returns IntPtr.Zero on failure.
        /// </summary>
        [DllImport(Kernel32Dll, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport(Kernel32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(IntPtr hObject);
    }
}
