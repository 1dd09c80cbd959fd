using MITEZA.Settings.QuickKeySettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KeysWf = System.Windows.Forms.Keys;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// Helper method for Importing Quick key settings
    /// </summary>
    public static class LegacyQuickKeySettingsHelper
    {
        private static readonly string CONTROL_MASK = "C";
        private static readonly string ALT_MASK = "A";
        private static readonly string SHIFT_MASK = "S";
        private static readonly string CONTROL_KEY = "Control";
        private static readonly string ALT_KEY = "Alt";
        private static readonly string SHIFT_KEY = "Shift";
        private static readonly string DELIMITER_KEYMASK = "-";
        private static readonly string UNASSIGNED_KEYMASK = "None";

        /// <summary>
        /// Extrapolates legacy MELMEFEN keymask to MI key mask stored
        /// </summary>
        /// <param name="keysString">MELMEFEN keymask stored in custom cycle or key binding data</param>
        /// <param name="name">name of legacy key mask to be imported</param>
        /// <returns>returns MI key mask value</returns>
        /// <exception cref="FENDALIO.Exceptions.LegacyQuickKeyParseException">raised if legacy melmefen KeyMask has invalid format</exception>
        public static string ConvertMELMEFENKeyMaskToMI(string keysString, string name)
        {
            try
            {
                // The string must first parse as a Windows Forms Keys value, so an unknown key
                // name or a wrong format never reaches the conversion below and raises the parse
                // exception instead.
                if (Enum.TryParse(keysString, out KeysWf parsedMask))
                {
                    // "None" parses as a valid Keys value, so it is matched explicitly and mapped
                    // to the empty mask rather than producing "-None".
                    if (keysString == UNASSIGNED_KEYMASK)
                    {
                        return KeyCombination.EmptyKeyMask;
                    }

                    var keyMask = new StringBuilder();
                    // Enum.ToString of a combined Keys value gives comma-separated names, for
                    // example "D, Shift, Control"; trimming makes each name comparable.
                    var keyParts = keysString.Split(',').Select(p => p.Trim()).ToList();

                    // Modifiers are appended in a fixed order, Control then Alt then Shift,
                    // whatever order the legacy string listed them in. For example "D, Shift,
                    // Control" becomes "CS-D".
                    if (keyParts.Remove(CONTROL_KEY))
                    {
                        keyMask.Append(CONTROL_MASK);
                    }

                    if (keyParts.Remove(ALT_KEY))
                    {
                        keyMask.Append(ALT_MASK);
                    }

                    if (keyParts.Remove(SHIFT_KEY))
                    {
                        keyMask.Append(SHIFT_MASK);
                    }

                    keyMask.Append(DELIMITER_KEYMASK);
                    // After the modifiers are removed, the first remaining part is taken as the
                    // key. A string holding only modifiers leaves the list empty, so First throws
                    // and ends in the parse exception.
                    keyMask.Append(keyParts.First());
                    return keyMask.ToString();
                }

                throw new FENDALIO.Exceptions.LegacyQuickKeyParseException(name, keysString);
            }
            catch (Exception)
            {
                // Every failure, including an empty list or a null input, is reported as the same
                // parse exception carrying the item name and the raw string.
                throw new FENDALIO.Exceptions.LegacyQuickKeyParseException(name, keysString);
            }
        }
    }
}
