using System;
using System.Runtime.InteropServices;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// gdi32.dll: enhanced metafiles and device capabilities.
    /// </summary>
    public static class Gdi32
    {
        private const string Gdi32Dll = "gdi32.dll";

        /// <summary>
        /// Call with cbBuffer 0 and a null buffer to get the size in bytes. Then call again with a
        /// buffer that large.
        /// </summary>
        [DllImport(Gdi32Dll, SetLastError = true)]
        public static extern uint GetEnhMetaFileBits(IntPtr hemf, uint cbBuffer, [Out] byte[] lpbBuffer);

        /// <summary>
        /// Frees the handle only. Bytes already copied out by GetEnhMetaFileBits stay valid.
        /// </summary>
        [DllImport(Gdi32Dll, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteEnhMetaFile(IntPtr hemf);

        [DllImport(Gdi32Dll)]
        public static extern int GetDeviceCaps(DCSafeHandle hdc, DeviceCap nIndex);
    }
}
