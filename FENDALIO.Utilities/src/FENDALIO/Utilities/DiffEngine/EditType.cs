namespace FENDALIO.Utilities.DiffEngine
{
	/// <summary>
	/// describes the type of edit.
	/// </summary>
	public enum EditType
	{
		/// <summary>
		/// Values are explicit starting at 1, so zero is no valid edit and the numbers may be
		/// stored; keep them stable.
		/// </summary>
		Delete = 1,
		Insert = 2,
		Change = 3,
		KeystrokeInsert = 4, // just like insert, but the preceding character was typed on the keyboard (might be worth recording it too)
		Paste = 5,			 // just like insert, but with entire String contents stored (as if typed), extracted from clipboard by RTF parser
		TypeReplace = 6,     // basically a keystroke insert with preceding character match, like "Scatterplot" - >"Scatterplot"
		PasteReplace = 7,    // basically a paste with preceding character match, like "Analysis" ->"Analysis 2"
		/// <summary>
		/// Only a hint; the edit may or may not have come from the clipboard.
		/// </summary>
		PossiblePasteReplace = 8, //guess whether it was a paste or not -- use as a hint
		Unchanged = 0,
		ContentCut = 9,
		ContentInsert = 10,
		ContentReplace = 11,
		PasteInsert = 12
	}
}
