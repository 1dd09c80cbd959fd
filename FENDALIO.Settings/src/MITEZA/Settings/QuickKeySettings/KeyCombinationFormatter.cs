/*
 * Turns a KeyCombination into text in one of two modes. Display mode writes "Ctrl", "Alt", "Shift"
 * and the uppercased printable key, joined by the given delimiter. Raw mode writes the letters,
 * the '-' and the Keys name with no separator, which reproduces the canonical mask when a key is
 * set. A missing key becomes the uppercased unassigned caption, and ignoreUnassigned drops that
 * caption.
 */
using System;
using System.Collections.Generic;
using MITEZA.Localization;

namespace MITEZA.Settings.QuickKeySettings
{
	public class KeyCombinationFormatter
	{
		private static readonly string CTRL = "Ctrl";
		private static readonly string ALT = "Alt";
		private static readonly string SHIFT = "Shift";
		private static readonly string C = "C";
		private static readonly string A = "A";
		private static readonly string S = "S";
		private static readonly string KeyMaskDelimiter = "-";

		private bool _shouldFormat;
		private string _delimiter;
		private bool _ignoreUnassigned;

		public KeyCombinationFormatter(bool shouldFormat, string delimiter, bool ignoreUnassigned)
		{
			_shouldFormat = shouldFormat;
			_delimiter = delimiter;
			_ignoreUnassigned = ignoreUnassigned;
		}

		private static string UnassignedText
		{
			get { return ResourceStrings.UnassignedCaption.ToUpper(); }
		}

		public string Format(KeyCombination keyCombination)
		{
			var parts = new List<string>();
			string ctrlText;
			string altText;
			string shiftText;
			string separator = string.Empty;

			if (_shouldFormat)
			{
				ctrlText = CTRL;
				altText = ALT;
				shiftText = SHIFT;
				separator = _delimiter;
			}
			else
			{
				ctrlText = C;
				altText = A;
				shiftText = S;
			}

			if (keyCombination.HasCtrl)
				parts.Add(ctrlText);

			if (keyCombination.HasAlt)
				parts.Add(altText);

			if (keyCombination.HasShift)
				parts.Add(shiftText);

			// the raw mask keeps the delimiter between the flags and the key
			if (!_shouldFormat)
				parts.Add(KeyMaskDelimiter);

			// Example: Ctrl+Shift+F5 with delimiter " " gives the parts Ctrl, Shift and F5 in
			// display mode, and C, S, - and F5 in raw mode.
			var keyText = GetKeyStr(_shouldFormat, keyCombination);
			if (!string.IsNullOrEmpty(keyText))
			{
				// With ignoreUnassigned, a combination with no key loses its key part, so Ctrl
				// alone becomes just "Ctrl" or "C-". A printable key whose text equals the caption
				// is dropped the same way.
				var isUnassigned = keyText.Equals(UnassignedText);
				if (!isUnassigned || !_ignoreUnassigned)
					parts.Add(keyText);
			}

			return IEnumerableExtension.Join(parts.ToArray(), separator);
		}

		private string GetKeyStr(bool shouldFormat, KeyCombination keyCombination)
		{
			// None is handled here, so the None check in FormatHotKey never triggers on this path.
			if (keyCombination.Key == System.Windows.Forms.Keys.None)
				return UnassignedText;

			if (shouldFormat)
				return FormatHotKey(keyCombination, true, true);

			return keyCombination.Key.ToString();
		}

		private string FormatHotKey(KeyCombination keyCombination, bool convertSpecialKeys, bool uppercase)
		{
			string hotKey = string.Empty;
			if (keyCombination.Key != System.Windows.Forms.Keys.None)
			{
				var formatter = new VirtualKeyFormatter(convertSpecialKeys, true);
				hotKey = formatter.Format(keyCombination.Key, keyCombination.HasShift);
			}

			if (uppercase)
				hotKey = hotKey.ToUpper();

			return hotKey;
		}
	}
}
