using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// ole32.dll: the Running Object Table, bind contexts and monikers.
    /// </summary>
    public static class Ole32
    {
        private const string Ole32Dll = "ole32.dll";

        /// <summary>
        /// Returns an HRESULT, where 0 means success. Check it before using prot.
        /// </summary>
        [DllImport(Ole32Dll)]
        public static extern int GetRunningObjectTable(int reserved, out IRunningObjectTable prot);

        /// <summary>
        /// GetRunningObjectTable with the reserved argument (always 0).
        /// </summary>
        public static int GetRunningObjectTable(out IRunningObjectTable prot)
        {
            return GetRunningObjectTable(0, out prot);
        }

        /// <summary>
        /// Both overloads bind the same export, and reserved must be 0 in each.
        /// </summary>
        [DllImport(Ole32Dll)]
        public static extern int CreateBindCtx(int reserved, ref IBindCtx ppbc);

        [DllImport(Ole32Dll)]
        public static extern int CreateBindCtx(uint reserved, out IBindCtx ppbc);

        /// <summary>
        /// Returns an HRESULT rather than throwing. A ProgID that is not registered comes back as a
        /// failure code with no usable Guid.
        /// </summary>
        [DllImport(Ole32Dll, CharSet = CharSet.Unicode)]
        public static extern int CLSIDFromProgID(string lpszProgID, out Guid lpclsid);

        [DllImport(Ole32Dll, CharSet = CharSet.Unicode)]
        public static extern int CreateFileMoniker(string lpszPathName, out IMoniker ppmk);

        /// <summary>
        /// ppvObj receives the object built from the stream, returned as the interface iidInterface
        /// names.
        /// </summary>
        [DllImport(Ole32Dll)]
        public static extern int OleLoadFromStream(IStream pStm, [In] ref Guid iidInterface,
            [MarshalAs(UnmanagedType.IUnknown)] ref object ppvObj);
    }
}
