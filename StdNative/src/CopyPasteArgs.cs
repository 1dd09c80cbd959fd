/*
 * Reserves 56 bytes, laid out sequentially, for a native C++ type with no managed members.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct CopyPasteArgs
{
	private long _data;
}
