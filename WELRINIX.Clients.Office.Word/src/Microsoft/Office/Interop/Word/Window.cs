/*
 * Declares embedded COM interop types for Word's window object and its window collection, limited
 * to a caption and indexed, counted access. They follow the same pattern as the other embedded
 * interop types: a Guid for the interface ID, TypeIdentifier for type equivalence, and
 * InternalCall accessors routed to COM by DispId.
 */
namespace Microsoft.Office.Interop.Word {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    #pragma warning disable CS1591

    #pragma warning disable 1591

	/// <summary>
	/// DefaultMember points at Caption, which also has DispId 0, so late-bound access to a Window
	/// with no member name resolves to its caption.
	/// </summary>
	[ComImport]
	[DefaultMember("Caption")]
	[Guid("00020962-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	
	public interface Window 
	{
		[DispId(0)]
		string Caption
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}

	[ComImport]
	[Guid("00020961-0000-0000-C000-000000000046")]
	[TypeIdentifier]
	
	public interface Windows : IEnumerable
	{
		[DispId(2)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
		}

		/// <summary>
		/// The index is marshaled as a VARIANT, so the COM side decides which index types it
		/// accepts and how it interprets them.
		/// </summary>
		[DispId(0)]
		Window this[
			[In, MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

    #pragma warning restore 1591
}
