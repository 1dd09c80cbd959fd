/*
 * Reserves 72 bytes, laid out sequentially, for a native C++ type that exposes no managed members.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 72)]
[MiscellaneousBits(65)]
[NativeCppClass]
[DebugInfoInPDB]
[CLSCompliant(false)]
public struct AutoColorSettingsArgs
{
	private int _data;
}
