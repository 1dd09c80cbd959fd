/*
 * Declares a PowerPoint document window with only its caption and window handle, both read-only.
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
    [Guid("91493457-5A91-11CF-8700-00AA0060263B")]
    [DefaultMember("Caption")]
    [TypeIdentifier()]
    public interface DocumentWindow
    {
        
        /// <summary>
        /// The default member at DispId 0, so late-bound access to the window without a member name
        /// reads the caption.
        /// </summary>
        [DispId(0)]
        string Caption
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Returns the handle that PowerPoint reports, as a 32-bit int.
        /// </summary>
        [DispId(2020)]
        int HWND
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2020)]
            get;
        }
    }
}
