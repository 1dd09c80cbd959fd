/*
 * Reserves 24 bytes for a native C++ type, distinct from the managed RangeInfo class in its own
 * namespace.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct RangeInfo
{
	private long _data;
}
