/*
 * Late-bound Excel add-ins collection. Add registers a file, the indexer looks an add-in up, and
 * GetEnumerator walks the collection. Every member is reached through IDispatch by DispId.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport, Guid("00020858-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
	public interface AddIns : IEnumerable
	{
		/// <summary>
		/// CopyFile is optional. When it is omitted, a missing-value marker is sent in its place.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(181)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AddIn Add([In][MarshalAs(UnmanagedType.BStr)] string Filename, [In][Optional][MarshalAs(UnmanagedType.Struct)] object CopyFile);
		
		/// <summary>
		/// The index is a variant, so a position or a name may be given.
		/// </summary>
		[DispId(170)]
		AddIn this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(170)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// DispId -4 is DISPID_NEWENUM, the standard enumerator member. The custom marshaler wraps
		/// its result as a .NET IEnumerator so foreach works.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
}
