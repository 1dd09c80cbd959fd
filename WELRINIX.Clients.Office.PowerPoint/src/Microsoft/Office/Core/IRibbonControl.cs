/*
 * Declares the ribbon control that Office passes to callbacks. The only thing exposed is its
 * read-only Id string, at DispId 1.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Interop.PowerPoint;
    
    /// <summary>
    /// The GUID must match Office's interface for the runtime to cast to it.
    /// </summary>
    [ComImport()]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface IRibbonControl
    {
        [DispId(1)]
        string Id
        {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
        }
    }
}
