/*
 * Exposes Office language settings as a read-only indexer keyed by MsoAppLanguageID. The indexer
 * returns a numeric language id and is named LanguageID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[ComImport, Guid("000C0353-0000-0000-C000-000000000046"), TypeIdentifier]
	public interface LanguageSettings : _IMsoDispObj
	{
		[DispId(1), IndexerName("LanguageID")]
		int this[[In] MsoAppLanguageID Id]
		{
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}
	}
}
