/*
 * Local declaration of a document properties collection that exposes only enumeration. The custom
 * marshaler turns the COM IEnumVARIANT into a .NET IEnumerator, so foreach works over it.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52"), TypeIdentifier, DefaultMember("Item")]
	public interface DocumentProperties : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
}
