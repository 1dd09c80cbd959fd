using System;
using System.Runtime.InteropServices;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// comctl32.dll window subclassing (SetWindowSubclass family).
    /// </summary>
    public static class ComCtl32
    {
        private const string ComCtl32Dll = "comctl32.dll";

        /// <summary>
        /// SUBCLASSPROC.
        /// </summary>
        public delegate int Win32SubClassProc(IntPtr hWnd, IntPtr msg, IntPtr wParam, IntPtr lParam,
            IntPtr uIdSubclass, IntPtr dwRefData);

        /// <summary>
        /// The delegate must stay referenced from managed code while the subclass is installed. A
        /// collected delegate leaves Windows calling freed code.
        /// </summary>
        [DllImport(ComCtl32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowSubclass(IntPtr hWnd, Win32SubClassProc pfnSubclass, IntPtr uIdSubclass, IntPtr dwRefData);

        /// <summary>
        /// A subclass is identified by callback and id together. Pass the same delegate instance
        /// and uIdSubclass used to install it.
        /// </summary>
        [DllImport(ComCtl32Dll)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RemoveWindowSubclass(IntPtr hWnd, Win32SubClassProc pfnSubclass, IntPtr uIdSubclass);

        /// <summary>
        /// Call this for every message the callback does not handle itself, so the rest of the
        /// chain still sees it.
        /// </summary>
        [DllImport(ComCtl32Dll)]
        public static extern int DefSubclassProc(IntPtr hWnd, IntPtr uMsg, IntPtr wParam, IntPtr lParam);
    }
}
