/*
 * Declares PowerPoint's collection of document windows. It can be read by position through _Index
 * and counted through Count.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Core;
    
    [ComImport()]
    [Guid("91493455-5A91-11CF-8700-00AA0060263B")]
    [DefaultMember("Item")]
    [TypeIdentifier()]
    public interface DocumentWindows : Collection
    {
        /// <summary>
        /// Takes an int position and returns the element as a VARIANT, so callers must cast the
        /// object themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object _Index([In()] int Index);
        
        [DispId(11)]
        int Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(11)]
            get;
        }
    }
}
