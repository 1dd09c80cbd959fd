/*
 * Reserves 160 bytes for a native C++ type with no managed members, marked as an unsafe value
 * type.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 160)]
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
[UnsafeValueType]
internal struct FormulaParser
{
	private long _data;
}
