/*
 * Reserves 40 bytes, laid out sequentially, for a native C++ type with no managed members.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 40)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct _RTL_CRITICAL_SECTION
{
	private long _data;
}
