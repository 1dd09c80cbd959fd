/*
 * Parses a stored key mask into modifier flags and a key. A mask is made of modifier letters, a
 * '-' and a Keys enum name, such as "CS-F5" for Ctrl+Shift+F5. ToString writes the mask back in
 * canonical form, and KeyMask and HasAssignment both go through it. FormattedHotKey renders only
 * the key, through VirtualKeyFormatter.
 */
using System;
using System.Linq;
using System.Text;

namespace MITEZA.Settings.QuickKeySettings
{
	public class KeyCombination
	{
		private static readonly string C = "C";
		private static readonly string A = "A";
		private static readonly string S = "S";
		private static readonly char KeyMaskDelimiter = '-';

		private VirtualKeyFormatter _keyFormatter;

		public KeyCombination(string keyMask)
		{
			// Whitespace-only masks are rejected too, so an empty combination must be passed as
			// "-".
			if (string.IsNullOrWhiteSpace(keyMask))
				throw new ArgumentNullException("keyMask");

			_keyFormatter = new VirtualKeyFormatter(true, true);
			ParseCombination(keyMask);
		}

		public bool HasCtrl { get; private set; }
		public bool HasShift { get; private set; }
		public bool HasAlt { get; private set; }
		public System.Windows.Forms.Keys Key { get; private set; }
		public string FormattedHotKey
		{
			get
			{
				return _keyFormatter.Format(Key, HasShift).ToUpper();
			}
		}
		public string KeyMask
		{
			get
			{ 
				return ToString();
			}
		}
		public  bool HasAssignment
		{
			get
			{
				return KeyMask != KeyMaskDelimiter.ToString();
			}
		}


		private void ParseCombination(string keyMask)
		{
			var aKeyMaskArray = keyMask.Split(KeyMaskDelimiter);
			// Only a mask with exactly one '-' is parsed; any other mask leaves all flags false
			// and Key as None. Flags are found with Contains, so "SC-F5" reads the same as
			// "CS-F5".
			if (aKeyMaskArray.Length == 2)
			{
				var flags = aKeyMaskArray[0];
				var key = aKeyMaskArray[1];

				HasCtrl = flags.Contains(C);
				HasAlt = flags.Contains(A);
				HasShift = flags.Contains(S);
				Key = GetKey(key);
			}
		}


		private System.Windows.Forms.Keys GetKey(string hotKey)
		{
			System.Windows.Forms.Keys key = System.Windows.Forms.Keys.None;
			if (!string.IsNullOrWhiteSpace(hotKey))
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException for a name that
				// is not a Keys member.
				key = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), hotKey);
			}
			return key;
		}

		public static string EmptyKeyMask
		{
			get
			{ // [Empty] + keyMaskDelimiter
				return KeyMaskDelimiter.ToString();
			}
		}
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Letters are always written in C, A, S order, so "SC-F5" comes back as "CS-F5". A
			// combination with nothing set gives "-", which is what HasAssignment tests for.
			if (HasCtrl)
			{
				sb.Append(C);
			}

			if (HasAlt)
			{
				sb.Append(A);
			}

			if (HasShift)
			{
				sb.Append(S);
			}

			sb.Append(KeyMaskDelimiter);

			if (Key != System.Windows.Forms.Keys.None)
			{
				sb.Append(Key);
			}

			return sb.ToString();
		}

		public override bool Equals(object obj)
		{
			KeyCombination combinationToCompareTo = obj as KeyCombination;
			if (combinationToCompareTo != null)
			{
				return
					combinationToCompareTo.HasCtrl == this.HasCtrl
					&& combinationToCompareTo.HasAlt == this.HasAlt
					&& combinationToCompareTo.HasShift == this.HasShift
					&& combinationToCompareTo.Key == this.Key;
			}
			else
			{
				// Null or an object of another type falls to object.Equals, which is reference
				// equality and so returns false.
				return base.Equals(obj);
			}
		}
	}
}
