/*
 * Flags choosing which text properties to paste. All is 63, the sum 1+2+4+8+16+32 of the six
 * single bits.
 */
using System;

namespace FENDALIO.Interfaces
{
	[Flags]
	public enum PasteFormatOptions
	{
		None = 0,
		Font = 1,
		FontSize = 2,
		Color = 4,
		Alignment = 8,
		Indentation = 16,
		LineSpacing = 32,
		All = 63,
		Format = Font,
		Size = FontSize,
		Indent = Indentation,
		Spacing = LineSpacing
	}
}
