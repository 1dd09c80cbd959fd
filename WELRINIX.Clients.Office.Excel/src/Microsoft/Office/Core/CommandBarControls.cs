/*
 * Local type-equivalent copy of a command bar's control collection that exposes only Add. Every
 * argument is optional and marshalled as a variant, so a caller may omit any of them. Type picks
 * the kind of control, and Before picks its position.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C0306-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("Item")]
	public interface CommandBarControls : _IMsoDispObj, IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809344)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CommandBarControl Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Id, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Parameter, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Before, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Temporary);
	}
}
