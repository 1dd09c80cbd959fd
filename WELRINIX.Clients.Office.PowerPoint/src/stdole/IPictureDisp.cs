/*
 * Declares the standard OLE picture dispatch interface, reduced to its read-only Handle, which is
 * the default member.
 */
namespace stdole
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using Microsoft.Office.Interop.PowerPoint;
    
    /// <summary>
    /// IDispatch-only, so every call goes through Invoke by DispId, and the DispId values must
    /// match rather than the declaration order.
    /// </summary>
    [ComImport()]
    [Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Handle")]
    [TypeIdentifier()]
    public interface IPictureDisp
    {
        [DispId(0)]
        int Handle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
        }
    }
}
