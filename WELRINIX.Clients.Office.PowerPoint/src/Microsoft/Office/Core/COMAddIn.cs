/*
 * Declares how the add-in sees one entry in Office's COM add-in list: its description, GUID,
 * connected state and the object it publishes. Calls go through the runtime's COM wrapper. Each
 * member's DispId has to match the Office interface. The interface is not IDispatch-only, so the
 * declaration order also sets the vtable slots and must not be changed.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Interop.PowerPoint;
    
    /// <summary>
    /// ComImport together with TypeIdentifier makes this embedded copy equivalent to any other
    /// definition with the same GUID, so the GUID has to stay as it is.
    /// </summary>
    [ComImport()]
    [Guid("000C033A-0000-0000-C000-000000000046")]
    [DefaultMember("Description")]
    [TypeIdentifier()]
    public interface COMAddIn : _IMsoDispObj
    {
        [DispId(0)]
        string Description
        {
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
            
        }
        
        /// <summary>
        /// Only a getter is declared, so callers can read the GUID but cannot assign it.
        /// </summary>
        [DispId(4)]
        string Guid
        {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
        }
        
        /// <summary>
        /// Settable, so writing to it changes the add-in's connected state in Office and does not
        /// just cache a value.
        /// </summary>
        [DispId(6)]
        bool Connect
        {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            [param: In()]
            set;
            
        }
        
        /// <summary>
        /// Marshalled as IDispatch in both directions. PowerPointModelingApiProvider reads it and
        /// hands the result back as the command router.
        /// </summary>
        [DispId(7)]
        object Object
        {
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
            
        }
    }
}
