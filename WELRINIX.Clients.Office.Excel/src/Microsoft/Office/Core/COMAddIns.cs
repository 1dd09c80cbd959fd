/*
 * Local type-equivalent collection of COM add-ins. Item, the default member, takes its index as a
 * variant passed by reference, so the key is held in an object variable.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C0339-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Item")]
	public interface COMAddIns : _IMsoDispObj, IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		COMAddIn Item([In][MarshalAs(UnmanagedType.Struct)] ref object Index);
	}
}
