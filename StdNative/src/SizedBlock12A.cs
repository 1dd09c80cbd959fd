/*
 * Reserves 12 bytes, laid out sequentially, for a native C++ type with no managed members.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct SizedBlock12A
{
	private int _data;
}
