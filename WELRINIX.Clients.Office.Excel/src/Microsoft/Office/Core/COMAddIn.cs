/*
 * Declares the part of Office's COM add-in object that this code calls, as a local type.
 * TypeIdentifier with this Guid lets the runtime treat it as equivalent to Office's own interface.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C033A-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Description")]
	public interface COMAddIn : _IMsoDispObj
	{
		
		/// <summary>
		/// Description is the default member, so it is what a bare reference to the object yields.
		/// </summary>
		[DispId(0)]
		string Description { [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(6)]
		bool Connect { [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; }

		/// <summary>
		/// Object crosses the COM boundary as an IDispatch pointer in both directions.
		/// </summary>
		[DispId(7)]
		object Object { [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get; [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
	}
}
