/*
 * Late-bound view of an Excel add-in. Because the interface is IDispatch-only, each property call
 * goes through IDispatch by its DispId. FullName gives the file path, and Installed is readable
 * and writable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[ComImport, Guid("00020857-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
	public interface AddIn
	{
		
		[DispId(289)]
		string FullName { [DispId(289), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(550)]
		bool Installed { [DispId(550), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] set; [DispId(550), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] get; }

	}
}
