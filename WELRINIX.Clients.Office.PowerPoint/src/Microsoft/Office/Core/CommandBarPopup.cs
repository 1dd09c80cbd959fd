/*
 * Declares a command bar popup control. It inherits from CommandBarControl and declares its own
 * caption, enabled, tag and visible properties, plus the collection of child controls. To fill a
 * popup, read Controls and call Add on the returned collection. Each property accessor carries the
 * same DispId as its property, and strings cross as BSTRs.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Interop.PowerPoint;
    
    /// <summary>
    /// Adding or reordering members would shift vtable slots relative to the Office interface,
    /// because this is not an IDispatch-only interface.
    /// </summary>
    [ComImport()]
    [Guid("000C030A-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface CommandBarPopup : CommandBarControl
    {
        /// <summary>
        /// The setter takes the new caption as an input-only BSTR, so nothing is copied back to the
        /// caller.
        /// </summary>
        [DispId(1610874883)]
        string Caption
        {
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874883)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874883)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
            
        }
        
        /// <summary>
        /// Both accessors use the same DispId. Writing false turns the popup off in Office without
        /// removing it.
        /// </summary>
        [DispId(1610874890)]
        bool Enabled
        {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874890)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874890)]
            [param: In()]
            set;
            
        }
        
        /// <summary>
        /// A free string that Office keeps on the control. The code reads and writes it only as a
        /// BSTR.
        /// </summary>
        [DispId(1610874915)]
        string Tag
        {
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874915)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874915)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
            
        }
        
        /// <summary>
        /// Separate from Enabled, so a popup can be hidden while still enabled, or shown while
        /// disabled.
        /// </summary>
        [DispId(1610874921)]
        bool Visible
        {
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874921)]
            get;
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874921)]
            [param: In()]
            set;
            
        }
        
        /// <summary>
        /// Read-only. It returns the child collection whose Add method creates controls under this
        /// popup.
        /// </summary>
        [DispId(1610940417)]
        CommandBarControls Controls
        {
            
            
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610940417)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            
        }
    }
}
