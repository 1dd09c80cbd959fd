/*
 * Reserves 68 bytes for a native C++ type with no managed members, marked as an unsafe value type.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 68)]
[UnsafeValueType]
internal struct SizedBlock68
{
	private long _data;
}
