/*
 * Declares Office's command bar control collection with only its Add method. Callers reach it
 * through CommandBarPopup.Controls to add child controls under a popup.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using stdole;
    using System.Collections;
    using Microsoft.Office.Interop.PowerPoint;
    
    [ComImport()]
    [Guid("000C0306-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    [TypeIdentifier()]
    public interface CommandBarControls : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Each argument is an optional VARIANT. Arguments the caller leaves out reach Office as
        /// missing values, and the control that is created comes back as a CommandBarControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Add([In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Type, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Id, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Parameter, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Before, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] object Temporary);
    }
}
