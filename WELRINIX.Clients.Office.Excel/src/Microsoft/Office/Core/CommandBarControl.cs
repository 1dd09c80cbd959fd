/*
 * Declares only the Enabled property of an Office command bar control, as a local type that
 * matches Office's interface through its Guid.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C0308-0000-0000-C000-000000000046"), TypeIdentifier]
	public interface CommandBarControl : _IMsoOleAccDispObj
	{
		
		[DispId(1610874890)]
		bool Enabled { [DispId(1610874890), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In] set; [DispId(1610874890), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

	}
}
