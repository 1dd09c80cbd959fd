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

        /// <summary>
        /// The running instance registered for a program id, found the way Marshal.GetActiveObject
        /// finds it (which Mono lacks): a failing HRESULT, such as MK_E_UNAVAILABLE when none runs,
        /// is thrown as a COMException.
        /// </summary>
        public static object GetActiveObject(string progId)
        {
            Guid clsid;
            Marshal.ThrowExceptionForHR(Ole32.CLSIDFromProgID(progId, out clsid));
            object activeObject;
            Marshal.ThrowExceptionForHR(GetActiveObject(ref clsid, IntPtr.Zero, out activeObject));
            return activeObject;
        }
    }
}
