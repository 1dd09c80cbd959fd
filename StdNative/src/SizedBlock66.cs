/*
 * Reserves 66 bytes for a native C++ type with no managed members, marked as an unsafe value type.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 66)]
[MiscellaneousBits(65)]
[NativeCppClass]
[UnsafeValueType]
[DebugInfoInPDB]
internal struct SizedBlock66
{
	private long _data;
}
