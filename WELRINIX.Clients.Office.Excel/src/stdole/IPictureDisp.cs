/*
 * Declares a COM interop view of the OLE picture interface, reached late-bound through IDispatch,
 * that exposes only the picture's handle.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport]
    [DefaultMember("Handle")]
    [Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface IPictureDisp
    {
        /// <summary>
        /// Dispatch id 0 is the COM default value, matching the DefaultMember attribute, so reading
        /// the picture's default value returns this handle.
        /// </summary>
        [DispId(0)]
        int Handle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
        }
    }
}
