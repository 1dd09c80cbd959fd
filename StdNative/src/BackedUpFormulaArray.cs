/*
 * Reserves 32 bytes, laid out sequentially, for a native C++ type with no managed members.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)]
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct BackedUpFormulaArray
{
	private long _data;
}
