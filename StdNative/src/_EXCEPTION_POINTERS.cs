/*
 * Reserves 16 bytes, laid out sequentially, for a native C++ type with no managed members.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct _EXCEPTION_POINTERS
{
	private long _data;
}
