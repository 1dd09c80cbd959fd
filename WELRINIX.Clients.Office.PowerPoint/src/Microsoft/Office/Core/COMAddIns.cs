/*
 * Declares Office's collection of COM add-ins, which can be indexed through Item and enumerated
 * with foreach.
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
    [Guid("000C0339-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    [TypeIdentifier()]
    public interface COMAddIns : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Index travels by reference as a VARIANT, so a caller must first box its key into an
        /// object variable, as PowerPointModelingApiProvider does with a prog ID string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        COMAddIn Item([In()] [MarshalAs(UnmanagedType.Struct)] ref object Index);
        
        /// <summary>
        /// DispId -4 is the standard new-enum id. The custom marshaler turns the returned COM
        /// enumerator into an IEnumerator, and new replaces the IEnumerable member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, " +
            "CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a" +
            "3a")]
        new IEnumerator GetEnumerator();
    }
}
