/*
 * Local declaration of the control handed to ribbon callbacks. Its only member is the read-only
 * Id, which tells a shared callback which control fired.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	
	[ComImport, Guid("000C0395-0000-0000-C000-000000000046"), TypeIdentifier]
	public interface IRibbonControl
	{
		
		[DispId(1)]
		string Id { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}
}
