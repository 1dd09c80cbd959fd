/*
 * Local declaration of one document property with a Name and a Value. Value is the default member
 * and travels as a VARIANT, so its runtime type depends on the property.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52"), TypeIdentifier, DefaultMember("Value")]
	public interface DocumentProperty
	{
		/// <summary>
		/// The COM method takes a locale id as its first parameter. LCIDConversion(0) makes the
		/// runtime insert the current culture's id there, so callers never pass it.
		/// </summary>
		[DispId(3)]
		string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), LCIDConversion(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), LCIDConversion(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

		[DispId(0)]
		object Value { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), LCIDConversion(0)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), LCIDConversion(0)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }
	}
}
