/*
 * Turns a virtual key into the text shown to users. With ConvertSpecialKeyToPrintableText on,
 * function, navigation and editing keys come from a fixed name table, so Keys.Prior shows as "Page
 * Up". Every other key goes through User32.GetCharsFromKeys with the given shift and AltGr state.
 * An empty result can then be replaced, first by the characters for the opposite shift state and
 * then by the enum name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MITEZA.Settings.QuickKeySettings
{
	public class VirtualKeyFormatter
	{
		static VirtualKeyFormatter()
		{
			// The table is built once and shared by all instances, which only look values up in
			// it.
			SpecialKeyToPrintableTextMap = CreateSpecialKeyToPrintableTextMap();
		}

		public VirtualKeyFormatter()
			: this(true, true)
		{
		}

		public VirtualKeyFormatter(bool convertSpecialKeys, bool replaceEmptyString)
		{
			ConvertSpecialKeyToPrintableText = convertSpecialKeys;
			ReplaceEmptyString = replaceEmptyString;
		}

		public bool ConvertSpecialKeyToPrintableText { get; set; }
		public bool ReplaceEmptyString { get; set; }
		private static Dictionary<Keys, string> SpecialKeyToPrintableTextMap { get; set; }

		public string Format(Keys virtualKey, bool shift, bool altGr = false)
		{
			return ToPrintableText(virtualKey, shift, altGr);
		}

		private static Dictionary<Keys, string> CreateSpecialKeyToPrintableTextMap()
		{
			return new Dictionary<Keys, string> 
			{
				// Function keys:
				{ Keys.F1, "F1" },
				{ Keys.F2, "F2" },
				{ Keys.F3, "F3" },
				{ Keys.F4, "F4" },
				{ Keys.F5, "F5" },
				{ Keys.F6, "F6" },
				{ Keys.F7, "F7" },
				{ Keys.F8, "F8" },
				{ Keys.F9, "F9" },
				{ Keys.F10, "F10" },
				{ Keys.F11, "F11" },
				{ Keys.F12, "F12" },

				// Printable, but special cased:
				{ Keys.Tab, "Tab" },
				{ Keys.Return, "Enter" },
				{ Keys.Space, "Space" },
				{ Keys.Back, "Backspace" },

				{ Keys.Escape, "Escape" },
				{ Keys.Insert, "Insert" },
				{ Keys.Delete, "Delete" },
				{ Keys.Home, "Home" },
				{ Keys.End, "End" },
				{ Keys.Prior, "Page Up" },
				{ Keys.Next, "Page Down" },
				{ Keys.Left, "Left" },
				{ Keys.Right, "Right" },
				{ Keys.Up, "Up" },
				{ Keys.Down, "Down" },
			};
		}

		private string ToPrintableText(Keys virtualKey, bool shift, bool altGr = false)
		{
			string printableText = string.Empty;
			// With conversion off, even F1 or Return go to the character lookup instead of the
			// table.
			if (ConvertSpecialKeyToPrintableText && SpecialKeyToPrintableTextMap.ContainsKey(virtualKey))
			{
				printableText = SpecialKeyToPrintableTextMap[virtualKey];
			}
			else
			{
				printableText = FENDALIO.PlatformInvoke.User32.GetCharsFromKeys(virtualKey, shift, altGr);
			}

			printableText = ReplaceEmptyText(printableText, virtualKey, shift, altGr);

			return printableText;
		}

		private string ReplaceEmptyText(string text, Keys virtualKey, bool shift, bool altGr)
		{
			string result = text;

			// Applies only when ReplaceEmptyString is on; otherwise an empty lookup result is
			// returned as is. Table entries are never empty, so this step only affects results
			// from the character lookup.
			if (String.IsNullOrEmpty(text) && ReplaceEmptyString)
			{
				// if printable value for the non-shifted value is present use that (i.e ctrl + shft + =) (NoInstance for binding)
				result = FENDALIO.PlatformInvoke.User32.GetCharsFromKeys(virtualKey, !shift, altGr);

				// If still empty fall back to the virtual key as a string
				if (String.IsNullOrEmpty(result))
				{
					result = virtualKey.ToString();
				}
			}
			return result;
		}
	}
}
