using System;
using System.Runtime.InteropServices;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// oleaut32.dll: the running instance of a registered class.
    /// </summary>
    public static class OleAut32
    {
        private const string OleAut32Dll = "oleaut32.dll";

        [DllImport(OleAut32Dll)]
        public static extern int GetActiveObject(ref Guid rclsid, IntPtr pvReserved,
            [MarshalAs(UnmanagedType.IUnknown)] out object ppunk);
    }
}
